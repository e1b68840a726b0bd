using update.Crm.Contracts.Data;
using update.Lib.Contracts.Services;

namespace update.Crm.Contracts.Events
{
	/// <summary>
	/// Provides data for the <see cref="ICrmEngine"/>.<see cref="ICrmEngine.PostFind">PostFind</see> event.
	/// </summary>
	public class PostFindEventArgs : CommandEventArgs
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="PostFindEventArgs"/> class.
		/// </summary>
		public PostFindEventArgs(IServiceLocator services) : base(services)
		{
		}

		/// <summary>
		/// Gets or sets the query results.
		/// </summary>
		public IQueryResultSet Results { get; set; }
	}
}
