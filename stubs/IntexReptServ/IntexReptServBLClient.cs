// Stand-in for the INTEX report server and its client. No Oracle server can be had here and no served
// package runs the report's Oracle SQL ((+) joins, the site's own agg aggregate), so it runs nothing:
// it answers each command with a copy of the DataSet that its caller set in Answer, empty until one is set.
using System.Data;
using System.Data.OracleClient;

namespace WPFExcelReport
{
    public class IntexReptServBLClient
    {
        public DataSet Answer = new DataSet();

        public DataSet Execute(OracleCommand orlCommand)
        {
            return Answer.Copy();
        }
    }
}
