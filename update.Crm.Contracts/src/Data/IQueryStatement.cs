using System;
using update.Crm.Contracts.Services;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Services;

namespace update.Crm.Contracts.Data
{
	/// <summary>
	/// Defines a statement which can be executed onto a DB using a query.
	/// </summary>
	public interface IQueryStatement : ICloneable
	{
		#region Properties

		int Count { get; }
		/// <summary>
		/// Read-only; none of the setters here changes it.
		/// </summary>
		bool IsPrepared { get; }
		IQueryNode Root { get; set; }
		IQueryOutputFieldCollection OutputFields { get; set; }
		IQuerySortFieldCollection SortFields { get; set; }
		string ToString();

		#endregion // Properties

		#region Methods

		void Prepare([NotNull] IServiceLocator services, ExpressionEvaluationPolicies expressionEvaluationPolicy = ExpressionEvaluationPolicies.Execution);
		/// <summary>
		/// options is annotated CanBeNull here, unlike the overload in IQueryCommand.
		/// </summary>
		void Prepare([NotNull] IServiceLocator services, [CanBeNull] update.Crm.Contracts.Data.Queries.QueryPrepareOptions options);

		#endregion // Methods

		#region Events

		/// <summary>
		/// Raised with this statement in StatementPrepareEventArgs.
		/// </summary>
		event EventHandler<StatementPrepareEventArgs<IQueryStatement>> Prepared;

		#endregion // Events
	}
}
