/*
 * Event data naming the service being created and the channel instance produced.
 */
using System;
using update.Lib.Contracts.Services;

namespace update.Web.Base.Contracts.Channels
{
    public class CreateChannelInstanceEventArgs : EventArgs
    {
        public ServiceId ServiceId { get; set; }
        public object Instance { get; set; }
    }
}
