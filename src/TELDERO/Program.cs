/*
 * Reads the Oracle connection string, the report server's address and the workbook path from the
 * application configuration. It puts these into the parameter dictionary for the GSMATKGB screen
 * and shows that screen in a window.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.OracleClient;
using System.ServiceModel;
using System.Windows;

namespace WPFExcelReport
{
    public class Program
    {
        /// <summary>
        /// WPF and Excel's COM interop both need a single-threaded apartment.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            Dictionary<string, object> dicParamater = new Dictionary<string, object>();
            dicParamater["OracleDB"] = new OracleConnection(ConfigurationManager.ConnectionStrings["OracleDB"].ConnectionString);
            // Raising MaxReceivedMessageSize above BasicHttpBinding's default of 65536 bytes keeps
            // large query results from being rejected.
            dicParamater["proxy"] = new IntexReptServBLClient(new BasicHttpBinding { MaxReceivedMessageSize = int.MaxValue }, new EndpointAddress(ConfigurationManager.AppSettings["IntexReptServ"]));
            dicParamater["Company"] = "BL";
            dicParamater["ExcelFile"] = ConfigurationManager.AppSettings["ExcelFile"];

            GSMATKGB document = new GSMATKGB();
            document.SetUp(dicParamater);
            Window window = new Window();
            // Title is read after SetUp, which takes the parameters first.
            window.Title = document.Title;
            window.Content = document;
            new Application().Run(window);
        }
    }
}
