/*
 * Writes database-schema and process update responses as an "updateResponse" element. Both
 * response types produce the same shape, with an optional nested "protocol" element. The protocol
 * element holds its success flag and a "lines" array of plain strings.
 */
using update.Configuration.Contracts.Services;
using update.Lib.Contracts;
using update.Web.Base.Contracts.Channels;

namespace update.Configuration.Web.Extensions
{
    internal static class MaintenanceServiceExtensions
    {
        public static void Feed( this DatabaseSchemaUpdateResponse response, IChannelWriter writer )
        {
            writer.WriteElementStart( "updateResponse" );
            Protocol protocol = response.Protocol;
            // A null protocol gives an empty updateResponse element.
            if(protocol != null)
            {
                protocol.Feed( writer );
            }
            writer.WriteElementEnd();
        }

        public static void Feed( this Protocol protocol, IChannelWriter writer )
        {
            writer.WriteElementStart( "protocol" );
            writer.Write("success", protocol.Success);
            writer.WriteArrayStart( "lines" );
            foreach (string line in protocol.Lines)
            {
                writer.Write( line );
            }
            writer.WriteArrayEnd();
            writer.WriteElementEnd();
        }

        public static void Feed( this ProcessUpdateResponse response, IChannelWriter writer )
        {
            writer.WriteElementStart( "updateResponse" );
            Protocol protocol = response.Protocol;
            if (protocol != null)
            {
                protocol.Feed( writer );
            }
            writer.WriteElementEnd();
        }
    }
}
