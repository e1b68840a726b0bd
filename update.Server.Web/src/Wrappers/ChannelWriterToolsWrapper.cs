/*
 * Forwards channel serialization to ChannelTools.Serialize, with null as the last argument.
 */
using System.Diagnostics.CodeAnalysis;
using update.Web.Base.Channels;
using update.Web.Base.Contracts.Channels;
using update.Server.Web.Interfaces;

namespace update.Server.Web.Wrappers
{
   [ExcludeFromCodeCoverage]
   class ChannelWriterToolsWrapper : IChannelWriterTools
   {
      public void Serialize(IChannelWriter writer, string elementName, object instance)
      {
         ChannelTools.Serialize(writer, elementName, instance, null);
      } // Serialize
   } // class ChannelWriterToolsWrapper
} // namespace update.Server.Web.Wrappers
