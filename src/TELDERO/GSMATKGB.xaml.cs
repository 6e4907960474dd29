/*
 * A screen that searches yarn stock by composition. The Query button copies the unit, the count
 * and up to three pairs of composition and minimum share from text boxes into the detached row
 * dwUI. Blank boxes become sentinel values that the SQL reads as "no filter". The row goes to
 * GSMATKGBData.BuildGBBEW, and the result is merged into setUI, whose GSMATKGB table feeds the
 * grid. The Report button later hands that same setUI to GSMATKGBReport, so the workbook holds the
 * rows of the latest query. SetUp and Window_Loaded each use state the other creates: SetUp
 * creates tableUI, and Window_Loaded assigns setUI.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows;
using System.Data;
using System.Data.OracleClient;
using ReflectionStudio.Components.UserControls;
using ReflectionStudio.Core.Events;
using ReflectionStudio.Core.Database;
using System.Diagnostics;

using Microsoft.Win32;

namespace WPFExcelReport
{
    /// <summary>
    /// Interaction logic for GSMATKGB.xaml
    /// </summary>
    public partial class GSMATKGB : DocumentBase
    {
        private int ThreadCount = 0;
        private int finishedcount = 0;
        private int totalrecord = 0;

        public OracleConnection OracleDB;
        public IntexReptServBLClient proxy;          
        public OracleCommand orlReadCommand = new OracleCommand();          

        public GSMATKGB()
        {
            InitializeComponent();
            this.Name = "按成份查询纱线库存";
            this.Title = "按成份查询纱线库存";
        }


        /// <summary>
        /// Kept so GenerateReport can pass the same parameters to the data and report objects it
        /// creates.
        /// </summary>
        private Dictionary<string, object> dicParamater;
        public INTEXDataSet setUI;
        DataTable tableUI;
        DataSet setANINFOR = new DataSet();
        private GSMATKGBData m_Data;
        private GSMATKGBData m_DataX;
        public DataSet setResult;
        /// <summary>
        /// A row of tableUI that is never added to the table; it only carries the eight filter
        /// strings to BuildGBBEW.
        /// </summary>
        private DataRow dwUI;
        private GSMATKGBReport m_rpt;
        private ExcelX.ExcelLib.ExcelAgent m_exAgent;
        private string LASTINVDATE;
        private DatePicker dateChooser;

        string frominspectiondate = "";
        string endinspectiondate = "";
        bool flagRegenerateLastMonthData = false;

        public override void SetUp(Dictionary<string, object> dicParamater)
        {
            try
            {
                base.SetUp(dicParamater);
                this.InitializeComponent();
                this.dicParamater = dicParamater;
                // Both keys must exist with these types; otherwise the exception is logged and
                // every later step of SetUp is skipped.
                OracleDB = (OracleConnection)dicParamater["OracleDB"];
                proxy = (IntexReptServBLClient)dicParamater["proxy"];           
            
                orlReadCommand = OracleDB.CreateCommand();
                orlReadCommand.Parameters.Add("OrdNum", OracleType.NVarChar).Value = "";
            

                m_Data = new GSMATKGBData();
                m_Data.OracleDB = OracleDB;
                m_Data.proxy = proxy;

                // All filter columns are strings, numeric ones included, because they are bound as
                // text parameters in the query.
                tableUI = new DataTable("TableUI");
                tableUI.Columns.Add("UNIT", typeof(string));
                tableUI.Columns.Add("COUNT", typeof(string));
                tableUI.Columns.Add("CO1", typeof(string));
                tableUI.Columns.Add("V1", typeof(string));
                tableUI.Columns.Add("CO2", typeof(string));
                tableUI.Columns.Add("V2", typeof(string));
                tableUI.Columns.Add("CO3", typeof(string));
                tableUI.Columns.Add("V3", typeof(string));

                dwUI = tableUI.NewRow();

                // setUI is assigned in Window_Loaded; if that has not run yet, this throws, the
                // catch logs it, and the flag reset below does not happen.
                setUI.Tables.Clear();
                flagRegenerateLastMonthData = false;              
            }
            catch (Exception ex)
            { Tracer.Error(ex.StackTrace, ex); }
        }
        
        private void btnQuery_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.finishedcount = 0;

                // Emptying setUI first keeps rows of the previous query from staying mixed with
                // the merged new result.
                this.setUI.Clear();
                this.setUI.AcceptChanges();

                // A blank unit becomes "AAAAAA", which the SQL's "OR :UNIT = 'AAAAAA'" turns into
                // no unit filter; a blank count becomes "999999" for the same purpose.
                string UNITa = UNIT.Text.Trim();
                if (UNITa == "")
                {
                    UNITa = "AAAAAA";
                }
                dwUI["UNIT"] = UNITa;

                string COUNTa = COUNT.Text.Trim();
                if (COUNTa == "")
                {
                    COUNTa = "999999";
                }
                dwUI["COUNT"] = COUNTa;

                // Each composition name pairs with the share after it; a blank name "AAAAAA"
                // waives that pair, while a name entered with a blank share is compared against a
                // share of 999999.
                string CO1 = txtCO1.Text.Trim();
                if (CO1 == "")
                {
                    CO1 = "AAAAAA";
                }
                dwUI["CO1"] = CO1;

                string V1 = txtV1.Text.Trim();
                if (V1 == "")
                {
                    V1 = "999999";
                }
                dwUI["V1"] = V1;

                string CO2 = txtCO2.Text.Trim();
                if (CO2 == "")
                {
                    CO2 = "AAAAAA";
                }
                dwUI["CO2"] = CO2;

                string V2 = txtV2.Text.Trim();
                if (V2 == "")
                {
                    V2 = "999999";
                }
                dwUI["V2"] = V2;

                string CO3 = txtCO3.Text.Trim();
                if (CO3 == "")
                {
                    CO3 = "AAAAAA";
                }
                dwUI["CO3"] = CO3;
                string V3 = txtV3.Text.Trim();
                if (V3 == "")
                {
                    V3 = "999999";
                }
                dwUI["V3"] = V3;

                using (WPFExcelReport.Events.LongOperation lo = new WPFExcelReport.Events.LongOperation(this, "读取符合条件的记录"))
                {
                    // BuildGBBEW logs its own errors and then returns a DataSet that may be empty,
                    // so a failed query merges nothing and the grid shows no rows.
                    setResult = m_Data.BuildGBBEW(dwUI);
                    setUI.Merge(setResult);

                    // GetRawData gives the first table of the query result this name, and the
                    // report reads the same table.
                    this.MasterDg.DataContext = this.setUI.Tables["GSMATKGB"];

                }
            }
            catch (Exception ex)
            { Tracer.Error(ex.StackTrace, ex); }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {             
                dateChooser = (DatePicker)base.FindName("DateChooser");

                setUI = (INTEXDataSet)this.TryFindResource("iNTEXDataSet");

                // tableUI comes from SetUp, so SetUp must run first; otherwise NewRow throws and
                // is logged, after setUI has already been set above.
                dwUI = tableUI.NewRow();                
            }
            catch (Exception ex)
            {
                Tracer.Error(ex.StackTrace, ex);
            }
        }

        private void btnReport_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string strOutputType = "JustExcel";
                this.GenerateReport(strOutputType);
            }
            catch (Exception ex)
            { Tracer.Error(ex.StackTrace, ex); }
        }

        /// <summary>
        /// A new data object is built only for its Excel agent, whose application is hidden and
        /// then shared with the report; the report reads setUI, so it writes whatever the last
        /// query merged there.
        /// </summary>
        public void GenerateReport(string PrintType)
        {
            Process[] arrayProcess = System.Diagnostics.Process.GetProcessesByName("EXCEL");
            using (WPFExcelReport.Events.LongOperation lo = new WPFExcelReport.Events.LongOperation(this, "读取符合条件的记录"))
            {
                m_DataX = new GSMATKGBData(dicParamater);

                m_DataX.exAgent._app.Visible = false;
                m_DataX.OracleDB = OracleDB;
                m_DataX.proxy = proxy;

                m_rpt = new GSMATKGBReport(dicParamater);

                this.m_rpt.dsSource = this.setUI;
                this.m_rpt.PrintType = PrintType;
                this.m_rpt.exAgent = m_DataX.exAgent;

                this.m_rpt.WriteExcelReport("EXCEL");
            }
        }

        private void txt_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
        }
        private void FROM_INSPECTION_DATE_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // Cleared first so that, if GetDate throws, the field stays empty instead of
                // keeping the previous date.
                frominspectiondate = "";
                frominspectiondate = this.m_Data.GetDate(sender);
            }
            catch (Exception ex)
            { Tracer.Error(ex.StackTrace, ex); }
        }

        private void END_INSPECTION_DATE_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                endinspectiondate = "";
                endinspectiondate = this.m_Data.GetDate(sender);
            }
            catch (Exception ex)
            { Tracer.Error(ex.StackTrace, ex); }
        }

        /// <summary>
        /// Runs the normal query path synchronously, with the flag raised only while that call is
        /// in progress.
        /// </summary>
        private void btnRegenerateLastInv_Click(object sender, RoutedEventArgs e)
        {
            flagRegenerateLastMonthData = true;
            btnQuery_Click(null, null);
            flagRegenerateLastMonthData = false;
        }
    }

}
