using System;
using System.Collections.Generic;
using update.Crm.Contracts.Data;
using update.Lib.Contracts.Services;

namespace update.Crm.Contracts.Events
{
	/// <summary>
	/// Provides data for the <see cref="ICrmEngine"/>.<see cref="ICrmEngine.Query">Query</see> event.
	/// </summary>
	public sealed class QueryEventArgs : EventArgs
	{
		/// <summary>
		/// Unlike CommandEventArgs, this class does not check for null, so Services can be null.
		/// </summary>
		private readonly IServiceLocator _services;
		private IDictionary<String, object> _properties;

		/// <summary>
		/// Accepts null without throwing.
		/// </summary>
		public QueryEventArgs(IServiceLocator services)
		{
			_services = services;
		}

		public IServiceLocator Services
		{
			get
			{
				return _services;
			}
		}

		/// <summary>
		/// Gets or sets a collection of properties.
		/// </summary>
		/// <remarks>
		/// The properties collection can be used to exchange additional information between subsequent event handlers.
		/// </remarks>
		public IDictionary<String, object> Properties
		{
			// Lazily creates the dictionary that handlers for the same query share.
			get
			{
				if (_properties == null)
					_properties = new Dictionary<String, object>();

				return _properties;
			}
			// Assigning null causes a new empty dictionary to be created on the next read.
			set
			{
				_properties = value;
			}
		}

		/// <summary>
		/// Gets or sets the query execution mode (e.g. "SELECT" or "COUNT.")
		/// </summary>
		public QueryExecutionMode ExecutionMode { get; set; }

		/// <summary>
		/// Gets or sets the control flow.
		/// </summary>
		/// <value>The control flow.</value>
		public EventControlFlow ControlFlow { get; set; }

		/// <summary>
		/// Gets or sets the resulting query results.
		/// </summary>
		public IQueryResultSet Results { get; set; }

		/// <summary>
		/// Gets or sets the resulting result set reader.
		/// </summary>
		public IResultSetReader Reader { get; set; }
	}
}
