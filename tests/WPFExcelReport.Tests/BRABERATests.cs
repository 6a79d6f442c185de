/*
 * Tests the BRABERA query and Excel export. Query feeds a prepared DataSet to the server client so
 * that BuildBRABERAData reads it, and the tests check the decoded FSSTAMM table and the command
 * parameters. Export joins a BRABERAReport to a BRABERAData's Excel agent, and the tests read back
 * the in-memory sheet cells.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;
using System.Text;
using Xunit;

namespace WPFExcelReport.Tests
{
    public class BRABERATests
    {
        /// <summary>
        /// These are the columns holding Chinese text: the raw fixture re-encodes exactly these,
        /// and the query test compares exactly these.
        /// </summary>
        static readonly string[] Names = { "STYLENAME", "COLORNAME", "TYPENAME", "REASONNAME", "PRDGRPNAME", "ARTGRPNAME", "MATERIALNAME", "SAFTYNAME", "PURCHASER" };

        // Two styles as the query returns them; raw: the name columns as the INTEX database gives them, GB2312 bytes read as ISO-8859-1.
        static DataTable Styles(bool raw)
        {
            DataTable table = new DataTable("Table");
            // Columns ending in PRICE are decimal and all others are string. There are 24 columns,
            // so FSGRRAS is the 24th and lands in Excel column 24 in the export test.
            foreach (string column in "STYLE STYLENAME COLORNAME SIZENAME SALESPRICE COSTPRICE TYPE TYPENAME COLL REASON REASONNAME PRDGROUP PRDGRPNAME ARTGROUP ARTGRPNAME MATERIAL MATERIALNAME COUNTRYSTANDARD SAFTYNAME UNIT CONTDATE MARKDATE PURCHASER FSGRRAS".Split(' '))
                table.Columns.Add(column, column.EndsWith("PRICE") ? typeof(decimal) : typeof(string));
            table.Rows.Add("2001", "女式衬衫", "01-白色", "S-小号", 128.5m, 60m, "01", "上衣", "2026S", "N", "新款", "11", "衬衫", "F1", "面料", "C", "纯棉", "GB18401", "B类", "件", "20260101", "20261231", "张三", "S01");
            table.Rows.Add("2002", "男式长裤", "02-黑色", "M-中号", 199m, 90.25m, "02", "下装", "2026S", "N", "新款", "12", "裤子", "F1", "面料", "P", "涤纶", "GB18401", "C类", "条", "20260101", "20261231", "李四", "S02");
            // Each name is turned into its GB2312 bytes and each byte is read back as one
            // ISO-8859-1 character, so the four-character first STYLENAME becomes eight Latin-1
            // characters; the query test expects BuildBRABERAData to turn these back into the
            // original text.
            if (raw)
                foreach (DataRow row in table.Rows)
                    foreach (string name in Names)
                        row[name] = Encoding.GetEncoding("ISO-8859-1").GetString(Encoding.GetEncoding("gb2312").GetBytes((string)row[name]));
            return table;
        }

        // The UI row as BRABERA.btnQuery_Click fills it.
        static DataRow UIRow()
        {
            DataTable tableUI = new DataTable("UIData");
            foreach (string column in new[] { "ARTICLE", "ARTTYPE", "COLL", "REASON", "PRDGRP", "ARTGRP", "MATERIAL", "STANDARD", "SAFTY", "PURCHASER", "SIZE" })
                tableUI.Columns.Add(column, typeof(String)).DefaultValue = "XXXXXX";
            // NewRow is never added to the table, but the detached row still takes the column
            // defaults and serves as the UI row.
            DataRow dwUI = tableUI.NewRow();
            dwUI["ARTICLE"] = "2";
            return dwUI;
        }

        static BRABERAData Query(DataSet answer)
        {
            BRABERAData data = new BRABERAData();
            data.OracleDB = new OracleConnection();
            data.proxy = new IntexReptServBLClient();
            // With null, the client keeps its initial empty DataSet, so the query gets an answer
            // with no tables.
            if (answer != null)
                data.proxy.Answer = answer;
            return data;
        }

        [Fact]
        public void QueryReturnsFSSTAMMWithChineseNames()
        {
            DataSet answer = new DataSet();
            answer.Tables.Add(Styles(true));
            BRABERAData data = Query(answer);

            DataSet result = data.BuildBRABERAData(UIRow());

            DataTable table = result.Tables["FSSTAMM"];
            DataTable expected = Styles(false);
            Assert.Equal(2, table.Rows.Count);
            for (int i = 0; i < 2; i++)
                foreach (string name in Names)
                    Assert.Equal(expected.Rows[i][name], table.Rows[i][name]);
            // The command is read back after the call from the data object's orlReadCommand field.
            Assert.Equal("2", data.orlReadCommand.Parameters["ARTICLE"].Value);
            Assert.Equal("XXXXXX", data.orlReadCommand.Parameters["SIZEGRP"].Value);
        }

        [Fact]
        public void QueryWithEmptyAnswerReturnsNoFSSTAMM()
        {
            DataSet result = Query(null).BuildBRABERAData(UIRow());

            // The DataTableCollection indexer returns null for a missing name, which is how an
            // absent FSSTAMM table shows here.
            Assert.Null(result.Tables["FSSTAMM"]);
        }

        // As BRABERA.btnEXCEL_Click joins the report.
        static BRABERAReport Export(DataSet dsSource)
        {
            Dictionary<string, object> dicParamater = new Dictionary<string, object>();
            dicParamater["DocType"] = "BRABERA";
            dicParamater["Company"] = "INTEX";
            dicParamater["ExcelFile"] = @"OBBEVEX\OBBEVEXStandard.xls";
            BRABERAData m_DataX = new BRABERAData(dicParamater);
            // Setting Visible to false first means the later assertion that it is true shows that
            // the export made Excel visible.
            m_DataX.exAgent._app.Visible = false;
            BRABERAReport m_Report = new BRABERAReport(dicParamater);
            m_Report.dsSource = dsSource;
            m_Report.PrintType = "OpenExcel";
            // The report writes through the data object's agent, so the caller reads the written
            // sheet back from this same agent.
            m_Report.exAgent = m_DataX.exAgent;
            m_Report.WriteExcelReport("EXCEL");
            return m_Report;
        }

        [Fact]
        public void ExportWritesFSSTAMMToNewSheetAndShowsExcel()
        {
            DataSet dsSource = new DataSet();
            DataTable table = Styles(false);
            table.TableName = "FSSTAMM";
            dsSource.Tables.Add(table);

            ExcelAgent exAgent = Export(dsSource).exAgent;

            var sheet = exAgent._sheet;
            // The name is the Chinese prefix plus year, month and day with no padding; for
            // example, 2026, 3 and 5 give 202635 before .xls.
            Assert.Equal("款号资料" + DateTime.Now.Year + DateTime.Now.Month + DateTime.Now.Day + ".xls", sheet.Name);
            // The header is on row 3, the two data rows are on rows 4 and 5, and row 6 stays
            // empty.
            Assert.Equal("STYLE", sheet.Cells[3, 1]);
            Assert.Equal("FSGRRAS", sheet.Cells[3, 24]);
            Assert.Equal("2001", sheet.Cells[4, 1]);
            Assert.Equal("女式衬衫", sheet.Cells[4, 2]);
            Assert.Equal("128.5", sheet.Cells[4, 5]);
            Assert.Equal("2002", sheet.Cells[5, 1]);
            Assert.Equal("S02", sheet.Cells[5, 24]);
            Assert.Null(sheet.Cells[6, 1]);
            Assert.True(exAgent._app.Visible);
        }

        [Fact]
        public void ExportWithoutQueryResultWritesNothingAndStillShowsExcel()
        {
            ExcelAgent exAgent = Export(new DataSet()).exAgent;

            // The cell read needs a current sheet, so this test expects a new sheet to exist even
            // though row 3 stays empty without FSSTAMM.
            Assert.Null(exAgent._sheet.Cells[3, 1]);
            Assert.True(exAgent._app.Visible);
        }
    }
}
