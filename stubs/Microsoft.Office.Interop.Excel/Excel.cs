// Stand-in for Microsoft Excel and its interop assembly (Excel, a host program, is not served here):
// only the members that the Excel agent calls, in the interop's names and shapes. It keeps what is
// written in memory and reads or writes no file; a cell read gives back the value written to it.
using System.Collections.Generic;

namespace Microsoft.Office.Interop.Excel
{
    public class Application
    {
        public bool Visible;
        public Workbooks Workbooks = new Workbooks();
    }

    public class Workbooks
    {
        public Workbook Open(string Filename)
        {
            return new Workbook();
        }
    }

    public class Workbook
    {
        public Sheets Worksheets = new Sheets();
    }

    public class Sheets
    {
        public object Add()
        {
            return new Worksheet();
        }
    }

    public class Worksheet
    {
        public string Name;
        public Range Cells = new Range();
    }

    public class Range
    {
        private Dictionary<string, object> m_Values = new Dictionary<string, object>();

        /// <summary>
        /// Gives the stored value, or null if unset, where Excel gives a Range object.
        /// </summary>
        public object this[object RowIndex, object ColumnIndex]
        {
            get
            {
                object value;
                m_Values.TryGetValue(RowIndex + "," + ColumnIndex, out value);
                return value;
            }
            set { m_Values[RowIndex + "," + ColumnIndex] = value; }
        }
    }
}
