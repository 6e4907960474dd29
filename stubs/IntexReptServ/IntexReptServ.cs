// Stand-in for the INTEX report server, which is not here, nor its Oracle database: hosts IIntexReptServBL over
// BasicHttpBinding and runs each SQL text on MariaDB (intex.sql) through MySqlConnector, the session in sql_mode=ORACLE.
// Its :name parameters are bound as MySqlConnector's @name.
// MariaDB has no Oracle (+) outer join: the (+) markers are dropped, so those joins run as inner joins.
using System;
using System.Collections.Generic;
using System.Data;
using System.ServiceModel;
using System.Text.RegularExpressions;
using MySqlConnector;

namespace WPFExcelReport
{
    public class IntexReptServ : IIntexReptServBL
    {
        private const string ConnectionString = "Server=localhost;Database=intex;User ID=intex;Password=intex";

        public DataSet GetData(string sql, Dictionary<string, object> parameters)
        {
            DataSet setReturn = new DataSet();
            using (MySqlConnection connection = new MySqlConnection(ConnectionString))
            {
                connection.Open();
                new MySqlCommand("SET SESSION sql_mode = 'ORACLE'", connection).ExecuteNonQuery();
                MySqlCommand command = new MySqlCommand(Regex.Replace(sql.Replace("(+)", ""), ":(\\w+)", "@$1"), connection);
                foreach (KeyValuePair<string, object> parameter in parameters)
                {
                    command.Parameters.AddWithValue("@" + parameter.Key, parameter.Value);
                }
                new MySqlDataAdapter(command).Fill(setReturn);
            }
            return setReturn;
        }

        public static ServiceHost Start(string address)
        {
            ServiceHost host = new ServiceHost(typeof(IntexReptServ));
            host.AddServiceEndpoint(typeof(IIntexReptServBL), new BasicHttpBinding(), address);
            host.Open();
            return host;
        }

        public static void Main(string[] args)
        {
            string address = args.Length > 0 ? args[0] : "http://localhost:8733/IntexReptServ";
            ServiceHost host = Start(address);
            Console.WriteLine("IntexReptServ stand-in at " + address + ", Enter stops it");
            Console.ReadLine();
            host.Close();
        }
    }
}
