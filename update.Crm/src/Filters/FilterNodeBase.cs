using System;
using System.Diagnostics.CodeAnalysis;
using update.Crm.Contracts.Filters;
using update.Lib.Contracts.Services;

namespace update.Crm.Filters
{
	/// <summary>
	/// The base class of filter node implementations.
	/// </summary>
	public class FilterNodeBase : IFilterNode
	{
		/// <summary>
		/// The raw filter text is returned by ToString and carried into clones; it is null when the
		/// parameterless constructor was used.
		/// </summary>
		private readonly string _filter;

		/// <summary>
		/// Initializes a new instance of the <see cref="FilterNodeBase"/> class.
		/// </summary>
		public FilterNodeBase()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="FilterNodeBase"/> class.
		/// </summary>
		public FilterNodeBase(string filter)
		{
			_filter = filter;
		}

		/// <summary>
		/// Gets the filter parent.
		/// </summary>
		/// <value>The parent.</value>
		public IFilterOperatorNode Parent { get; set; }

		/// <summary>
		/// Performs an <c>and</c> on specified nodes.
		/// </summary>
		/// <param name="node1">The first node.</param>
		/// <param name="node2">The second node.</param>
		/// <returns>
		/// An instance of <see cref="FilterNodeBase"/> representing the resulting <c>and</c> expression.
		/// </returns>
		[SuppressMessage("Microsoft.Usage", "CA2225:OperatorOverloadsHaveNamedAlternates", Justification = "We use Filter.And!")]
		public static FilterNodeBase operator &(FilterNodeBase node1, IFilterNode node2)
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
		public static FilterNodeBase operator |(FilterNodeBase node1, IFilterNode node2)
		{
			return (FilterNodeBase)Filter.Combine(BooleanOperator.Or, node1, node2);
		}

		/// <summary>
		/// Prepares this instance.
		/// </summary>
		public virtual void Prepare(IServiceLocator services, IFilterNodePrepareContext context)
		{
			// ignore call
		}

		/// <summary>
		/// Lists the node in a list like notation. Will use classic infix notation.
		/// </summary>
		/// <returns>
		/// A <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
		/// </returns>
		public override string ToString()
		{
			return _filter;
		}

		/// <summary>
		/// Clones this instance.
		/// </summary>
		/// <returns></returns>
		public virtual Object Clone()
		{
			// Parent is not copied, so a clone is detached and can be added to any tree.
			FilterNodeBase clone = new FilterNodeBase(_filter);
			BuildClone(clone);
			return clone;
		}

		/// <summary>
		/// Builds the clone.
		/// </summary>
		/// <param name="clone">The clone.</param>
		protected virtual void BuildClone(FilterNodeBase clone)
		{
			// ignore call
		}
	}
}
