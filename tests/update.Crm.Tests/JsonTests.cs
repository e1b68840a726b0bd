/*
 * Checks the JSON form of FieldUid. It is written with the keys infoAreaId and fieldId, an invalid
 * uid becomes an empty object, and reading ignores unknown keys and key order.
 */
using update.Crm.Contracts;
using update.Crm.Data;
using update.Lib.Web.Json.Serialization;
using Xunit;

namespace update.Crm.Tests
{
    /// <summary>
    /// The JSON form of FieldUid that the CRM base application registers when it starts.
    /// </summary>
    public class JsonTests
    {
        /// <summary>
        /// Finds both built-in converter types in the assembly of QueryStatementParser and calls
        /// their Register methods by reflection, once, before the first test, without starting an
        /// application.
        /// </summary>
        static JsonTests()
        {
            var assembly = typeof(QueryStatementParser).Assembly;
            assembly.GetType("update.Crm.Json.BuiltInJsonSerializers").GetMethod("Register").Invoke(null, null);
            assembly.GetType("update.Crm.Json.BuiltInJsonDeserializers").GetMethod("Register").Invoke(null, null);
        }

        [Fact]
        public void FieldUidRoundTripsAndLeavesOutInvalidParts()
        {
            var json = new JsonSerializer().Serialize(new FieldUid("KP", 12));

            Assert.Equal("{\"infoAreaId\":\"KP\",\"fieldId\":12}", json);
            Assert.Equal(new FieldUid("KP", 12), new JsonDeserializer().Deserialize<FieldUid>(json));
            // Invalid parts are left out entirely, so FieldUid.Invalid serializes to an empty
            // object.
            Assert.Equal("{}", new JsonSerializer().Serialize(FieldUid.Invalid));
            Assert.Equal(new FieldUid("FI", 3), new JsonDeserializer().Deserialize<FieldUid>("{\"other\":[1,2],\"fieldId\":3,\"infoAreaId\":\"FI\"}"));
        }
    }
}
