/*
 * Builds the style overview result set. BuildBRABERAData passes the filter row to GetFSSTAMM,
 * which binds eleven filter values as parameters of one Oracle query and runs it through
 * Connect2Proxy. It then names the first returned table FSSTAMM and re-decodes nine text columns
 * from Latin-1 characters into GB2312 text. Names such as typename and reasonname come from
 * subqueries on sddat, selected by a record value in sdsa and by the code in positions 3 to 17 of
 * sdkey. Errors at either level are logged, and an empty DataSet is returned instead of an
 * exception, so a failed query reaches the caller like one with no matches.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.OracleClient;
using System.Windows.Controls;
using ReflectionStudio.Core.Events;
using ReflectionStudio.Components.UserControls;
using ReflectionStudio.Core.Helpers;
using System.Linq;
using System.Windows;
using Microsoft.Office.Interop.Excel;
using INTEX.DataBase.Tools;
namespace WPFExcelReport
{
    public class BRABERAData : BaseFunction
    {
        public BRABERAData() : base() { }
        public BRABERAData(Dictionary<string, object> DicGlobalPara)
            : base(DicGlobalPara)
        {
        }
        /// <summary>
        /// Reads every filter from the row by column name. These reads sit outside the try, so a
        /// row missing one of the eleven columns throws to BuildBRABERAData, which logs the error.
        /// </summary>
        public DataSet GetFSSTAMM(DataRow dwUI)
        {
            DataSet ds;
            DataSet result = new DataSet();
            string doType = "FSSTAMM";
            string strARTICLE = dwUI["ARTICLE"].ToString().Trim();
            string strARTTYPE = dwUI["ARTTYPE"].ToString().Trim();
            string strCOLL = dwUI["COLL"].ToString().Trim();
            string strREASON = dwUI["REASON"].ToString().Trim();
            string strPRDGRP = dwUI["PRDGRP"].ToString().Trim();
            string strARTGRP = dwUI["ARTGRP"].ToString().Trim();
            string strMATERIAL = dwUI["MATERIAL"].ToString().Trim();
            string strSTANDARD = dwUI["STANDARD"].ToString().Trim();
            string strSAFTY = dwUI["SAFTY"].ToString().Trim();
            string strPURCHASER = dwUI["PURCHASER"].ToString().Trim();
            string strSIZE = dwUI["SIZE"].ToString().Trim();

            try
            {
                // A new command on each call gives a fresh parameter list, so parameters from an
                // earlier call do not build up on it.
                orlReadCommand = OracleDB.CreateCommand();
                // Filters are bound as named parameters, not spliced into the SQL text. Apart from
                // ARTICLE, each trimmed column is compared with its parameter, or any row is
                // accepted when the parameter equals "XXXXXX". For example, PRDGRP "ABC" keeps
                // only rows whose trimmed fsartgrp is ABC, while "XXXXXX" keeps all rows. The SQL
                // maps PRDGRP to fsartgrp, ARTGRP to fsmatart, SAFTY to fsmatkl and STANDARD to
                // fsprodh.
                orlReadCommand.Parameters.Add("ARTICLE", OracleType.NVarChar).Value = strARTICLE;
                orlReadCommand.Parameters.Add("ARTTYPE", OracleType.NVarChar).Value = strARTTYPE;
                orlReadCommand.Parameters.Add("COLL", OracleType.NVarChar).Value = strCOLL;
                orlReadCommand.Parameters.Add("REASON", OracleType.NVarChar).Value = strREASON;
                orlReadCommand.Parameters.Add("PRDGRP", OracleType.NVarChar).Value = strPRDGRP;
                orlReadCommand.Parameters.Add("ARTGRP", OracleType.NVarChar).Value = strARTGRP;
                orlReadCommand.Parameters.Add("MATERIAL", OracleType.NVarChar).Value = strMATERIAL;
                orlReadCommand.Parameters.Add("STANDARD", OracleType.NVarChar).Value = strSTANDARD;
                orlReadCommand.Parameters.Add("SAFTY", OracleType.NVarChar).Value = strSAFTY;
                orlReadCommand.Parameters.Add("PURCHASER", OracleType.NVarChar).Value = strPURCHASER;
                // The SIZE filter is bound under the name SIZEGRP, the placeholder the SQL
                // compares with A.FSGRRAS.
                orlReadCommand.Parameters.Add("SIZEGRP", OracleType.NVarChar).Value = strSIZE;
                // Colour, size and size-name rows are inner-joined, so a style appears only with
                // at least one active colour and one size that has a size-name row. The join to
                // code list b drops styles whose fsmatkl has no code there. fswert is outer-joined
                // with (+), so styles without a price row still appear, with null prices. Prices
                // are stored scaled by 100: fswprak 12345 gives a salesprice of 123.45. Colour and
                // size lists are built per style over the partition, and distinct removes rows
                // that differ only by colour or size. Only active styles whose code starts with
                // '2' and with the article text are returned, sorted by style.
                orlReadCommand.CommandText = "select distinct a.fsart as style,a.fsabez as stylename,"
                  + "  agg(distinct trim(d.fsffarbe)||'-'||trim(d.fsffbez)) over(partition by a.fsart) as colorname, "
                  + "  agg(distinct trim(e.fsggroe)||'-'||trim(f.fsegrbez)) over(partition by a.fsart) as sizename, "
                  + "  c.fswprak*0.01 as salesprice,c.fswprku*0.01 as costprice,a.fsprogrp as type, "
                  + "  (select trim(substr(sddaten,2,40)) "
                  + "  from sddat "
                  + "  where sdsa = '0196' "
                  + "  and substr(sdkey,24,1)='V' "
                  + "  and trim(substr(sdkey,3,15))=trim(a.fsprogrp)) as typename, "
                  + "  a.fskoll as coll,a.fsartprgr as reason, "
                  + "  (select trim(substr(sddaten,2,40)) "
                  + "  from sddat "
                  + "  where sdsa = '0247' "
                  + "  and substr(sdkey,24,1)='V' "
                  + "  and trim(substr(sdkey,3,15))=trim(a.fsartprgr)) as reasonname, "
                  + "  a.fsartgrp AS prdgroup, "
                  + "  (select trim(substr(sddaten,2,20)) "
                  + "  from sddat "
                  + "  where sdsa = '0178' "
                  + "  and substr(sdkey,24,1)='V' "
                  + "  and trim(substr(sdkey,3,15))=trim(a.fsartgrp)) as prdgrpname, "
                  + "  a.fsmatart as artgroup, "
                  + "  (select trim(substr(sddaten,2,40)) "
                  + "  from sddat "
                  + "  where sdsa = '0649' "
                  + "  and substr(sdkey,24,1)='V' "
                  + "  and trim(substr(sdkey,3,15))=trim(a.fsmatart)) as artgrpname, "
                  + "  a.fsmatgrp as material, "
                  + "  (select trim(substr(sddaten,2,40)) "
                  + "  from sddat "
                  + "  where sdsa = '0312'"
                  + "  and trim(substr(sdkey,3,15))=trim(a.fsmatgrp)) as materialname, "
                  + "  a.fsprodh as countrystandard,b.des as saftyname,"
                  + "a.fsuebm as unit,a.fsanab contdate,a.fsalbis as markdate,"
                  + "a.fssachb as purchaser,A.FSGRRAS "
                  + "  from fsstamm a,(select substr(sdkey,3,9) as code,trim(substr(sddaten,2,20)) as des "
                  + "  from sddat "
                  + "  where sdsa = '0683') b,fswert c,fsfarben d,fsgroe e,fsegroe f "
                  + "  where a.fsmatkl = b.code "
                  + "  and a.fsmandant = c.fswmandant(+) and a.fsart = c.fswart(+) and a.fsvar = c.fswvar(+) "
                  + "  and a.fsmandant = d.fsfmandant and a.fsart = d.fsfart and a.fsvar = d.fsfvar "
                  + "  and a.fsmandant = e.fsgmandant and a.fsart = e.fsgart and a.fsvar = e.fsgvar "
                  + "  and e.fsgmandant = f.fsemandant and e.fsggroe = f.fsegroes "
                  + "  and a.fsart like '2%' and a.fsstakz ='A' and d.fsfstakz = 'A' "
                  + "  and a.fsart like :ARTICLE || '%'  " +
                  "   AND (TRIM(a.fsprogrp) = :ARTTYPE OR :ARTTYPE = 'XXXXXX') " +
                  "  AND (TRIM(a.fskoll) = :COLL OR :COLL  = 'XXXXXX') " +
                  "  AND (TRIM(a.fsartprgr) = :REASON OR :REASON  = 'XXXXXX') " +
                  "  AND (TRIM(a.fsartgrp) = :PRDGRP OR :PRDGRP  = 'XXXXXX') " +
                  "  AND (TRIM(a.fsmatart) = :ARTGRP OR :ARTGRP  = 'XXXXXX') " +
                  "  AND (TRIM(a.fsmatgrp) = :MATERIAL OR :MATERIAL  = 'XXXXXX') " +
                  "  AND (TRIM(a.fsprodh) = :STANDARD OR :STANDARD  = 'XXXXXX') " +
                  "  AND (TRIM(a.fsmatkl) = :SAFTY OR :SAFTY  = 'XXXXXX') " +
                  "  AND (TRIM(a.fssachb) = :PURCHASER OR :PURCHASER  = 'XXXXXX') " +
                  "  AND (TRIM(A.FSGRRAS) = :SIZEGRP OR :SIZEGRP  = 'XXXXXX') " +
                  "  order by 1 ";
                ds = this.Connect2Proxy(orlReadCommand);

                // Only the first returned table is used. It is named FSSTAMM because the grid and
                // the Excel report look it up by that name. With no tables, nothing is converted
                // and nothing is merged.
                if (ds.Tables.Count > 0)
                {
                    ds.Tables[0].TableName = doType;

                    Byte[] bName;
                    string sStyleName;
                    foreach (DataRow dRow in ds.Tables[doType].Rows)
                    {
                        // Each value is trimmed, turned into bytes at one byte per character
                        // through ISO-8859-1, and decoded as GB2312. A GB2312 byte pair that
                        // arrived as two Latin-1 characters therefore becomes one character. A
                        // DBNull value becomes an empty string through ToString. Only the nine
                        // columns named in this loop are converted.
                        bName = System.Text.Encoding.GetEncoding("ISO-8859-1").GetBytes(dRow["STYLENAME"].ToString().Trim());
                        sStyleName = System.Text.Encoding.GetEncoding("gb2312").GetString(bName);
                        dRow["STYLENAME"] = sStyleName;
                        bName = System.Text.Encoding.GetEncoding("ISO-8859-1").GetBytes(dRow["COLORNAME"].ToString().Trim());
                        sStyleName = System.Text.Encoding.GetEncoding("gb2312").GetString(bName);
                        dRow["COLORNAME"] = sStyleName;
                        bName = System.Text.Encoding.GetEncoding("ISO-8859-1").GetBytes(dRow["TYPENAME"].ToString().Trim());
                        sStyleName = System.Text.Encoding.GetEncoding("gb2312").GetString(bName);
                        dRow["TYPENAME"] = sStyleName;
                        bName = System.Text.Encoding.GetEncoding("ISO-8859-1").GetBytes(dRow["REASONNAME"].ToString().Trim());
                        sStyleName = System.Text.Encoding.GetEncoding("gb2312").GetString(bName);
                        dRow["REASONNAME"] = sStyleName;
                        bName = System.Text.Encoding.GetEncoding("ISO-8859-1").GetBytes(dRow["PRDGRPNAME"].ToString().Trim());
                        sStyleName = System.Text.Encoding.GetEncoding("gb2312").GetString(bName);
                        dRow["PRDGRPNAME"] = sStyleName;
                        bName = System.Text.Encoding.GetEncoding("ISO-8859-1").GetBytes(dRow["ARTGRPNAME"].ToString().Trim());
                        sStyleName = System.Text.Encoding.GetEncoding("gb2312").GetString(bName);
                        dRow["ARTGRPNAME"] = sStyleName;
                        bName = System.Text.Encoding.GetEncoding("ISO-8859-1").GetBytes(dRow["MATERIALNAME"].ToString().Trim());
                        sStyleName = System.Text.Encoding.GetEncoding("gb2312").GetString(bName);
                        dRow["MATERIALNAME"] = sStyleName;
                        bName = System.Text.Encoding.GetEncoding("ISO-8859-1").GetBytes(dRow["saftyname"].ToString().Trim());
                        sStyleName = System.Text.Encoding.GetEncoding("gb2312").GetString(bName);
                        dRow["saftyname"] = sStyleName;
                        bName = System.Text.Encoding.GetEncoding("ISO-8859-1").GetBytes(dRow["purchaser"].ToString().Trim());
                        sStyleName = System.Text.Encoding.GetEncoding("gb2312").GetString(bName);
                        dRow["purchaser"] = sStyleName;
                    }
                    
                }
                // This line is skipped when anything above throws, so the caller then gets the
                // empty DataSet created at the start.
                result.Merge(ds);
            }
            catch (Exception ex)
            {
                Tracer.Error(ex.StackTrace, ex);
            }
            return result;
        }



        /// <summary>
        /// Entry point the document calls. It copies GetFSSTAMM's tables into a new DataSet, and
        /// its catch also covers errors reading the filter row, which happen before GetFSSTAMM's
        /// own try.
        /// </summary>
        public DataSet BuildBRABERAData(DataRow dwUI)
        {
            DataSet ResultSet = new DataSet();
            DataSet tSet = new DataSet();
            
            try
            {
                
                tSet = GetFSSTAMM(dwUI);
                ResultSet.Merge(tSet);

             }
            catch (Exception ex)
            {
                Tracer.Error(ex.StackTrace, ex);
            }

            
            return ResultSet;

        }

    }
}
