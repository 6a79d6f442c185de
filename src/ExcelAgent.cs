/*
 * Wraps one Excel application. Open loads a workbook, CreateNewSheet adds a sheet to it and makes
 * it current, and DataTableToExcel fills that current sheet, so the calls must run in that order.
 */
using Microsoft.Office.Interop.Excel;

namespace WPFExcelReport
{
    public class ExcelAgent
    {
        public Application _app;
        public Workbook _workbook;
        public Worksheet _sheet;
        public string Company;
        public string strExcelFile;

        public ExcelAgent()
        {
            _app = new Application();
        }

        public void Open(string fileName)
        {
            _workbook = _app.Workbooks.Open(fileName);
        }

        public void CreateNewSheet(string sheetName, string des, string strDate, string para1, string para2)
        {
            _sheet = (Worksheet)_workbook.Worksheets.Add();
            _sheet.Name = sheetName;
        }

        /// <summary>
        /// The header goes on row xStart from column yStart, and data row i goes on row xStart+1+i;
        /// with xStart 3 and yStart 1, the header fills row 3 and the first data row fills row 4.
        /// </summary>
        public void DataTableToExcel(System.Data.DataTable table, int xStart, int yStart)
        {
            for (int j = 0; j < table.Columns.Count; j++)
            {
                _sheet.Cells[xStart, yStart + j] = table.Columns[j].ColumnName;
            }
            for (int i = 0; i < table.Rows.Count; i++)
            {
                for (int j = 0; j < table.Columns.Count; j++)
                {
                    _sheet.Cells[xStart + 1 + i, yStart + j] = table.Rows[i][j];
                }
            }
        }
    }
}
