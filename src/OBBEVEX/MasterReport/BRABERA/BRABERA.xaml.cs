/*
 * Hosts a WPF document that reads up to eleven filter values from text boxes, runs a style query
 * through BRABERAData and shows the rows in MasterDg. It can also export the last result to Excel
 * through BRABERAReport. SetUp must run first: it takes the Oracle connection and proxy from the
 * parameter dictionary, hands them to the data object and defines the filter table. Window_Loaded
 * then creates the filter row that later queries reuse. Each query replaces the contents of setUI,
 * and the export reads setUI, so the sheet always shows whatever the last query returned.
 */
using ReflectionStudio.Components.UserControls;
using ReflectionStudio.Core;
using ReflectionStudio.Core.Events;
using ReflectionStudio.Core.Helpers;

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Labs.Filtering;
	
namespace WPFExcelReport
{
    /// <summary>
    /// BRABERA.xaml 的交互逻辑
    /// </summary>
    public partial class BRABERA : DocumentBase
    {
        public OracleConnection OracleDB;
        public IntexReptServBLClient proxy;
        /// <summary>
        /// Kept from SetUp so the Excel export can build its data and report objects from the same
        /// parameters.
        /// </summary>
        private Dictionary<string, object> dicParamater;
        public DataSet dsResult;
        public OracleCommand orlReadCommand = new OracleCommand();
        /// <summary>
        /// Holds the latest query result. btnQuery_Click empties it at the start of each query, and
        /// btnEXCEL_Click passes it to the report as its source.
        /// </summary>
        public DataSet setUI = new DataSet();
        /// <summary>
        /// Query object shared by all queries; it uses this document's connection and proxy.
        /// </summary>
        private BRABERAData m_Data;
        /// <summary>
        /// Created anew on each export, only to supply the Excel agent that the report writes
        /// through.
        /// </summary>
        private BRABERAData m_DataX;
        public DataSet dsParamaters;
        public DataRow dwABPOS;
        public INTEX.DataBase.Tools.INTEXDBC INTEXDBC;
        /// <summary>
        /// Filter row built from tableUI's schema. It is never added to the table, only passed to
        /// BuildBRABERAData to carry the filter values. It stays null until Window_Loaded runs.
        /// </summary>
        private DataRow dwUI;
        private DataTable tableUI;

        public BRABERA()
        {
            InitializeComponent();
            this.Name = "款号信息总览";
        }

        public override void SetUp(Dictionary<string, Object> dicParamater)
        {
            base.SetUp(dicParamater);
            InitializeComponent();
            this.dicParamater = dicParamater;
     
            // The dictionary must hold "OracleDB" and "proxy" entries of these types; a missing
            // key or a wrong type throws here.
            this.OracleDB = (OracleConnection)dicParamater["OracleDB"];
            this.proxy = (IntexReptServBLClient)dicParamater["proxy"];

            orlReadCommand = OracleDB.CreateCommand();
            orlReadCommand.Parameters.Add("OrdNum", OracleType.NVarChar).Value = "";

            m_Data = new BRABERAData();
            m_Data.OracleDB = this.OracleDB;
            m_Data.proxy = this.proxy;

            INTEXDBC = new INTEX.DataBase.Tools.INTEXDBC(OracleDB, proxy);

            // These column names must match the keys GetFSSTAMM reads from the filter row;
            // renaming one here would make that lookup throw.
            tableUI = new System.Data.DataTable("UIData");
            tableUI.Columns.Add("ARTICLE", typeof(String));
            tableUI.Columns.Add("ARTTYPE", typeof(String));
            tableUI.Columns.Add("COLL", typeof(String));
            tableUI.Columns.Add("REASON", typeof(String));
            tableUI.Columns.Add("PRDGRP", typeof(String));
            tableUI.Columns.Add("ARTGRP", typeof(String));
            tableUI.Columns.Add("MATERIAL", typeof(String));
            tableUI.Columns.Add("STANDARD", typeof(String));
            tableUI.Columns.Add("SAFTY", typeof(String));
            tableUI.Columns.Add("PURCHASER", typeof(String));
            tableUI.Columns.Add("SIZE", typeof(String));
        }

        void InitDataBinding()
        {
            
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // The row is created here rather than in SetUp. A query run before the window
                // loads would hit a null row, and the catch in btnQuery_Click would log the error.
                dwUI = tableUI.NewRow();

                InitDataBinding();
                txtARTICLE.Focus();
               

            }
            catch (Exception ex)
            {
                Tracer.Error(ex.StackTrace, ex);
            }
        }

