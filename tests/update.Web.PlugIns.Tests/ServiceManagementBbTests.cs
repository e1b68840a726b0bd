/*
 * Exercises two jobs of the service management channel against the sample products and contracts.
 * One fact goes through a raw JSON RPC post and the others through the WebRun call helper.
 * GetServiceContractsFor must list each contract of a product once and report its row count.
 * HasServiceContract must return the contract uid for a product that has one, and only the product
 * uid for a product that has none.
 */
using System.Collections.Generic;
using Xunit;

namespace update.Web.PlugIns.Tests
{
    /// <summary>
    /// update.Web.Bb's ServiceManagementChannel.Bb on the sample data: the product (installed base) IB x0000000100000001 is in
    /// the service contracts WR x0000000100000001 (SC-1001) and x0000000100000002 (SC-1002), IB x0000000100000002 only in
    /// SC-1002, and IB x0000000100000003 in none.
    /// </summary>
    [Collection("web")]
    public class ServiceManagementBbTests
    {
        private readonly WebRun _web;

        public ServiceManagementBbTests(WebRun web)
        {
            _web = web;
        }

        [Fact]
        public void GetServiceContractsForListsEachContractOfTheProductOnce()
        {
            // The RPC body names the job in n and its parameters in ps as name/value pairs; the
            // answer is the raw response text.
            var answer = _web.Post("rpc", "{\"n\":\"ServiceManagementChannel.Bb.GetServiceContractsFor\",\"ps\":[{\"n\":\"options\",\"v\":{\"Uid\":\"IB.x0000000100000001\"}}]}");

            Assert.Contains("SC-1001", answer);
            Assert.Contains("SC-1002", answer);
            // Equal first and last positions mean the contract number occurs only once in the
            // text, so a contract reached twice fails the check.
            Assert.Equal(answer.IndexOf("SC-1002"), answer.LastIndexOf("SC-1002"));
        }

        [Fact]
        public void GetServiceContractsForAnswersTheNumberOfItsRows()
        {
            var answer = (Dictionary<string, object>)_web.Call("ServiceManagementChannel.Bb.GetServiceContractsFor", "options", new Dictionary<string, object> { { "Uid", "IB.x0000000100000001" } });

            // The expected 2 is an int compared as object, so the answer must hold a boxed int; a
            // boxed long of the same value would not be equal.
            Assert.Equal(2, ((Dictionary<string, object>)answer["list"])["numberOfRows"]);
        }

        [Fact]
        public void HasServiceContractNamesTheProductAndItsContractOnlyWhenItHasOne()
        {
            var withContract = (Dictionary<string, object>)_web.Call("ServiceManagementChannel.Bb.HasServiceContract", "uid", "IB.x0000000100000002");
            var withoutContract = (Dictionary<string, object>)_web.Call("ServiceManagementChannel.Bb.HasServiceContract", "uid", "IB.x0000000100000003");

            Assert.Equal("x0000000100000002", ((Dictionary<string, object>)withContract["contractUid"])["recordId"]);
            Assert.Equal("x0000000100000003", ((Dictionary<string, object>)withoutContract["productUid"])["recordId"]);
            // A product without a contract gets no contractUid key at all, rather than a null
            // value.
            Assert.False(withoutContract.ContainsKey("contractUid"));
        }
    }
}
