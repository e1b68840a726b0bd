/*
 * Classifies exceptions as state-corrupting and writes them, with an optional localized message,
 * to a channel writer.
 */
using System;
using update.Web.Base.Contracts.Channels;

namespace update.Server.Web.Interfaces
{
    interface IExceptionExtensions
    {
        bool IsCorruptingState(Exception ex);
        void Feed(Exception ex, IChannelWriter writer, string localizedErrorMessage = null, string elementName = null); 
    }
}
