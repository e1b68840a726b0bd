using System.Collections.Generic;
using update.Crm.Contracts.BusinessObjects;

namespace update.Crm.Contracts.Filters
{
	/// <summary>
	/// Defines as filter node for a logical/boolean operator.
	/// </summary>
	public interface IFilterOperatorNode : IFilterNode
	{
		#region Properties

		/// <summary>
		/// Children has no setter. Operator And or Or combines them.
		/// </summary>
		IList<IFilterNode> Children { get; }
		BooleanOperator Operator { get; set; }

		#endregion // Properties
	}
}
