/*
 * Checks JSON serialization and parsing, plus neighbouring text tools: XML to RTF, the CSS
 * compiler, and dictionary-to-XML output. Sample and Holder are the shapes the serializer writes
 * and the deserializer fills. The literal inputs show that property names travel in lower case,
 * such as "name" for Name.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using update.Lib.Web.Css;
using update.Lib.Web.Json;
using update.Lib.Web.Json.Serialization;
using update.Lib.Xml;
using Xunit;

namespace update.Lib.Tests
{
    public class JsonTests
    {
        public class Sample
        {
            public string Name { get; set; }

            public long Count { get; set; }

            public List<double> Values { get; set; }

            public Sample Child { get; set; }
        }

        [Fact]
        public void ObjectRoundTripsThroughWriterAndReader()
        {
            // The name needs escaping for its quotes and newline, and 5,000,000,000 is above
            // Int32's 2,147,483,647, so it survives only if read back as a 64-bit number.
            var sample = new Sample { Name = "a \"quoted\"\nline", Count = 5000000000, Values = new List<double> { 1.5, 2 }, Child = new Sample { Name = "child" } };

            var json = new JsonSerializer().Serialize(sample);
            var back = new JsonDeserializer().Deserialize<Sample>(json);

            Assert.Equal(sample.Name, back.Name);
            Assert.Equal(sample.Count, back.Count);
            Assert.Equal(sample.Values, back.Values);
            Assert.Equal("child", back.Child.Name);
            Assert.Null(back.Child.Child);
        }

        [Fact]
        public void ArrayFillsAParameterTypedAsAnInterfaceList()
        {
            // The deserializer has to pick a concrete list for the interface type.
            var list = new JsonDeserializer().Deserialize<IList<Sample>>("[{\"name\":\"a\"},{\"name\":\"b\"}]");

            Assert.Equal(new[] { "a", "b" }, list.Select(s => s.Name));
        }

        public class Holder
        {
            public object Value { get; set; }
        }

        [Fact]
        public void ObjectTypedPropertyReadsBackAsJsonObject()
        {
            var json = new JsonSerializer().Serialize(new Holder { Value = new Sample { Name = "a" } });
            var back = new JsonDeserializer().Deserialize<Holder>(json);

            // With only object as the declared type, the value comes back as a JsonObject keyed by
            // the written property names.
            Assert.Equal("a", ((JsonObject)back.Value)["name"]);
        }

        [Theory]
        [InlineData("{\"name\":\"x\",}")]
        [InlineData("{\"name\" \"x\"}")]
        [InlineData("{\"values\":[1,2}")]
        [InlineData("{\"name\":\"x\"} 1")]
        [InlineData("{\"count\":01}")]
        public void MalformedJsonThrows(string json)
        {
            // The cases are a trailing comma, a missing colon, an unclosed array, content after
            // the value, and a number with a leading zero.
            Assert.Throws<JsonException>(() => new JsonDeserializer().Deserialize<Sample>(json));
        }

        [Fact]
        public void ObjectFillsADictionaryWithIntegerKeys()
        {
            // JSON object keys are always strings, so "1" has to be converted to the int key 1.
            var dictionary = new JsonDeserializer().Deserialize<Dictionary<int, string>>("{\"1\":\"a\"}");

            Assert.Equal("a", dictionary[1]);
        }

        [Fact]
        public void IsoDateWithColonInTheZoneOffsetIsRecognized()
        {
            Assert.True(DateTools.IsIsoDate("2007-09-23T10:20:30+02:00"));
        }

        [Fact]
        public void XmlDeclarationIsWrittenOnceToRtf()
        {
            var doc = new XmlDocument();
            doc.LoadXml("<?xml version=\"1.0\"?><a/>");
            var writer = new StringWriter();
            new XmlToRtf().WriteRtfTo(writer, doc);

            var rtf = writer.ToString();
            // The first and last positions agree only when the declaration appears at most once.
            Assert.Equal(rtf.IndexOf("<?xml"), rtf.LastIndexOf("<?xml"));
        }

        [Fact]
        public void ColourDividedByAFractionSaturates()
        {
            // Dividing by 0.5 doubles each channel: 0x80 becomes 256 and is capped at 0xff, 0x40
            // becomes 0x80, and 0 stays 0, giving #ff8000.
            var styleSheet = new CssParser().ReadStyleSheet(new StringReader("a { color: (#804000 / 0.5); }"));
            var css = new StringWriter();
            using (var writer = new CssWriter(css)) new CssCompiler(styleSheet).Compile().WriteCss(writer);

            Assert.Contains("#ff8000", css.ToString());
        }

        [Theory]
        [InlineData("nav { ul, ol { margin: 0; } }", "nav ul", "nav ol")]
        [InlineData("nav { ul li, ol { margin: 0; } }", "nav ul li", "nav ol")]
        public void NestedRuleStartingWithATagKeepsEachSelectorOfItsList(string source, string first, string second)
        {
            // Each selector of the nested list is prefixed with the outer selector, including
            // selectors made of more than one part.
            var styleSheet = new CssParser().ReadStyleSheet(new StringReader(source));
            var css = new StringWriter();
            using (var writer = new CssWriter(css)) new CssCompiler(styleSheet).Compile().WriteCss(writer);

            Assert.Contains(first, css.ToString());
            Assert.Contains(second, css.ToString());
        }

        [Fact]
        public void NullEntryOfAListIsWrittenAsAnEmptyItem()
        {
            var xml = new StringWriter();
            using (var writer = XmlWriter.Create(xml, new XmlWriterSettings { OmitXmlDeclaration = true, ConformanceLevel = ConformanceLevel.Fragment }))
                XmlTools.WriteDictionaryXml(new Dictionary<string, object> { { "list", new List<object> { "a", null, "b" } } }, writer);

            // The null entry still gets its own empty Item, so the other entries keep their
            // positions.
            Assert.Equal("<list><Item>a</Item><Item /><Item>b</Item></list>", xml.ToString());
        }
    }
}
