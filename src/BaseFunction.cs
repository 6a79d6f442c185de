using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;

namespace WPFExcelReport
{
    public class BaseFunction
    {
        public OracleConnection OracleDB;
        public IntexReptServBLClient proxy;
        public OracleCommand orlReadCommand;
        public ExcelAgent exAgent;

        public BaseFunction() { }
        /// <summary>
        /// The dictionary is not read. Only the Excel agent is made, and OracleDB and proxy stay
        /// null until assigned.
        /// </summary>
        public BaseFunction(Dictionary<string, object> DicGlobalPara)
        {
            exAgent = new ExcelAgent();
        }

        // The report server runs the command on the INTEX database and answers with its DataSet.
        public DataSet Connect2Proxy(OracleCommand orlCommand)
        {
            return proxy.Execute(orlCommand);
        }
    }
}
