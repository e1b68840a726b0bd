/*
 * Serializes header links and header info areas into named elements on an IChannelWriter. Each
 * Feed opens one element, writes the members, and closes it. Most optional members are left out
 * when they are null, zero or in their default state, so a reader must treat a missing member as
 * its default.
 */
using System;
using System.Globalization;
using update.Configuration.Contracts;
using update.Configuration.Extensions;
using update.Web.Base.Contracts.Channels;

namespace update.Configuration.Web.Extensions
{
    public static class HeaderExtensions
    {
        public static void Feed( this HeaderLink link, IChannelWriter writer )
        {
            writer.WriteElementStart( "link" );
            writer.WriteIfNotNull( "text", link.Text );
            writer.Write( "messageNr", link.MessageNr );
            // A zero flag value is left out.
            if (link.Flags != 0)
            {
                writer.Write( "flags", link.Flags );
            }
            writer.WriteElementEnd();
        }

        public static void Feed( this HeaderInfoArea infoArea, IChannelWriter writer )
        {
            writer.WriteElementStart( "headerInfoArea" );
            if (infoArea.InfoAreaId != null)
            {
                writer.Write( "infoAreaId", infoArea.InfoAreaId );
            }
            // The text member is always written: the localized text if there is one, otherwise a
            // schema placeholder.
            string text = infoArea.Text.GetText();
            if(!String.IsNullOrEmpty( text ))
            {
                writer.Write( "text", text );
            }
            else
            {
                // The doubled braces are literal braces in String.Format. For example, InfoAreaId
                // "AB" gives "{schema:ABS}", and a null InfoAreaId gives "{schema:S}".
                writer.Write( "text", String.Format( CultureInfo.InvariantCulture, "{{schema:{0}S}}", infoArea.InfoAreaId ) );
            }
            if (infoArea.FieldGroupName != null)
            {
                writer.Write( "fieldGroupName", infoArea.FieldGroupName );
            }
            if (infoArea.HeaderGroupName != null)
            {
                writer.Write( "headerGroupName", infoArea.HeaderGroupName );
            }
            if (infoArea.Flags != 0)
            {
                // The enum is cast so that it is written as a number.
                writer.Write( "flags", (int)infoArea.Flags );
            }
            if (infoArea.FilterName != null)
            {
                writer.Write( "filterName", infoArea.FilterName );
            }
            if(infoArea.TabCssName != null)
            {
                writer.Write("tabCssName", infoArea.TabCssName);
            }
            // A negative LinkId is left out, while zero and anything above it are written.
            if (infoArea.LinkId >= 0)
            {
                writer.Write( "linkId", infoArea.LinkId );
            }
            if (infoArea.SubListParams != null)
            {
                writer.Write( "subListParams", infoArea.SubListParams );
            }
            if (infoArea.ContextMenu != null)
            {
                writer.Write( "contextMenu", infoArea.ContextMenu );
            }
            if (infoArea.SearchAndListName != null)
            {
                writer.Write( "searchAndListName", infoArea.SearchAndListName );
            }
            if (infoArea.FormName != null)
            {
                writer.Write( "formName", infoArea.FormName );
            }
            if (infoArea.SubListParams != null)
            {
                writer.Write( "subListParams", infoArea.SubListParams );
            }
            // The state is written as an int, and only when it differs from Ok.
            if (infoArea.State != ProcessState.Ok)
            {
                writer.Write( "state", (int)infoArea.State );
            }
            writer.WriteElementEnd();
        }
    }
}
