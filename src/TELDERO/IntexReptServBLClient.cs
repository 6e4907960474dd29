/*
 * Declares the report server's one service operation: SQL text and named parameter values go in,
 * and a DataSet comes back. The client sends that call over whatever binding and address it is
 * built with.
 */
using System.Collections.Generic;
using System.Data;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace WPFExcelReport
{
    [ServiceContract]
    public interface IIntexReptServBL
    {
        [OperationContract]
        DataSet GetData(string sql, Dictionary<string, object> parameters);
    }

    public class IntexReptServBLClient : ClientBase<IIntexReptServBL>, IIntexReptServBL
    {
        public IntexReptServBLClient(Binding binding, EndpointAddress remoteAddress)
            : base(binding, remoteAddress)
        {
        }

        public DataSet GetData(string sql, Dictionary<string, object> parameters)
        {
            // The channel comes from ClientBase. A failure to reach the address, such as
            // EndpointNotFoundException, is thrown from this call.
            return base.Channel.GetData(sql, parameters);
        }
    }
}
