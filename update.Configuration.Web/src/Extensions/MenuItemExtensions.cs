/*
 * Serializes a menu item tree into nested elements. Optional text members are left out when null,
 * and children are written recursively.
 */
using update.Configuration.Contracts;
using update.Configuration.Extensions;
using update.Web.Base.Contracts.Channels;
using update.Web.Base.Extensions;

namespace update.Configuration.Web.Extensions
{
    public static class MenuItemExtensions
    {
        public static void Feed( this MenuItem menuItem, IChannelWriter writer )
        {
            // A null namespace makes the element name "menuItem".
            Feed( menuItem, writer, null );
        }

        public static void Feed( this MenuItem menuItem, IChannelWriter writer, string @namespace )
        {
            writer.WriteElementStart( @namespace ?? "menuItem" );
            writer.WriteIfNotNull( "name", menuItem.Name );
            writer.WriteIfNotNull("headline", menuItem.Headline);
            writer.WriteIfNotNull("label", menuItem.Label);
            writer.WriteNameIfNotNull("image", menuItem.Image);
            writer.WriteIfNotNull("action", menuItem.Action);
            writer.WriteIfNotNull("quickLinkContext", menuItem.QuickLinkContext);
            writer.WriteIfNotNull("infoAreaId", menuItem.InfoAreaId);
            writer.WriteIfNotNull("description", menuItem.Description);
            // configurationId is always written, unlike the optional members above it.
            writer.Write("configurationId", menuItem.ConfigurationId);
            if (menuItem.State != ProcessState.Ok)
            {
                // The state is written as the enum name string, not as a number, and only when it
                // differs from Ok.
                writer.Write("state", menuItem.State.ToString());
            }
            if (menuItem.Children != null)
            {
                writer.WriteArrayStart( "children" );
                // Children go through the two-argument overload, so every child element is named
                // "menuItem" whatever name the parent used.
                foreach (MenuItem child in menuItem.Children)
                {
                    child.Feed( writer );
                }
                writer.WriteArrayEnd();
            }
            writer.WriteElementEnd();
        }
    }
}
