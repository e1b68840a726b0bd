/*
 * Serializes a process ask and its items. Each item is its own element inside an "items" array.
 */
using update.Configuration.Contracts;
using update.Configuration.Extensions;
using update.Web.Base.Contracts.Channels;

namespace update.Configuration.Web.Extensions
{
    public static class ProcessAskExtensions
    {
        public static void Feed( this ProcessAskItem item, IChannelWriter writer )
        {
            writer.WriteElementStart( "processAskItem" );
            // The item type is written as its numeric enum value.
            writer.Write( "itemType", (int)item.ItemType );
            writer.Write( "parameters", item.Parameters );
            writer.Write( "eventNr", item.EventNr );
            writer.Write( "maxRows", item.MaxRows );
            writer.WriteIfNotNull( "text", item.Text );
            writer.Write( "tableCaptionName", item.TableCaptionName );
            writer.WriteIfNotNull( "action", item.Action );
            if (item.State != ProcessState.Ok)
            {
                // The key here is "processState". It is written as an int only when the state
                // differs from Ok.
                writer.Write( "processState", (int)item.State );
            }
            writer.WriteElementEnd();
        }

        public static void Feed( this ProcessAsk ask, IChannelWriter writer )
        {
            writer.WriteElementStart( "processAsk" );
            writer.Write( "name", ask.Name );
            writer.Write( "description", ask.Description );
            // A null Items leaves out the "items" array entirely instead of writing an empty one.
            if (ask.Items != null)
            {
                writer.WriteArrayStart( "items" );
                foreach (ProcessAskItem item in ask.Items)
                {
                    item.Feed( writer );
                }
                writer.WriteArrayEnd();
            }
            writer.WriteElementEnd();
        }
    }
}
