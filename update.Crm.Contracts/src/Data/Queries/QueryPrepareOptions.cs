using update.Crm.Contracts.Services;

namespace update.Crm.Contracts.Data.Queries
{
	/// <summary>
	/// Represents options of the <see cref="IQueryService">queery engine's</see> prepare function.
	/// </summary>
	public class QueryPrepareOptions
	{
		#region Construction
		/// <summary>
		/// Both values are fixed at construction. Only DisableAutoAddArrayFields can be changed
		/// afterwards.
		/// </summary>
		public QueryPrepareOptions(ExpressionEvaluationPolicies expressionEvaluationPolicies, bool autoAddOutputFields = true)
		{
			ExpressionEvaluationPolicy = expressionEvaluationPolicies;
			AutoAddOutputFields = autoAddOutputFields;
		}

		#endregion

		/// <summary>
		/// Gets or sets the expression evaluation policy. This policy applies only to
		/// sort expressions.
		/// </summary>
		public ExpressionEvaluationPolicies ExpressionEvaluationPolicy { get; private set; }
		/// <summary>
		/// Gets or sets the value indicating whether to automatically add output fields
		/// of a text list filter or the arrayed field of a filter expression.
		/// </summary>
		/// <remarks>
		/// Set this property to <c>false</c>, in order to execute "IN" queries using the
		/// <c>WildCardArray</c> query filter. Do not confuse with dynamic text lists (filter expression lists)
		/// which don't use <c>IN</c> clases and therefore the value of this property should be <c>true</c>.
		/// </remarks>
		public bool AutoAddOutputFields { get; private set; }
		/// <summary>
		/// Gets or sets a value indicating whether to disable automatic output field generation of
		/// fields defined in arrayed filter expressions.
		/// </summary>
		public bool DisableAutoAddArrayFields { get; set; }
		/// <summary>
		/// Represents the default query prepare options.
		/// </summary>
		public static readonly QueryPrepareOptions Default = new QueryPrepareOptions(ExpressionEvaluationPolicies.Execution, true);
	}
}
