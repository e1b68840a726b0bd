using System.Collections.Generic;
using Xunit;

namespace update.Web.PlugIns.Tests
{
    /// <summary>
    /// update.Web.Bb's ServiceManagementChannel.Bb on a ticket: the ticket's product is its generic link; ticket KM
    /// x0000000100000001 names the product IB x0000000100000001 (in the service contract WR x0000000100000001, SC-1001),
    /// ticket KM x0000000100000002 the product IB x0000000100000003, which is in no contract.
    /// </summary>
    [Collection("web")]
    public class ServiceManagementTicketsTests
    {
        private readonly WebRun _web;

        public ServiceManagementTicketsTests(WebRun web)
        {
            _web = web;
        }

        private static string RecordId(Dictionary<string, object> answer, string name) =>
            (string)((Dictionary<string, object>)answer[name])["recordId"];

        [Fact]
        public void HasServiceContractOfATicketNamesItsProductAndTheProductsContract()
        {
            var withContract = (Dictionary<string, object>)_web.Call("ServiceManagementChannel.Bb.HasServiceContract", "uid", "KM.x0000000100000001");
            var withoutContract = (Dictionary<string, object>)_web.Call("ServiceManagementChannel.Bb.HasServiceContract", "uid", "KM.x0000000100000002");

            Assert.Equal(new[] { "x0000000100000001", "x0000000100000001" }, new[] { RecordId(withContract, "productUid"), RecordId(withContract, "contractUid") });
            Assert.Equal("x0000000100000003", RecordId(withoutContract, "productUid"));
            Assert.False(withoutContract.ContainsKey("contractUid"));
        }
    }
}
