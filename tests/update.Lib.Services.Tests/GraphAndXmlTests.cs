/*
 * Exercises the host's graph layout service and XML processor service through Application.Current,
 * so both tests rely on the shared "host" collection fixture having started the environment. The
 * layout test builds one four-vertex graph and checks the same geometric rules for each named
 * algorithm. The XML test sends a request whose children each name an exported service. The two
 * exported classes at the end are what those names resolve to.
 */
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using update.Lib.ComponentModel;
using update.Lib.Contracts;
using update.Lib.Contracts.Graphs;
using update.Lib.Contracts.Xml;
using update.Lib.Extensions;
using Xunit;

namespace update.Lib.Services.Tests
{
    [Collection("host")]
    public class GraphAndXmlTests
    {
        /// <summary>
        /// The host parameter is not used; asking for it makes xUnit create the collection fixture
        /// before the test runs.
        /// </summary>
        public GraphAndXmlTests(TestHost host)
        {
        }

        [Fact]
        public void GraphLayoutGivesEachVertexItsOwnBoxAndEdgesGoDown()
        {
            // Edge ids are "source-target", so Substring(0, 1) and Substring(2) split "a-d" into
            // "a" and "d"; this works only with one-letter vertex ids.
            var graph = new Graph
            {
                Vertices = new[] { "a", "b", "c", "d" }.Select(id => new Vertex { Id = id, Width = 40, Height = 20 }).ToArray(),
                Edges = new[] { "a-b", "a-c", "b-d", "c-d", "a-d" }.Select(id => new Edge { Id = id, Source = id.Substring(0, 1), Target = id.Substring(2) }).ToArray()
            };

            foreach (var algorithm in new[] { "Sugiyama", "EfficientSugiyama" })
            {
                var layout = Application.Current.Get<IGraphService>().Layout(graph, new GraphLayoutOptions { Algorithm = algorithm, VertexSpacing = 10, LayerSpacing = 30 });

                var boxes = layout.VertexPositions.Values.ToList();
                Assert.Equal(4, boxes.Count);
                // Every box must overlap exactly one box, itself, using the 40×20 size given to
                // each vertex; boxes at X 0 and X 30 on the same Y would overlap each other and
                // fail.
                Assert.All(boxes, p => Assert.Single(boxes, q => p.X < q.X + 40 && q.X < p.X + 40 && p.Y < q.Y + 20 && q.Y < p.Y + 20));
                Assert.Equal(5, layout.EdgeRoutes.Count);
                Assert.All(layout.EdgeRoutes, e =>
                {
                    // Every edge must run to a larger Y, so with a→b→d and a→d the layout has to
                    // place d below b, not beside a.
                    Assert.True(layout.VertexPositions[e.Source].Y < layout.VertexPositions[e.Target].Y, e.Id);
                    // Each consecutive pair of route points must not go up; an empty or
                    // single-point route passes vacuously.
                    Assert.True(e.Route.Zip(e.Route.Skip(1), (p, q) => p.Y <= q.Y).All(down => down), e.Id);
                });
            }
        }

        [Fact]
        public void XmlProcessorServiceRunsTheRequestedOperations()
        {
            var result = new StringBuilder();
            using (var reader = XmlReader.Create(new StringReader(
                "<x:request xmlns:x='http://schema.update.com/u8/xmlservices'>" +
                "<text x:serviceUri='Test/Upper'>abc</text><text x:serviceUri='Test/Text' x:serviceMethod='Reverse'>abc</text></x:request>")))
            using (var writer = XmlWriter.Create(result, new XmlWriterSettings { ConformanceLevel = ConformanceLevel.Fragment }))
            {
                Application.Current.Get<IXmlProcessorService>().Process(reader, writer);
            }

            // Output follows the order of the request's children, one element per processor; the
            // fragment writer allows the two top-level elements.
            Assert.Equal("<upper>ABC</upper><reversed>cba</reversed>", result.ToString());
        }
    }

    /// <summary>
    /// Registered under the name that the request's serviceUri attribute uses, and built new for
    /// each lookup.
    /// </summary>
    [Export(Name = "Test/Upper", Scope = "$transient")]
    public class UpperProcessor : IXmlProcessor
    {
        public void Process(XmlReader reader, XmlWriter writer)
        {
            // ReadElementContentAsString consumes the whole element, leaving the reader past it
            // for the next child.
            writer.WriteElementString("upper", reader.ReadElementContentAsString().ToUpperInvariant());
        }

        public void Process(Stream stream, XmlWriter writer)
        {
        }
    }

    /// <summary>
    /// This type does not implement IXmlProcessor; the request's serviceMethod attribute selects
    /// Reverse, whose parameters match Process(XmlReader, XmlWriter).
    /// </summary>
    [Export(Name = "Test/Text", Scope = "$transient")]
    public class TextOperations
    {
        public void Reverse(XmlReader reader, XmlWriter writer)
        {
            writer.WriteElementString("reversed", new string(reader.ReadElementContentAsString().Reverse().ToArray()));
        }
    }
}
