using update.Crm.Contracts.Services;
using update.Lib.Contracts.Annotations;

namespace update.Crm.Contracts.Filters
{
	/// <summary>
	/// Defines the prepare-context for a filter node.
	/// </summary>
	public interface IFilterNodePrepareContext
	{
		#region Properties

		/// <summary>
		/// Read-only values describing the node being prepared.
		/// </summary>
		string InfoAreaId { get; }
		string Alias { get; }
		ExpressionEvaluationPolicies ExpressionEvaluationPolicy { get; }

		#endregion
	}
}
