using System.Data;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace WPFExcelReport
{
    [ServiceContract]
    public interface IIntexReptServBL
    {
        [OperationContract]
        DataSet GetData(string sql);
    }

    public class IntexReptServBLClient : ClientBase<IIntexReptServBL>, IIntexReptServBL
    {
        public IntexReptServBLClient(Binding binding, EndpointAddress remoteAddress)
            : base(binding, remoteAddress)
        {
        }

        public DataSet GetData(string sql)
        {
            return base.Channel.GetData(sql);
        }
    }
}
