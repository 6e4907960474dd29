/*
 * Holds what a report's data class needs to reach its data: an Oracle connection, a web-service
 * proxy and an Excel agent, all public fields set by the caller. Connect2Proxy does not use
 * OracleDB. It copies the command's parameters into a name-to-value dictionary and sends the SQL
 * text with them through proxy, which returns the result as a DataSet. proxy must be assigned
 * before that call, because neither constructor sets it.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;
using System.Windows.Controls;
using ExcelX.ExcelLib;

namespace WPFExcelReport
{
    public class BaseFunction
    {
        public OracleConnection OracleDB;
        public IntexReptServBLClient proxy;
        public ExcelAgent exAgent;

        public BaseFunction()
        {
        }

        public BaseFunction(Dictionary<string, object> DicGlobalPara)
        {
            this.exAgent = new ExcelAgent();
        }

        public DataSet Connect2Proxy(OracleCommand orlReadCommand)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            foreach (OracleParameter parameter in orlReadCommand.Parameters)
            {
                // Assigning by name means that a repeated parameter name keeps only the last
                // value.
                parameters[parameter.ParameterName] = parameter.Value;
            }
            return this.proxy.GetData(orlReadCommand.CommandText, parameters);
        }

        public DataSet ImportDataTable(DataSet setData, DataTable tableData)
        {
            // Merge adds the table's schema and rows into setData, and the method returns that
            // same instance rather than a new set.
            setData.Merge(tableData);
            return setData;
        }

        public string GetDate(object sender)
        {
            // The sender must be a DatePicker with a date picked: a null SelectedDate makes Value
            // throw. The result is the year, month and day as eight digits.
            return ((DatePicker)sender).SelectedDate.Value.ToString("yyyyMMdd");
        }
    }
}
