using System;
using update.Web.Base.Contracts.Channels;

namespace update.Web.Channels
{
    /// <summary>
    /// Tag of an asynchronous process: writes the process result once it has completed.
    /// </summary>
    public class ExecuteAsyncTag
    {
        public Action<IChannelWriter> Complete { get; set; }
    }
}
