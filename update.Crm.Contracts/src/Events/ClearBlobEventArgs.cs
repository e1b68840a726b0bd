using update.Lib.Contracts.Services;

namespace update.Crm.Contracts.Events
{
	/// <summary>
	/// Provides data for the <see cref="IBlobHandler"/>.<see cref="IBlobHandler.ClearBlob">ClearBlob</see> event.
	/// </summary>
	public class ClearBlobEventArgs : CommandEventArgs
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ClearBlobEventArgs"/> class.
		/// </summary>
		public ClearBlobEventArgs(IServiceLocator services) : base(services)
		{
		}
	}
}
