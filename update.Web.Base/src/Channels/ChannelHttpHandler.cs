using System.Web;
using System.Web.SessionState;

namespace update.Web.Base.Channels {
    /// <summary>
    /// <see cref="ChannelHttpHandler"/> is an <see cref="IHttpHandler"/> for ChannelHandlers.
    /// </summary>
    public sealed class ChannelHttpHandler : ChannelHttpHandlerBase, IRequiresSessionState {
    }
}
