using System.IO;
using update.Configuration.Contracts;
using update.Lib.Web.Json;
using update.Lib.Web.Json.Serialization;
using Xunit;

namespace update.Configuration.Web.Tests
{
    public class PlugInTests
    {
        /// <summary>
        /// Once the host has loaded the plug-in, text uids travel as {textGroupId, textId} and read
        /// back to the same uid; the parts left at their invalid value are left out.
        /// </summary>
        [Fact]
        public void LoadedPlugInWritesAndReadsTextUidsAsJson()
        {
            using (Data.Start())
            {
                Assert.Equal("{\"textGroupId\":5,\"textId\":1}", Write(new TextUid(5, 1)));
                Assert.Equal(new TextUid(5, 1), new JsonDeserializer().Deserialize<TextUid>(Write(new TextUid(5, 1))));
                Assert.Equal(new TextUid(7, TextUid.Invalid.TextId), new JsonDeserializer().Deserialize<TextUid>(Write(new TextUid(7, TextUid.Invalid.TextId))));
            }
        }

        private static string Write(TextUid value)
        {
            var text = new StringWriter();
            new JsonSerializer().Serialize(new JsonWriter(text), value, typeof(TextUid));
            return text.ToString();
        }
    }
}
