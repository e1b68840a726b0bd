using update.Crm.Contracts.Data;
using update.Lib.Contracts.Services;

namespace update.Crm.Contracts.Events
{
	/// <summary>
	/// Provides data for the <see cref="ICrmEngine"/>.<see cref="ICrmEngine.PreFind">PreFind</see> event.
	/// </summary>
	public class PreFindEventArgs : CommandEventArgs
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="PreFindEventArgs"/> class.
		/// </summary>
		public PreFindEventArgs(IServiceLocator services) : base(services)
		{
		}

		/// <summary>
		/// Gets or sets the query results.
		/// </summary>
		public IQueryResultSet Results { get; set; }
	}
}
