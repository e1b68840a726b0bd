using System;
using System.Collections.Generic;
using System.Linq;
using update.Crm.Contracts.Data;
using update.Crm.Contracts.Events;
using update.Lib.Contracts.Annotations;

namespace update.Crm.Data
{
	/// <summary>
	/// Is used to define temporary query event handlers that is only active within a defined scope.
	/// </summary>
	public sealed class QueryEventScope : IDisposable
	{
		readonly IQueryCommand _query;
		readonly List<QueryEventHandlers> _handlers = new List<QueryEventHandlers>();

		/// <summary>
		/// Initializes a new instance of the <see cref="QueryEventScope"/> class.
		/// </summary>
		/// <param name="query">The query.</param>
		public QueryEventScope([NotNull] IQueryCommand query)
		{
			_query = query;
			// Subscribing in the constructor means the scope is active from creation; Dispose must
			// run to detach it, or the query keeps calling into this scope.
			_query.PreExecute += OnPreExecute;
			_query.PostExecute += OnPostExecute;
		}

		/// <summary>
		/// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
		/// </summary>
		public void Dispose()
		{
			// Handlers are cleared before unsubscribing, so an execute racing with Dispose finds
			// an empty list rather than stale handlers.
			_handlers.Clear();
			_query.PreExecute -= OnPreExecute;
			_query.PostExecute -= OnPostExecute;
		}

		/// <summary>
		/// Adds the specified handler.
		/// </summary>
		/// <param name="handler">The handler.</param>
		/// <exception cref="ArgumentNullException"><paramref name="handler"/> is <see langword="null"/>.</exception>
		public void Add([NotNull] QueryEventHandlers handler)
		{
			if (handler == null)
			{
				throw new ArgumentNullException("handler");
			}
			_handlers.Add(handler);
		}

		/// <summary>
		/// Empties the scope.
		/// </summary>
		public void Clear()
		{
			_handlers.Clear();
		}

		void OnPostExecute(object sender, QueryEventArgs e)
		{
			// Post handlers run in reverse order of registration so that nested handlers unwind
			// like a stack: with A then B added, pre runs A, B and post runs B, A.
			foreach (var handler in _handlers.Reverse<QueryEventHandlers>())
			{
				if (handler.PostExecute != null)
				{
					handler.PostExecute(sender, e);
				}
			}
		}

		void OnPreExecute(object sender, QueryEventArgs e)
		{
			// Pre handlers run in registration order; a handler whose PreExecute is null is
			// skipped rather than treated as an error.
			foreach (var handler in _handlers)
			{
				if (handler.PreExecute != null)
				{
					handler.PreExecute(sender, e);
				}
			}
		}
	}
}
