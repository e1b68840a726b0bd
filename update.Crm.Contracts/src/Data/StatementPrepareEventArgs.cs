using update.Crm.Contracts.Services;
using EventArgs = System.EventArgs;

namespace update.Crm.Contracts.Data
{
	/// <summary>
	/// Provides data for the 
	/// <see cref="IPortfolioStatement.Prepare">IPortfolioStatement.Prepare</see>, 
	/// <see cref="IListStatement.Prepare">IListStatement.Prepare</see> or 
	/// <see cref="IClassFilter.PostRead">IClassFilter.PostRead</see> events.
	/// </summary>
	public class StatementPrepareEventArgs<T> : EventArgs
	{
		/// <summary>
		/// Gets or sets the statement.
		/// </summary>
		public T Statement { get; set; }

		/// <summary>
		/// Gets or sets the services.
		/// </summary>
		public update.Lib.Contracts.Services.IServiceLocator Services { get; set; }

		/// <summary>
		/// Gets or sets the expression evaluation policy.
		/// </summary>
		public ExpressionEvaluationPolicies ExpressionEvaluationPolicy { get; set; }
	}
}
