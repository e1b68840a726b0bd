// Stand-in for GraphSharp's hierarchical (Sugiyama) layout: only the members that update.Lib.Services' GraphService
// calls, over QuikGraph's graphs. It lays the graph out in layers of its own making: cycles are broken by reversing
// the back edges of a depth-first search, each vertex goes one layer below its lowest predecessor, edges that span
// several layers pass through dummy points, the order within a layer is improved by barycenter sweeps, and every
// vertex keeps its own box (VertexPositions are the top-left corners; no two boxes overlap).
namespace GraphSharp
{
	public enum EdgeTypes
	{
		Hierarchical,
		General
	}
}

namespace GraphSharp.Algorithms.Layout.Simple.Hierarchical
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Windows;
	using QuikGraph;
	using QuikGraph.Algorithms;
	using QuikGraph.Algorithms.Search;

	public enum SugiyamaEdgeRoutings
	{
		Traditional,
		Orthogonal
	}

	public class SugiyamaLayoutParameters
	{
		public float VerticalGap { get; set; } = 15;
		public float HorizontalGap { get; set; } = 15;
		/// <summary>Drops the route points that lie on a straight line between their neighbours.</summary>
		public bool Simplify { get; set; }
	}

	public class EfficientSugiyamaLayoutParameters
	{
		public double VertexDistance { get; set; } = 15;
		public double LayerDistance { get; set; } = 15;
		public SugiyamaEdgeRoutings EdgeRouting { get; set; } = SugiyamaEdgeRoutings.Traditional;
		/// <summary>Not acted on: the stand-in never shortens edges beyond its layering.</summary>
		public bool MinimizeEdgeLength { get; set; }
		/// <summary>A negative value pulls each vertex over its predecessors; 0 and above packs the layers to the left.</summary>
		public int PositionMode { get; set; } = -1;
		/// <summary>Not acted on: the stand-in never narrows the layers beyond its packing.</summary>
		public bool OptimizeWidth { get; set; }
	}

	public class SugiyamaLayoutAlgorithm<TVertex, TEdge, TGraph> : LayeredLayout<TVertex, TEdge>
		where TEdge : IEdge<TVertex>
		where TGraph : IBidirectionalGraph<TVertex, TEdge>
	{
		public SugiyamaLayoutAlgorithm(TGraph visitedGraph, IDictionary<TVertex, Size> vertexSizes, IDictionary<TVertex, Point> vertexPositions,
			SugiyamaLayoutParameters parameters, Func<TEdge, EdgeTypes> edgePredicate)
			: base(visitedGraph, vertexSizes, parameters.HorizontalGap, parameters.VerticalGap, e => edgePredicate == null || edgePredicate(e) == EdgeTypes.Hierarchical,
				SugiyamaEdgeRoutings.Traditional, -1, parameters.Simplify)
		{
		}
	}

	public class EfficientSugiyamaLayoutAlgorithm<TVertex, TEdge, TGraph> : LayeredLayout<TVertex, TEdge>
		where TEdge : IEdge<TVertex>
		where TGraph : IBidirectionalGraph<TVertex, TEdge>
	{
		public EfficientSugiyamaLayoutAlgorithm(TGraph visitedGraph, EfficientSugiyamaLayoutParameters parameters, IDictionary<TVertex, Point> vertexPositions,
			IDictionary<TVertex, Size> vertexSizes)
			: base(visitedGraph, vertexSizes, parameters.VertexDistance, parameters.LayerDistance, e => true, parameters.EdgeRouting, parameters.PositionMode, false)
		{
		}
	}

	public abstract class LayeredLayout<TVertex, TEdge> where TEdge : IEdge<TVertex>
	{
		private sealed class Node
		{
			public double Width, Height, X, Y;
			public int Layer, Index;
			public readonly List<Node> Up = new List<Node>(), Down = new List<Node>();
		}

		private readonly IBidirectionalGraph<TVertex, TEdge> _graph;
		private readonly IDictionary<TVertex, Size> _sizes;
		private readonly double _vertexGap, _layerGap;
		private readonly Func<TEdge, bool> _isLayered;
		private readonly SugiyamaEdgeRoutings _routing;
		private readonly int _positionMode;
		private readonly bool _simplify;

		protected LayeredLayout(IBidirectionalGraph<TVertex, TEdge> graph, IDictionary<TVertex, Size> sizes, double vertexGap, double layerGap,
			Func<TEdge, bool> isLayered, SugiyamaEdgeRoutings routing, int positionMode, bool simplify)
		{
			_graph = graph;
			_sizes = sizes ?? new Dictionary<TVertex, Size>();
			_vertexGap = vertexGap;
			_layerGap = layerGap;
			_isLayered = isLayered;
			_routing = routing;
			_positionMode = positionMode;
			_simplify = simplify;
			VertexPositions = new Dictionary<TVertex, Point>();
			EdgeRoutes = new Dictionary<TEdge, Point[]>();
		}

		public IDictionary<TVertex, Point> VertexPositions { get; private set; }

		public IDictionary<TEdge, Point[]> EdgeRoutes { get; private set; }

		public void Compute()
		{
			// The layered edges, with the back edges of a depth-first search turned round, form an acyclic graph.
			var layered = new BidirectionalGraph<TVertex, TEdge>(true);
			layered.AddVertexRange(_graph.Vertices);
			layered.AddEdgeRange(_graph.Edges.Where(e => !Equals(e.Source, e.Target) && _isLayered(e)));
			var reversed = new HashSet<TEdge>();
			var dfs = new DepthFirstSearchAlgorithm<TVertex, TEdge>(layered);
			dfs.BackEdge += e => reversed.Add(e);
			dfs.Compute();
			var dag = new AdjacencyGraph<TVertex, SEquatableEdge<TVertex>>(true);
			dag.AddVertexRange(_graph.Vertices);
			foreach (var e in layered.Edges)
				dag.AddEdge(reversed.Contains(e) ? new SEquatableEdge<TVertex>(e.Target, e.Source) : new SEquatableEdge<TVertex>(e.Source, e.Target));

			var order = dag.TopologicalSort().ToList();
			var layerOf = order.ToDictionary(v => v, v => 0);
			foreach (var v in order)
				foreach (var e in dag.OutEdges(v))
					layerOf[e.Target] = Math.Max(layerOf[e.Target], layerOf[v] + 1);

			var layers = new List<List<Node>>();
			var nodes = new Dictionary<TVertex, Node>();
			foreach (var v in order)
			{
				Size size;
				_sizes.TryGetValue(v, out size);
				nodes[v] = AddNode(layers, layerOf[v], size.Width, size.Height);
			}

			// An edge over several layers passes through one dummy node per layer in between.
			var chains = new Dictionary<TEdge, List<Node>>();
			foreach (var e in layered.Edges)
			{
				var isReversed = reversed.Contains(e);
				var upper = nodes[isReversed ? e.Target : e.Source];
				var lower = nodes[isReversed ? e.Source : e.Target];
				var chain = new List<Node> { upper };
				for (var layer = upper.Layer + 1; layer < lower.Layer; layer++)
					chain.Add(AddNode(layers, layer, 0, 0));
				chain.Add(lower);
				for (var i = 1; i < chain.Count; i++)
				{
					chain[i - 1].Down.Add(chain[i]);
					chain[i].Up.Add(chain[i - 1]);
				}
				if (isReversed)
					chain.Reverse();
				chains[e] = chain;
			}

			OrderLayers(layers);
			Place(layers);

			foreach (var pair in nodes)
				VertexPositions[pair.Key] = new Point(pair.Value.X - pair.Value.Width / 2, pair.Value.Y - pair.Value.Height / 2);
			foreach (var e in _graph.Edges)
			{
				List<Node> chain;
				EdgeRoutes[e] = chains.TryGetValue(e, out chain) ? Route(chain) : new[] { Center(nodes[e.Source]), Center(nodes[e.Target]) };
			}
		}

		private static Node AddNode(List<List<Node>> layers, int layer, double width, double height)
		{
			while (layers.Count <= layer)
				layers.Add(new List<Node>());
			var node = new Node { Width = width, Height = height, Layer = layer, Index = layers[layer].Count };
			layers[layer].Add(node);
			return node;
		}

		/// <summary>Barycenter sweeps, down and up, each ordering a layer by the mean index of its neighbours in the layer before.</summary>
		private static void OrderLayers(List<List<Node>> layers)
		{
			for (var sweep = 0; sweep < 8; sweep++)
			{
				var down = sweep % 2 == 0;
				for (var k = 1; k < layers.Count; k++)
				{
					var i = down ? k : layers.Count - 1 - k;
					var sorted = layers[i]
						.OrderBy(n => Barycenter(down ? n.Up : n.Down, m => m.Index, n.Index))
						.ToList();
					for (var j = 0; j < sorted.Count; j++)
						sorted[j].Index = j;
					layers[i] = sorted;
				}
			}
		}

		private void Place(List<List<Node>> layers)
		{
			double top = 0;
			foreach (var layer in layers)
			{
				var height = layer.Max(n => n.Height);
				double right = double.NegativeInfinity;
				foreach (var node in layer)
				{
					var left = double.IsNegativeInfinity(right) ? 0 : right + _vertexGap;
					// A vertex moves right, over the middle of its predecessors, when its neighbours leave room.
					if (_positionMode < 0 && node.Up.Count > 0)
						left = Math.Max(left, Barycenter(node.Up, m => m.X, 0) - node.Width / 2);
					node.X = left + node.Width / 2;
					node.Y = top + height / 2;
					right = left + node.Width;
				}
				top += height + _layerGap;
			}
		}

		private static double Barycenter(List<Node> neighbours, Func<Node, double> value, double none)
		{
			return neighbours.Count == 0 ? none : neighbours.Average(value);
		}

		private Point[] Route(List<Node> chain)
		{
			var first = chain[0];
			var last = chain[chain.Count - 1];
			var goesDown = first.Layer < last.Layer;
			var points = new List<Point> { new Point(first.X, first.Y + (goesDown ? first.Height : -first.Height) / 2) };
			for (var i = 1; i < chain.Count; i++)
			{
				var node = chain[i];
				var end = i == chain.Count - 1
					? new Point(node.X, node.Y - (goesDown ? node.Height : -node.Height) / 2)
					: new Point(node.X, node.Y);
				if (_routing == SugiyamaEdgeRoutings.Orthogonal && end.X != points[points.Count - 1].X)
				{
					// Orthogonal routes bend twice, halfway between the layers.
					var middle = (points[points.Count - 1].Y + end.Y) / 2;
					points.Add(new Point(points[points.Count - 1].X, middle));
					points.Add(new Point(end.X, middle));
				}
				points.Add(end);
			}
			if (_simplify)
				for (var i = points.Count - 2; i > 0; i--)
					if (Math.Abs((points[i].X - points[i - 1].X) * (points[i + 1].Y - points[i - 1].Y) - (points[i].Y - points[i - 1].Y) * (points[i + 1].X - points[i - 1].X)) < 1e-9)
						points.RemoveAt(i);
			return points.ToArray();
		}

		private static Point Center(Node node)
		{
			return new Point(node.X, node.Y);
		}
	}
}
