using System.Web.SessionState;

namespace update.Web.Base.Channels
{
	/// <summary>
	/// Channel handler for "api-r/..." calls, which only read the ASP.NET session and so do not
	/// wait for its lock.
	/// </summary>
	public sealed class ChannelHttpHandlerReadOnly : ChannelHttpHandlerBase, IReadOnlySessionState
	{
	}
}
