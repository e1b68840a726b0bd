using System.Collections.Generic;

namespace update.Lib.Contracts.Graphs {
    /// <summary>
    /// A directed graph to lay out: vertices with sizes, edges by vertex id, and free data per vertex.
    /// </summary>
    public class Graph {
        public Vertex[] Vertices { get; set; }
        public Edge[] Edges { get; set; }
        public IDictionary<string, object> Data { get; set; }
    }

    /// <summary>
    /// A vertex of a <see cref="Graph"/>.
    /// </summary>
    public class Vertex {
        public string Id { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
    }

    /// <summary>
    /// An edge of a <see cref="Graph"/>, from one vertex id to another.
    /// </summary>
    public class Edge {
        public string Id { get; set; }
        public string Source { get; set; }
        public string Target { get; set; }
    }

    /// <summary>
    /// A point of a layout.
    /// </summary>
    public struct Point2D {
        public Point2D(double x, double y)
            : this() {
            X = x;
            Y = y;
        }
        public double X { get; set; }
        public double Y { get; set; }
    }

    /// <summary>
    /// The route of an edge.
    /// </summary>
    public class EdgeRoute {
        public string Id { get; set; }
        public string Source { get; set; }
        public string Target { get; set; }
        public Point2D[] Route { get; set; }
    }

    /// <summary>
    /// The computed layout: vertex positions by id and edge routes.
    /// </summary>
    public class GraphLayout {
        public IDictionary<string, Point2D> VertexPositions { get; set; }
        public IList<EdgeRoute> EdgeRoutes { get; set; }
    }

    /// <summary>
    /// Layout options.
    /// </summary>
    public class GraphLayoutOptions {
        /// <summary>Gets or sets the algorithm ("Sugiyama" or "EfficientSugiyama").</summary>
        public string Algorithm { get; set; }
        /// <summary>Gets or sets "Vertical" or "Horizontal".</summary>
        public string Orientation { get; set; }
        /// <summary>Gets or sets the edge routing name.</summary>
        public string EdgeRouting { get; set; }
        public int PositionMode { get; set; }
        public double VertexSpacing { get; set; }
        public double LayerSpacing { get; set; }
    }

    /// <summary>
    /// Lays out graphs.
    /// </summary>
    public interface IGraphService {
        GraphLayout Layout(Graph graph, GraphLayoutOptions options);
    }
}
