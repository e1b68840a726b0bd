/*
 * Lays out a caller's graph with GraphSharp's Sugiyama layered algorithms and returns positions
 * keyed by vertex id. Layout copies the vertices and edges into a QuikGraph bidirectional graph of
 * private wrapper types. It then runs either the efficient or the classic algorithm and converts
 * the results through BuildLayout. The algorithms lay out top-down, so a horizontal layout swaps
 * each vertex's width and height before the run and swaps X and Y in the result afterwards.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using GraphSharp;
using GraphSharp.Algorithms.Layout.Simple.Hierarchical;
using QuikGraph;
using update.Lib.Contracts;
using update.Lib.Contracts.Graphs;
using update.Lib.Contracts.Services;

namespace update.Lib.Services {///<summary>Provides support for layouting graphs using the SugiyamaAlgorithm.</summary>
	[Export(typeof(IGraphService), Scope = "update/Application")]
	public class GraphService : IGraphService {
		/// <summary>
		/// Wraps a vertex id so the graph library has a reference-typed vertex to key its
		/// dictionaries on.
		/// </summary>
		[DebuggerDisplay("{Id}")]
		private class GraphVertex {
			public GraphVertex(string id) {
				Id = id;
			}

			public string Id { get; private set; }

			public override string ToString() {
				return Id;
			}
		}

		[DebuggerDisplay("{Source.Id} -> {Target.Id}")]
		private class GraphEdge : Edge<GraphVertex> {
			public GraphEdge(string id, GraphVertex source, GraphVertex target)
				: base(source, target) {
				Id = id;
			}

			public string Id { get; private set; }
		}

		///<summary>Layouts the specified graph.</summary>
			///<param name="graph">Graph to layout.</param>
			///<param name="options">Options to use. If null the default options will be used.</param>
			///<returns>The layout.</returns>
		public GraphLayout Layout(Graph graph, GraphLayoutOptions options) {
			if (graph == null)
				throw new ArgumentNullException("graph");
			if (options == null)
				options = new GraphLayoutOptions();
			// The orientation match is ordinal and case-sensitive, so only exactly "Horizontal"
			// turns the layout.
			var isHorizontal = string.Compare(options.Orientation, "Horizontal", StringComparison.Ordinal) == 0;
			if (isHorizontal && graph.Vertices != null) {
				// Turns vertex sizes
				foreach (var vertex in graph.Vertices) {
					var width = vertex.Width;
					vertex.Width = vertex.Height;
					vertex.Height = width;
				}
			}
			var delegateGraph = new BidirectionalGraph<GraphVertex, GraphEdge>();
			var vertexSizes = new Dictionary<GraphVertex, Size> {};
			var vertexPositions = new Dictionary<GraphVertex, Point> {};
			var vertices = new Dictionary<string, GraphVertex> { };
			if (graph.Vertices != null) {
				foreach (var vertex in graph.Vertices) {
					var graphVertex = new GraphVertex(vertex.Id);
					// Dictionary.Add throws ArgumentException if two vertices share an id.
					vertices.Add(vertex.Id, graphVertex);
					delegateGraph.AddVertex(graphVertex);
					// All start positions are zero. Only the classic algorithm receives this
					// dictionary.
					vertexPositions[graphVertex] = new Point(0, 0);
					vertexSizes[graphVertex] = new Size(vertex.Width, vertex.Height);
				}
			}
			if (graph.Edges != null) {
				foreach (var edge in graph.Edges) {
					GraphVertex v1, v2;
					// An edge whose source or target id matches no vertex is dropped without
					// notice.
					if (vertices.TryGetValue(edge.Source, out v1) && vertices.TryGetValue(edge.Target, out v2))
						delegateGraph.AddEdge(new GraphEdge(edge.Id, v1, v2));
				}
			}
			/* 
			 * Special cases, where the layout algorithm will crash
			 */
			if ((graph.Vertices == null || graph.Vertices.Length <= 1) && (graph.Edges == null || graph.Edges.Length == 0)) {
				// A graph with zero or one vertex and no edges never reaches the algorithms. One
				// vertex is placed at the origin, and an empty graph gets an empty layout.
				var layout = new GraphLayout { VertexPositions = new Dictionary<string, Point2D> { }, EdgeRoutes = new List<EdgeRoute> { } };
				if (graph.Vertices == null || graph.Vertices.Length == 0)
					return layout;
				layout.VertexPositions.Add(graph.Vertices[0].Id, new Point2D(0, 0));
				return layout;
			}
			SugiyamaEdgeRoutings edgeRouting;
			// When options.EdgeRouting does not parse as a SugiyamaEdgeRoutings value, Orthogonal
			// routing is used.
			if (!Enum<SugiyamaEdgeRoutings>.TryParse(options.EdgeRouting, out edgeRouting))
				edgeRouting = SugiyamaEdgeRoutings.Orthogonal;
			// Only the exact string "EfficientSugiyama" selects the efficient algorithm. Any other
			// value, including null, uses the classic one.
			if (options.Algorithm == "EfficientSugiyama") {
				var algoOptions = new EfficientSugiyamaLayoutParameters {
					VertexDistance = options.VertexSpacing,
					LayerDistance = options.LayerSpacing,
					EdgeRouting = edgeRouting,
					MinimizeEdgeLength = false,
					PositionMode = options.PositionMode,
					OptimizeWidth = false,
				};
				var layouter = new EfficientSugiyamaLayoutAlgorithm<GraphVertex, GraphEdge, BidirectionalGraph<GraphVertex, GraphEdge>>(delegateGraph, algoOptions, null, vertexSizes);
				layouter.Compute();
				return BuildLayout(layouter, isHorizontal);
			}
			// The classic algorithm names its spacing as gaps. LayerSpacing separates layers
			// vertically, and VertexSpacing separates vertices within a layer.
			var layoutParameter = new SugiyamaLayoutParameters {
				VerticalGap = (float)options.LayerSpacing,
				HorizontalGap = (float)options.VertexSpacing,
				Simplify = true,
			};
			var layoutAlgorithm = new SugiyamaLayoutAlgorithm<GraphVertex, GraphEdge, BidirectionalGraph<GraphVertex, GraphEdge>>(delegateGraph, vertexSizes, vertexPositions, layoutParameter, EdgePredicate);
			layoutAlgorithm.Compute();
			return BuildLayout(isHorizontal, layoutAlgorithm);
		}

		/// <summary>
		/// Copies the algorithm's positions and per-edge route points into id-keyed results. The
		/// edge id, source and target are carried over from the wrapper edge.
		/// </summary>
		private static GraphLayout BuildLayout(EfficientSugiyamaLayoutAlgorithm<GraphVertex, GraphEdge, BidirectionalGraph<GraphVertex, GraphEdge>> algorithm, bool isHorizontal) {
			var layout = new GraphLayout { VertexPositions = new Dictionary<string, Point2D> { }, EdgeRoutes = new List<EdgeRoute> { } };
			foreach (var pair in algorithm.VertexPositions) {
				layout.VertexPositions[pair.Key.Id] = ToPoint2D(pair.Value);
			}
			foreach (var edgeMap in algorithm.EdgeRoutes) {
				var e = edgeMap.Key;
				layout.EdgeRoutes.Add(new EdgeRoute {
					Id = e.Id,
					Source = e.Source.Id,
					Target = e.Target.Id,
					Route = edgeMap.Value.Select(ToPoint2D).ToArray()
				});
			}
			if (isHorizontal) {
				// X and Y are swapped to turn the top-down layout sideways. For example, a vertex
				// at (10, 40) becomes (40, 10), and every route point is turned the same way.
				layout.VertexPositions = layout.VertexPositions.ToDictionary(pair => pair.Key, pair => new Point2D(pair.Value.Y, pair.Value.X));
				foreach (var edgeRoute in layout.EdgeRoutes) {
					edgeRoute.Route = edgeRoute.Route.Select(p => new Point2D(p.Y, p.X)).ToArray();
				}
			}
			return layout;
		}

		/// <summary>
		/// Builds the result the same way as the overload above, for the classic algorithm. The
		/// parameters come in the opposite order so that the two signatures differ.
		/// </summary>
		private static GraphLayout BuildLayout(bool isHorizontal, SugiyamaLayoutAlgorithm<GraphVertex, GraphEdge, BidirectionalGraph<GraphVertex, GraphEdge>> algorithm) {
			var layout = new GraphLayout { VertexPositions = new Dictionary<string, Point2D> { }, EdgeRoutes = new List<EdgeRoute> { } };
			foreach (var pair in algorithm.VertexPositions) {
				layout.VertexPositions[pair.Key.Id] = ToPoint2D(pair.Value);
			}
			foreach (var edgeMap in algorithm.EdgeRoutes) {
				var e = edgeMap.Key;
				layout.EdgeRoutes.Add(new EdgeRoute {
					Id = e.Id,
					Source = e.Source.Id,
					Target = e.Target.Id,
					Route = edgeMap.Value.Select(ToPoint2D).ToArray()
				});
			}
			if (isHorizontal) {
				layout.VertexPositions = layout.VertexPositions.ToDictionary(pair => pair.Key, pair => new Point2D(pair.Value.Y, pair.Value.X));
				foreach (var edgeRoute in layout.EdgeRoutes) {
					edgeRoute.Route = edgeRoute.Route.Select(p => new Point2D(p.Y, p.X)).ToArray();
				}
			}
			return layout;
		}

		private static Point2D ToPoint2D(Point point) {
			return new Point2D(point.X, point.Y);
		}

		/// <summary>
		/// Every edge is classified as hierarchical, so the classic algorithm treats all edges as
		/// layer-to-layer links.
		/// </summary>
		private static EdgeTypes EdgePredicate(GraphEdge arg) {
			return EdgeTypes.Hierarchical;

		}
	}
}
