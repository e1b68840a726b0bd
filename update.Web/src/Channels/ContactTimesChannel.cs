/*
 * Reads contact times for a remote caller by passing the request options unchanged to a command
 * built on the channel's services.
 */
using update.Crm.Contracts.Services.DataContracts;
using update.Lib.Web.Extensions;
using update.Web.Base.Contracts.Channels;

namespace update.Web.Channels
{
    [Channel]
    public class ContactTimesChannel : Channel
    {
        [ChannelMethod]
        public ContactTimes Get(ReadContactTimesOptions options)
        {
            // A new command is created for each call, so no command state is shared between
            // requests.
            return new ReadContactTimesCommand(Services) { Options = options }.Execute();
        }
    }
}
