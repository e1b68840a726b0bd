using System.Collections.Generic;
using Xunit;

namespace update.Web.Tests
{
    /// <summary>
    /// The CRM base applies the data model's field ids to its field id classes at start: a company read with its
    /// first field (CoGrp, 0) keeps that field's value, which the application layer's private person flag (a field id
    /// class member) would take over were its id left unset.
    /// </summary>
    public class FieldIdsTests
    {
        [Fact]
        public void ACompanysFirstFieldIsReadAsStored()
        {
            using (var host = new WebHost())
            {
                host.Login();
                var read = host.Post("crud/read", "{\"uid\":{\"infoAreaId\":\"FI\",\"recordId\":\"x0000000100000001\"},\"fields\":[\"CoGrp\",\"Company\"]}");
                var values = (Dictionary<string, object>)((Dictionary<string, object>)read["businessObject"])["values"];
                Assert.Equal("1", values["0"]);
                Assert.Equal("Acme Trading", values["2"]);
            }
        }
    }
}
