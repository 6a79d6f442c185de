/*
 * Writes the style query result to an Excel sheet through the exAgent and dsSource that the
 * document assigns. WriteExcelReport opens a fixed template, creates a sheet named from the
 * current date and time, and calls FillInExcelData. FillInExcelData copies the FSSTAMM table into
 * a table of twenty-four fixed string columns and hands it to exAgent.DataTableToExcel at the
 * given start position. The constructor requires DocType, Company and ExcelFile entries in the
 * parameter dictionary.
 */
using ReflectionStudio.Core.Events;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;
using System.Windows;
using System.Windows.Controls;
namespace WPFExcelReport
{
    class BRABERAReport : BaseReport
    {
        public OracleConnection OracleDB;
        public IntexReptServBLClient proxy;
        private Dictionary<string, object> dicParamater;
        public DataSet dsResult;
        public OracleCommand orlReadCommand = new OracleCommand();
        public DataSet setUI = new DataSet();
        private string ABPAUFFKRS;
        private string ABPAUFFLFD;
        private string ABPAUFFPOS;
        private string DocType, strCompany;
        private string strExcelFile;
        private string CellName = "";
        private string CellValue = "";
        public BRABERAReport() : base() { }
        public BRABERAReport(Dictionary<string, object> dicParamater)
            : base(dicParamater)
        {

            // A missing DocType, Company or ExcelFile key throws here. The ExcelFile value stored
            // here is replaced later in WriteExcelReport.
            this.DocType = dicParamater["DocType"].ToString().Trim();
            this.strCompany = dicParamater["Company"].ToString().Trim();
            this.strExcelFile = dicParamater["ExcelFile"].ToString().Trim();

        }
        public void FillInExcelData(ArrayList columns, DataSet setSource, int xStart = 2, int yStart = 1)
        {
            try
            {
                 DataTable table = setSource.Tables["FSSTAMM"];
                // The fixed column list sets which columns go to the sheet and in what order; all
                // of them are typed as strings.
                DataTable DtSource = new DataTable();
     
                DtSource.Columns.Add("STYLE", typeof(String));

                DtSource.Columns.Add("STYLENAME", typeof(String));

                DtSource.Columns.Add("COLORNAME", typeof(String));

                DtSource.Columns.Add("SIZENAME", typeof(String));

                DtSource.Columns.Add("SALESPRICE", typeof(String));

                DtSource.Columns.Add("COSTPRICE", typeof(String));

                DtSource.Columns.Add("TYPE", typeof(String));

                DtSource.Columns.Add("TYPENAME", typeof(String));

                DtSource.Columns.Add("COLL", typeof(String));

                DtSource.Columns.Add("REASON", typeof(String));

                DtSource.Columns.Add("REASONNAME", typeof(String));

                DtSource.Columns.Add("PRDGROUP", typeof(String));

                DtSource.Columns.Add("PRDGRPNAME", typeof(String));

                DtSource.Columns.Add("ARTGROUP", typeof(String));

                DtSource.Columns.Add("ARTGRPNAME", typeof(String));

                DtSource.Columns.Add("MATERIAL", typeof(String));

                DtSource.Columns.Add("MATERIALNAME", typeof(String));

                DtSource.Columns.Add("COUNTRYSTANDARD", typeof(String));

                DtSource.Columns.Add("SAFTYNAME", typeof(String));

                DtSource.Columns.Add("UNIT", typeof(String));

                DtSource.Columns.Add("CONTDATE", typeof(String));

                DtSource.Columns.Add("MARKDATE", typeof(String));

                DtSource.Columns.Add("PURCHASER", typeof(String));

                DtSource.Columns.Add("FSGRRAS", typeof(String));


                // With MissingSchemaAction.Ignore, only source columns that DtSource already
                // defines are copied, and any others are dropped. table is null when the source
                // has no FSSTAMM table, for example before any query has run.
                DtSource.Merge(table, false, MissingSchemaAction.Ignore);

                exAgent.DataTableToExcel(DtSource, xStart, yStart);
             }
            catch (Exception ex)
            {
                Tracer.Error(ex.StackTrace, ex);
            }
        }

        public override void WriteExcelReport(string fileType)
        {
            string strSheetName = "",  strDate="";
            string des = "FSSTYLE";
            // The template path is fixed here, overriding the ExcelFile value from the
            // constructor; the file is opened from C:\IntexReport\OBBEVEX\OBBEVEXStandard.xls.
            strExcelFile = @"OBBEVEX\OBBEVEXStandard.xls";
            string fullFileName = @"C:\IntexReport\" + strExcelFile;
            exAgent.Open(fullFileName);
            exAgent.Company = strCompany;
            exAgent.strExcelFile = strExcelFile;

            string strToday;

            // Year, month and day are joined without zero padding, so month 3 and day 5 add "35"
            // after the year. The short time with its colons removed, for example 14:05 becoming
            // 1405, is passed as a separate argument to CreateNewSheet.
            strToday = DateTime.Now.Year.ToString() + DateTime.Now.Month.ToString() + DateTime.Now.Day.ToString();
            strSheetName = "款号资料" +  strToday + ".xls";
            strDate = DateTime.Now.ToShortTimeString().Replace(":", "");
            exAgent.CreateNewSheet(strSheetName, des, strDate, "", "");

            // Writes dsSource with xStart 3 and yStart 1, the start position passed on to
            // DataTableToExcel.
            FillInExcelData(columns, this.dsSource, 3, 1);

            base.WriteExcelReport("OpenExcel");
        }

    }
}
