/*
 * Checks the JSON shapes of StatSeqNo and RecordUid through the general JsonSerializer and
 * JsonDeserializer. Those shapes exist only after the CRM application's converters have been
 * registered. The static constructor registers them once, by reflection, before any test here
 * runs, so every test sees the same registrations.
 */
using update.Crm.Contracts;
using update.Crm.Core.Contracts;
using update.Lib.Web.Json.Serialization;
using Xunit;

namespace update.Crm.Application.Tests
{
    /// <summary>
    /// The JSON forms of StatSeqNo and RecordUid that the CRM application registers when it starts.
    /// </summary>
    public class JsonTests
    {
        /// <summary>
        /// The types are found in the assembly that contains EmailMessageValidationReason.
        /// Serializers are registered before deserializers, and both Register methods are static
        /// and take no arguments.
        /// </summary>
        static JsonTests()
        {
            var assembly = typeof(update.Crm.Services.EmailMessageValidationReason).Assembly;
            assembly.GetType("update.Crm.Json.BuiltInJsonSerializers").GetMethod("Register").Invoke(null, null);
            assembly.GetType("update.Crm.Json.BuiltInJsonDeserializers").GetMethod("Register").Invoke(null, null);
        }

        [Fact]
        public void StatSeqNoRoundTripsInEveryShape()
        {
            var value = new StatSeqNo(5, 7);
            string json = new JsonSerializer().Serialize(value);

            // A valid value is written as an object with the two halves as numbers, for example 5
            // and 7.
            Assert.Equal("{\"statNo\":5,\"seqNo\":7}", json);
            Assert.Equal(value, new JsonDeserializer().Deserialize<StatSeqNo>(json));
            // Reading also accepts the packed Int64 as a bare JSON number, and the ToString text
            // as a JSON string.
            Assert.Equal(value, new JsonDeserializer().Deserialize<StatSeqNo>(value.ToInt64().ToString()));
            Assert.Equal(value, new JsonDeserializer().Deserialize<StatSeqNo>("\"" + value + "\""));
            // Invalid has no object form: it is written as null, and null reads back as Invalid.
            Assert.Equal("null", new JsonSerializer().Serialize(StatSeqNo.Invalid));
            Assert.Equal(StatSeqNo.Invalid, new JsonDeserializer().Deserialize<StatSeqNo>("null"));
        }

        [Fact]
        public void RecordUidRoundTripsAndInvalidBecomesNull()
        {
            var uid = RecordUid.From("KP", RecordId.FromStatNoSeqNo(2, 3));
            string json = new JsonSerializer().Serialize(uid);

            // The record id goes out as its text form, which is the "x" plus sixteen hex digits
            // format that RecordId.ToString produces.
            Assert.Equal("{\"infoAreaId\":\"KP\",\"recordId\":\"" + uid.RecordId + "\"}", json);
            Assert.Equal(uid, new JsonDeserializer().Deserialize<RecordUid>(json));
            Assert.Equal("null", new JsonSerializer().Serialize(RecordUid.Invalid));
            Assert.Equal(RecordUid.Invalid, new JsonDeserializer().Deserialize<RecordUid>("null"));
        }
    }
}
