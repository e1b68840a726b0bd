/*
 * Writes an arbitrary object as a named element through a channel writer.
 */
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Web.Base.Contracts.Channels;

namespace update.Server.Web.Interfaces
{
    interface IChannelWriterTools
    {
        void Serialize(IChannelWriter writer, string elementName, object instance);
    }
}
