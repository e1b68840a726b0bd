using System;
using System.Collections.Generic;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Links;
using update.Crm.Contracts.Services;
using update.Crm.Core.Contracts;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Services;

namespace update.Crm.Contracts.Data
{
	/// <summary>
	/// Defines a command which executes a query against the database
	/// on the server.
	/// </summary>
	public interface IQueryCommand : ICloneable
	{
		#region Properties

		QueryProperties Properties { get; set; }
		IQueryStatement Statement { get; set; }
		int SkipRows { get; set; }
		/// <summary>
		/// QueryCommands.MaxMaxRows is Int32.MaxValue / 2 = 1073741823. With SkipRows and MaxRows
		/// both at most that value, their sum of 2147483646 still fits in an int.
		/// </summary>
		int MaxRows { get; set; }
		IList<IBusinessObjectLink> Links { get; set; }
		CatalogValueEncoding CatalogValueEncoding { get; set; }
		RecordId SelectionRecordId { get; set; }
		IList<Parameter> Parameters { get; set; }
		IQueryResultSet Results { get; set; }
		CursorFlags Flags { get; set; }
		BlockingMode BlockingMode { get; set; }
		QueryAssociationMode AssociationMode { get; set; }
		TimeSpan BlockExecutionFor { get; set; }

		#endregion // Properties

		#region Methods

		/// <summary>
		/// All Execute variants require a non-null service locator and are annotated never to
		/// return null.
		/// </summary>
		[NotNull]
		IQueryResultSet Execute([NotNull] IServiceLocator services);
		[NotNull]
		IAsyncOperation<IQueryResultSet> ExecuteAsync([NotNull] IServiceLocator services);
		/// <summary>
		/// The returned reader is IDisposable and must be disposed after reading.
		/// </summary>
		[NotNull]
		IResultSetReader ExecuteReader([NotNull] IServiceLocator services);
		[NotNull]
		IQueryResultCount ExecuteCount([NotNull] IServiceLocator services);
		[NotNull]
		IAsyncOperation<IQueryResultCount> ExecuteCountAsync([NotNull] IServiceLocator services);
		/// <summary>
		/// Unless another policy is passed, the expression policy defaults to Execution.
		/// </summary>
		void Prepare([NotNull] IServiceLocator services, ExpressionEvaluationPolicies expressionEvaluationPolicy = ExpressionEvaluationPolicies.Execution);
		void Prepare([NotNull] IServiceLocator services, update.Crm.Contracts.Data.Queries.QueryPrepareOptions options);

		#endregion // Methods

		#region Events
		/// <summary>
		/// PreExecute and PostExecute both carry QueryEventArgs around the execution.
		/// </summary>
		event EventHandler<update.Crm.Contracts.Events.QueryEventArgs> PreExecute;
		event EventHandler<update.Crm.Contracts.Events.QueryEventArgs> PostExecute;
		#endregion // Events
	}
}