        private void btnQuery_Click(object sender, EventArgs e)
        {
              
            try
            {
           
                using (LongOperation lo = new LongOperation(this, "读取符合条件的记录"))
                {
                    DataSet dsTemp = new DataSet();
                    // Clearing and accepting changes empties the previous result, so the Merge
                    // below does not mix new rows with old ones.
                    setUI.Clear();
                    setUI.AcceptChanges();

                    string strARTICLE = txtARTICLE.Text.Trim();
                    string strARTTYPE= txtARTTYPE.Text.Trim();
                    string strCOLL= txtCOLL.Text.Trim();
                    string strREASON= txtREASON.Text.Trim();
                    string strPRDGRP= txtPRDGRP.Text.Trim();
                    string strARTGRP = txtARTGRP.Text.Trim();
                    string strMATERIAL= txtMATERIAL.Text.Trim();
                    string strSTANDARD= txtSTANDARD.Text.Trim();
                    string strSAFTY= txtSAFTY.Text.Trim();
                    string strPURCHASER= txtPURCHASER.Text.Trim();
                    string strSIZE= txtSIZE.Text.Trim();
                     
                    // Each empty filter becomes the sentinel "XXXXXX", which the SQL treats as "no
                    // filter" through its OR :X = 'XXXXXX' terms. For example, blank material text
                    // sends "XXXXXX", so the material condition holds for every row. Article text
                    // is not replaced, because the query matches it as a LIKE prefix instead.
                    if (strARTTYPE == "")
                    {
                        strARTTYPE = "XXXXXX";
                    }
                    if (strCOLL == "")
                    {
                        strCOLL = "XXXXXX";
                    }
                    if (strREASON == "")
                    {
                        strREASON = "XXXXXX";
                    }
                    if (strPRDGRP == "")
                    {
                        strPRDGRP = "XXXXXX";
                    }
                    if (strARTGRP == "")
                    {
                        strARTGRP = "XXXXXX";
                    }
                    if (strMATERIAL == "")
                    {
                        strMATERIAL = "XXXXXX";
                    }
                    if (strSTANDARD == "")
                    {
                        strSTANDARD = "XXXXXX";
                    }
                    if (strSAFTY == "")
                    {
                        strSAFTY = "XXXXXX";
                    }
                    if (strPURCHASER == "")
                    {
                        strPURCHASER = "XXXXXX";
                    }
                    if (strSIZE == "")
                    {
                        strSIZE = "XXXXXX";
                    }

                    dwUI["ARTICLE"] = strARTICLE;
                    dwUI["ARTTYPE"] = strARTTYPE;
                    dwUI["COLL"] = strCOLL;
                    dwUI["REASON"] = strREASON;
                    dwUI["PRDGRP"] = strPRDGRP;
                    dwUI["ARTGRP"] = strARTGRP;
                    dwUI["MATERIAL"] = strMATERIAL;
                    dwUI["STANDARD"] = strSTANDARD;
                    dwUI["SAFTY"] = strSAFTY;
                    dwUI["PURCHASER"] = strPURCHASER;
                    dwUI["SIZE"] = strSIZE;

                    // GetFSSTAMM names the result table FSSTAMM, and the grid binds to that name.
                    // If the query failed and was only logged, the table is missing, Tables
                    // returns null and the grid shows nothing.
                    dsTemp = m_Data.BuildBRABERAData(dwUI);
                    setUI.Merge(dsTemp);
                    MasterDg.DataContext = setUI.Tables["FSSTAMM"];

                }
            }
            catch (Exception ex)
            {
                Tracer.Error(ex.StackTrace, ex);
            }

        }



        private void btnEXCEL_Click(object sender, RoutedEventArgs e)
        {

            // Building from the dictionary gives this data object an Excel agent; the Excel
            // application window is hidden, and the same agent is handed to the report below.
            m_DataX = new BRABERAData(dicParamater);
            m_DataX.exAgent._app.Visible = false;
            m_DataX.OracleDB = this.OracleDB;
            m_DataX.proxy = this.proxy;

            BRABERAReport m_Report = new BRABERAReport(dicParamater);
            // The report exports setUI as it stands, that is, the rows of the most recent query.
            m_Report.dsSource = this.setUI;
            m_Report.PrintType = "OpenExcel";
            m_Report.exAgent = m_DataX.exAgent;
            m_Report.WriteExcelReport("EXCEL");
        }

        private void txtART_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Enter)
            { return; }
            // Enter runs the same query as the button. Passing null sender and arguments is
            // harmless because btnQuery_Click reads neither.
            btnQuery_Click(null, null);
        }

    }
}
