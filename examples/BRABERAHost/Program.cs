/*
 * Starts the BRABERA report as a standalone WPF program: it fills a parameter dictionary from the
 * command line, passes it to the document's SetUp, then shows the document as the only content of
 * a window titled with its name.
 */
using System;
using System.Collections.Generic;
using System.Data.OracleClient;
using System.Windows;

namespace WPFExcelReport
{
    public static class Program
    {
        // BRABERAHost "<Oracle connection string>" [company]
        [STAThread]
        public static void Main(string[] args)
        {
            Dictionary<string, object> dicParamater = new Dictionary<string, object>();
            // args[0] is required, so with no arguments this indexing throws
            // IndexOutOfRangeException before any window opens.
            dicParamater["OracleDB"] = new OracleConnection(args[0]);
            dicParamater["proxy"] = new IntexReptServBLClient();
            dicParamater["DocType"] = "BRABERA";
            // The company argument is optional and becomes an empty string when absent.
            dicParamater["Company"] = args.Length > 1 ? args[1] : "";
            dicParamater["ExcelFile"] = @"OBBEVEX\OBBEVEXStandard.xls";

            BRABERA document = new BRABERA();
            document.SetUp(dicParamater);
            new Application().Run(new Window { Title = document.Name, Content = document });
        }
    }
}
