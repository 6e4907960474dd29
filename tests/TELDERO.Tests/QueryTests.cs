/*
 * Runs the lot query of GSMATKGBData.BuildGBBEW against an IntexReptServ host that is started
 * in-process at a fixed address. The selection row that NewUI builds drives each query. "AAAAAA"
 * and "999999" act as "any" values: with all of them, all three articles come back. The tests
 * check which articles return for composition, unit and count selections, and that an unreachable
 * server gives an empty DataSet and a logged error.
 */
using System;
using System.Data;
using System.Data.OracleClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.ServiceModel;
using Xunit;

namespace WPFExcelReport.Tests
{
    /// <summary>
    /// xUnit creates one fixture for the class, so the host starts once before the tests and
    /// Dispose closes it after all of them.
    /// </summary>
    public class ReportServerFixture : IDisposable
    {
        public const string Address = "http://localhost:8734/IntexReptServ";
        private ServiceHost m_Host = IntexReptServ.Start(Address);

        public void Dispose()
        {
            this.m_Host.Close();
        }
    }

    public class QueryTests : IClassFixture<ReportServerFixture>
    {
        private static GSMATKGBData NewData(string address)
        {
            GSMATKGBData data = new GSMATKGBData();
            data.OracleDB = new OracleConnection("Data Source=INTEX");
            // The unreachable-server test shows that the query goes through this proxy.
            data.proxy = new IntexReptServBLClient(new BasicHttpBinding(), new EndpointAddress(address));
            return data;
        }

        /// <summary>
        /// One row of a TableUI table. CO3 and V3 always hold the "any" values, and the row stays
        /// detached from its table.
        /// </summary>
        private static DataRow NewUI(string unit = "AAAAAA", string count = "999999", string co1 = "AAAAAA", string v1 = "999999",
            string co2 = "AAAAAA", string v2 = "999999")
        {
            DataTable tableUI = new DataTable("TableUI");
            foreach (string name in new[] { "UNIT", "COUNT", "CO1", "V1", "CO2", "V2", "CO3", "V3" })
            {
                tableUI.Columns.Add(name, typeof(string));
            }
            DataRow dwUI = tableUI.NewRow();
            dwUI.ItemArray = new object[] { unit, count, co1, v1, co2, v2, "AAAAAA", "999999" };
            return dwUI;
        }

        private static string[] Articles(DataSet setResult)
        {
            // Trimming and sorting make the comparison independent of padding and row order.
            return setResult.Tables["GSMATKGB"].Rows.Cast<DataRow>().Select(row => row["ARTICLE"].ToString().Trim()).OrderBy(a => a).ToArray();
        }

        [Fact]
        public void QueryReturnsTheLotsInStockThatMatch()
        {
            DataSet setResult = NewData(ReportServerFixture.Address).BuildGBBEW(NewUI("NM", "32", "COTTON", "50"));

            // The selection NM 32 with at least 50 cotton matches exactly one lot.
            DataRow lot = Assert.Single(setResult.Tables["GSMATKGB"].Rows.Cast<DataRow>());
            Assert.Equal("CT32", lot["ARTICLE"].ToString().Trim());
            Assert.Equal("P00001", lot["LOT"].ToString().Trim());
            Assert.Equal(240m, Convert.ToDecimal(lot["NETWEI"]));
            Assert.Equal(60m, Convert.ToDecimal(lot["PORT1"]));
            Assert.Equal("SPANDEX", lot["COMPOSITION3"].ToString());
        }

        [Fact]
        public void AnySentinelsReturnEveryLot()
        {
            Assert.Equal(new[] { "CP20", "CT32", "WL40" }, Articles(NewData(ReportServerFixture.Address).BuildGBBEW(NewUI())));
        }

        /// <summary>
        /// Lowering the cotton minimum from 50 to 40 adds CP20. An empty result here means the
        /// query ran and found no rows: a failed call would leave no GSMATKGB table, and Articles
        /// would throw.
        /// </summary>
        [Theory]
        [InlineData("COTTON", "50", "AAAAAA", "999999", new[] { "CT32" })]
        [InlineData("COTTON", "40", "AAAAAA", "999999", new[] { "CP20", "CT32" })]
        [InlineData("AAAAAA", "999999", "SPANDEX", "5", new[] { "CT32", "WL40" })]
        [InlineData("LAMB'S WOOL", "10", "AAAAAA", "999999", new string[0])]
        public void CompositionNeedsItsMinimumShare(string co1, string v1, string co2, string v2, string[] expected)
        {
            Assert.Equal(expected, Articles(NewData(ReportServerFixture.Address).BuildGBBEW(NewUI(co1: co1, v1: v1, co2: co2, v2: v2))));
        }

        /// <summary>
        /// NM with any count gives CP20 and CT32, and any unit with count 40 gives WL40.
        /// </summary>
        [Theory]
        [InlineData("NM", "999999", new[] { "CP20", "CT32" })]
        [InlineData("AAAAAA", "40", new[] { "WL40" })]
        public void UnitAndCountFilterTheLots(string unit, string count, string[] expected)
        {
            Assert.Equal(expected, Articles(NewData(ReportServerFixture.Address).BuildGBBEW(NewUI(unit, count))));
        }

        [Fact]
        public void UnreachableServerGivesAnEmptyResultAndALoggedError()
        {
            StringWriter log = new StringWriter();
            TextWriterTraceListener listener = new TextWriterTraceListener(log);
            Trace.Listeners.Add(listener);
            try
            {
                // Nothing listens on port 1, so the call fails.
                DataSet setResult = NewData("http://localhost:1/IntexReptServ").BuildGBBEW(NewUI());

                Assert.Empty(setResult.Tables);
                // Flushing makes sure the listener has written its text to log before log is read.
                Trace.Flush();
                Assert.Contains("EndpointNotFoundException", log.ToString());
            }
            finally
            {
                // Removing the listener keeps it from collecting trace output in later tests.
                Trace.Listeners.Remove(listener);
            }
        }
    }
}
