using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using update.Crm.Contracts.Filters;
using update.Lib.Contracts.Services;

namespace update.Crm.Filters
{
	/// <summary>
	/// Implementation of <see cref="IFilterOperatorNode"/>.
	/// </summary>
	public sealed class FilterOperatorNode : FilterNodeBase, IFilterOperatorNode
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="FilterOperatorNode"/> class.
		/// </summary>
		public FilterOperatorNode()
		{
			// The special collection sets each child's Parent to this node when it is added.
			Children = new FilterChildCollection(this);
		}

		/// <summary>
		/// Gets or sets the children assigned to a <see cref="IChildFilterNodeConatiner"/>
		/// </summary>
		/// <value>The children collection.</value>
		public IList<IFilterNode> Children { get; private set; }

		/// <summary>
		/// Gets or sets the operator.
		/// </summary>
		/// <value>The operator.</value>
		public BooleanOperator Operator { get; set; }

		/// <summary>
		/// Prepares this instance.
		/// </summary>
		public override void Prepare(IServiceLocator services, IFilterNodePrepareContext context)
		{
			// Every child is cast to FilterNodeBase, so a child of another IFilterNode type throws
			// InvalidCastException.
			foreach (FilterNodeBase child in (IEnumerable<IFilterNode>)Children)
			{
				child.Prepare(services, context);
			}
		}

		/// <summary>
		/// Performs an <c>and</c> on specified nodes.
		/// </summary>
		/// <param name="node1">The first node.</param>
		/// <param name="node2">The second node.</param>
		/// <returns>
		/// An instance of <see cref="FilterNodeBase"/> representing the resulting <c>and</c> expression.
		/// </returns>
		[SuppressMessage("Microsoft.Usage", "CA2225:OperatorOverloadsHaveNamedAlternates", Justification = "We use Filter.And!")]
		public static FilterNodeBase operator &(FilterOperatorNode node1, IFilterNode node2)
		{
			return (FilterNodeBase)Filter.Combine(BooleanOperator.And, node1, node2);
		}

		/// <summary>
		/// Performs an <c>or</c> on specified nodes.
		/// </summary>
		/// <param name="node1">The first node.</param>
		/// <param name="node2">The second node.</param>
		/// <returns>
		/// An instance of <see cref="FilterNodeBase"/> representing the resulting <c>or</c> expression.
		/// </returns>
		[SuppressMessage("Microsoft.Usage", "CA2225:OperatorOverloadsHaveNamedAlternates", Justification = "We use Filter.Or!")]
		public static FilterNodeBase operator |(FilterOperatorNode node1, IFilterNode node2)
		{
			return (FilterNodeBase)Filter.Combine(BooleanOperator.Or, node1, node2);
		}

		/// <summary>
		/// Lists the node in a list like notation. Will use classic infix notation.
		/// </summary>
		/// <returns>
		/// A <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
		/// </returns>
		public override string ToString()
		{
			return ToString(true);
		}

		private string ToString(bool isRoot)
		{
			if (Children == null)
			{
				return String.Empty;
			}

			IList<IFilterNode> children;
			string aggregates = null;

			// Root AND can group aggregation functions! They must not be sorted with other filterlogic.
			if (isRoot && Operator == BooleanOperator.And)
			{
				StringBuilder aggregateSB = new StringBuilder();
				children = new List<IFilterNode>();

				foreach (IFilterNode child in Children)
				{
					if (IsAggregateNode(child))
					{
						AppendNode(aggregateSB, child);
					}
					else
					{
						children.Add(child);
					}
				}

				if (aggregateSB.Length > 0)
				{
					aggregates = aggregateSB.ToString();
				}
			}
			else
			{
				children = Children;
			}

			StringBuilder sb = new StringBuilder();
			foreach (IFilterNode child in children)
			{
				AppendNode(sb, child);
			}

			if (aggregates == null)
			{
				// When we don't have any aggregate functions there is nothing special to do
				return sb.ToString();
			}
			else if (sb.Length > 0)
			{
				string children1 = sb.ToString();
				StringBuilder filter = new StringBuilder(aggregates.Length + children1.Length + 10);
				filter.Append('(');
				filter.Append(aggregates);
				filter.Append(") AND (");
				filter.Append(children1);
				filter.Append(')');
				return filter.ToString();
			}
			else
			{
				// Only Functions in WhereClause are not possible!
				return aggregates;
			}
		}

		private void AppendNode(StringBuilder sb, IFilterNode node)
		{
			// The separator goes only between nodes, giving "a AND b" with no leading operator.
			if (sb.Length > 0)
			{
				sb.Append(" ");
				sb.Append(Filter.ToString(Operator));
				sb.Append(" ");
			}

			FilterOperatorNode childContainer = node as FilterOperatorNode;
			if (childContainer != null)
			{
				// A child with the same operator is flattened without parentheses, so a AND (b AND
				// c) renders as "a AND b AND c".
				if (childContainer.Operator == Operator)
				{
					// Do not append additional brackets if the operator does not differ
					sb.Append(childContainer.ToString(false));
					return;
				}
				else
				{
					sb.Append("(");
					sb.Append(childContainer.ToString(false));
					sb.Append(")");
				}
			}
			else
			{
				sb.Append(node);
			}
		}

		/// <summary>
		/// An operator node counts as aggregate only when all its children do; an operator node
		/// with no children counts as aggregate.
		/// </summary>
		private static bool IsAggregateNode(IFilterNode node)
		{
			FilterOperatorNode container = node as FilterOperatorNode;
			if (container != null)
			{
				return container.Children.All(IsAggregateNode);
			}

			FilterLeafNode leaf = node as FilterLeafNode;
			if (leaf == null)
			{
				return false;
			}

			FieldIdFilterValue leftValue = leaf.LValue as FieldIdFilterValue;
			if (leftValue == null)
			{
				return false;
			}

			return FilterTools.IsAggregationFunction(leftValue.Function);
		}

		/// <summary>
		/// Clones this instance.
		/// </summary>
		/// <returns></returns>
		public override object Clone()
		{
			FilterOperatorNode clone = new FilterOperatorNode();
			BuildClone(clone);
			return clone;
		}

		/// <summary>
		/// Builds the clone.
		/// </summary>
		/// <param name="clone">The clone.</param>
		protected override void BuildClone(FilterNodeBase clone)
		{
			base.BuildClone(clone);

			FilterOperatorNode node = (FilterOperatorNode)clone;
			node.Operator = Operator;

			// Children are cloned deeply so the clone's collection adopts fresh nodes; adding the
			// originals would throw, since they already have a Parent.
			foreach (IFilterNode n in Children)
			{
				node.Children.Add((IFilterNode)n.Clone());
			}
		}
	}
}
