/*
 * Starts a designer session for a given configuration, vertical and application; -1 and null mean
 * the value was not given.
 */
using update.Web.Base.Contracts.Channels;

namespace update.Configuration.Designer.Channels
{
	/// <summary>
	/// Implements the session management functionality for the designer.
	/// </summary>
	[Channel]
	public class SessionChannel : Channel
	{
		#region methods
        /// <summary>
		/// Creates a new session.
		/// </summary>
		/// <param name="configId">The id of the configuration to use. Will default to -1.</param>
		/// <param name="verticalId">The id of the vertical to use. Will default to -1.</param>
		/// <param name="application">The application to access.</param>
		[ChannelMethod(Tag = "AllowNewSession")]
		public void Access(int configId = -1, int verticalId = -1, string application = null, bool? isOffline = null)
		{
			// Note the order: the vertical id is passed before the configuration id, the reverse
			// of this method's parameters.
			Session.Access(verticalId, configId, application, isOffline);
		}
		#endregion
	}
}
