/*
 * Base for reports that write a source DataSet through a shared ExcelAgent; the base
 * WriteExcelReport only makes Excel visible, and only for the value "OpenExcel".
 */
using System.Collections;
using System.Collections.Generic;
using System.Data;

namespace WPFExcelReport
{
    public class BaseReport
    {
        public ExcelAgent exAgent;
        public DataSet dsSource;
        public string PrintType;
        public ArrayList columns = new ArrayList();

        public BaseReport() { }
        public BaseReport(Dictionary<string, object> dicParamater) { }

        public virtual void WriteExcelReport(string fileType)
        {
            if (fileType == "OpenExcel")
            {
                exAgent._app.Visible = true;
            }
        }
    }
}
