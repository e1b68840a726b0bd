namespace update.Crm.Filters
{
	using update.Crm.Contracts.Filters;
	using update.Crm.Contracts.Services;

	/// <summary>
	/// Default implementation of <see cref="IFilterNodePrepareContext"/> 
	/// </summary>
	public sealed class FilterNodePrepareContext : IFilterNodePrepareContext
	{
		/// <summary>
		/// Creates a new instance of this type with default properties.
		/// </summary>
		public FilterNodePrepareContext() {
			// Dynamic is the default so this matches FilterValuePrepareContext's constructors when
			// no policy is passed.
			ExpressionEvaluationPolicy = ExpressionEvaluationPolicies.Dynamic;
		}

		#region IFilterNodePrepareContext Implementation

		/// <summary>
		/// Gets or sets the <see cref="ExpressionEvaluationPolicies"/> to use.
		/// </summary>
		public ExpressionEvaluationPolicies ExpressionEvaluationPolicy { get; set; }

		/// <summary>
		/// Gets or sets the Id part of an <see cref="InfoAreaAlias"/> element.
		/// </summary>
		public string InfoAreaId { get; set; }

		/// <summary>
		/// Gets or sets the Alias part of an <see cref="InfoAreaAlias"/> element.
		/// </summary>
		public string Alias { get; set; }

		#endregion
	}
}
