/*
 * Writes quick-search entries as an "items" array inside a "quickSearch" element. Each entry may
 * nest its action as an element named "action".
 */
using update.Configuration.Contracts;
using update.Configuration.Extensions;
using update.Web.Base.Contracts.Channels;
using update.Web.Base.Extensions;

namespace update.Configuration.Web.Extensions
{
    public static class QuickSearchExtensions
    {
        public static void Feed( this QuickSearch quickSearch, IChannelWriter writer )
        {
            // With no entries, nothing at all is written, not even an empty quickSearch element.
            if (quickSearch.Entries == null)
                return;

            writer.WriteElementStart( "quickSearch" );
            writer.WriteArrayStart( "items" );
            foreach (QuickSearchEntry entry in quickSearch.Entries)
            {
                writer.WriteElementStart( "item" );
                writer.Write( "infoAreaId", entry.InfoAreaId );
                writer.Write( "fieldId", entry.FieldId );
                writer.Write( "flags", entry.Flags );
                writer.WriteIfNotNull( "label", entry.Label );
                writer.Write( "menuName", entry.MenuName );
                if(entry.Action != null)
                    entry.Action.Feed( writer, "action" );
                writer.WriteElementEnd();
            }
            writer.WriteArrayEnd();
            writer.WriteElementEnd();
        }
    }
}
