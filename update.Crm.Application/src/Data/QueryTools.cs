using System;
using update.Crm.Contracts.Data;

namespace update.Crm.Data
{
	/// <summary>
	/// Tools for <see cref="IQueryCommand"/> objects.
	/// </summary>
	public static class QueryTools
	{
		#region Member Fields

		/// <summary>
		/// A single shared default instance, so the default options must not be changed in place.
		/// </summary>
		static readonly QueryEventScopeOptions _defaultQueryEventScopeOptions = new QueryEventScopeOptions();

		#endregion

		#region Methods
		/// <overloads>
		/// Builds an IDisposable object for query event scoping.
		/// </overloads>
		/// <summary>
		/// Builds an IDisposable object for query event scoping using default options.
		/// </summary>
		/// <param name="query">The query command being executed.</param>
		/// <returns>An IDisposable object.</returns>
		public static IDisposable BuildQueryEventScope(this IQueryCommand query)
		{
			return BuildQueryEventScope(query, _defaultQueryEventScopeOptions);
		}

		/// <summary>
		/// Builds an IDisposable object for query event scoping.
		/// </summary>
		/// <param name="query">The query command being executed.</param>
		/// <param name="options">The options.</param>
		/// <returns>An IDisposable object.</returns>
		/// <exception cref="ArgumentNullException">Argument '<paramref name="query"/>' is <b>null</b> 
		/// <para>-or-</para>
		/// <para>Argument '<paramref name="options"/>' is <b>null</b>.</para>
		/// </exception>

		public static IDisposable BuildQueryEventScope(this IQueryCommand query, QueryEventScopeOptions options)
		{
			if (null == query)
				throw new ArgumentNullException("query");
			if (null == options)
				throw new ArgumentNullException("options");

			var queryEventScope = new QueryEventScope(query);

			// With tweaks disabled the scope carries no extra handlers.
			if (options.DisabledTweaks)
				return queryEventScope;

			// Queries rooted at info area "MA" get the contact participant query events added.
			if (query.Statement.Root.InfoAreaId == "MA")
				queryEventScope.Add(Events.ContactParticipantEventHandler.QueryEvents);

			return queryEventScope;
		}
		#endregion
	}
}
