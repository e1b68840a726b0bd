/*
 * Calls the CHBonus1 job through the WebRun fixture and checks what it leaves in the stored
 * records. Given an agreement link, the job must return a key and create one D1 record holding a
 * flattened PDF whose streams carry the filled-in values. It must also create a D3 record that
 * ties that document to the agreement. Without a link, the job must answer null and add no D1
 * record.
 */
using System.Linq;
using System.Text;
using iTextSharp.text.pdf;
using Xunit;

namespace update.Web.PlugIns.Tests
{
    /// <summary>
    /// LORRALOR.Template.Channels' GarraTec channel on the sample data: the bonus agreement X3 x0000000100000001 of Acme Trading, and the
    /// form template D1 x00000003000004ed that CHBonus1 fills.
    /// </summary>
    [Collection("web")]
    public class GarraTecTests
    {
        /// <summary>
        /// Handed in by xUnit for the "web" collection; both facts call the web application and
        /// read its records through it.
        /// </summary>
        private readonly WebRun _web;

        public GarraTecTests(WebRun web)
        {
            _web = web;
        }

        [Fact]
        public void Bonus1FillsTheTemplateFromTheAgreementAndStoresTheFlattenedPdfAsADocumentLinkedToIt()
        {
            // The options object carries only an X3Link with the info area and record id of the
            // agreement; the answer is cast to string as the new document's key.
            var key = (string)_web.Call("GarraTec.CHBonus1", "options", new { X3Link = new { InfoAreaId = "X3", RecordId = "x0000000100000001" } });

            Assert.StartsWith("A", key);
            // The document is found by the file name in its field 6, and the key must be "A"
            // followed by that record's id attribute.
            var document = _web.Records("D1").Values.Single(r => WebRun.Value(r, 6) == "Bonus2026_1_Acme Trading.pdf");
            Assert.Equal(key, "A" + (string)document.Attribute("id"));
            var reader = new PdfReader(WebRun.Blob(document));
            // No AcroForm fields may remain, which is how flattening is checked: a filled but
            // unflattened form would still list its fields.
            Assert.Empty(reader.AcroFields.Fields.Keys.Cast<object>());
            // Decodes every stream object of the PDF, object numbers 1 to XrefSize-1, with code
            // page 1252 and joins them, so the values can be searched as PDF string literals in
            // parentheses.
            var text = string.Concat(Enumerable.Range(1, reader.XrefSize - 1).Select(reader.GetPdfObject).OfType<PrStream>()
                .Select(stream => Encoding.GetEncoding(1252).GetString(PdfReader.GetStreamBytes(stream))));
            Assert.Contains("(Acme Trading)", text);
            Assert.Contains("(Vienna, 2 January 2026)", text);
            Assert.Contains("(Quarterly)", text);
            // The D3 record is matched by joining its fields 0 and 1 with a hyphen, which must
            // equal the document's id attribute.
            var link = _web.Records("D3").Values.Single(r => WebRun.Value(r, 0) + "-" + WebRun.Value(r, 1) == (string)document.Attribute("id"));
            Assert.Equal(new[] { "X3", "1", "1" }, new[] { WebRun.Value(link, 4006), WebRun.Value(link, 4007), WebRun.Value(link, 4008) });
        }

        [Fact]
        public void Bonus1WithoutAnAgreementReturnsNoDocumentKeyAndStoresNothing()
        {
            // Counted first, because the shared records may already hold documents written by
            // other facts.
            var documents = _web.Records("D1").Count;

            // An empty options object has no X3Link, and the job must answer null.
            Assert.Null(_web.Call("GarraTec.CHBonus1", "options", new { }));
            Assert.Equal(documents, _web.Records("D1").Count);
        }
    }
}
