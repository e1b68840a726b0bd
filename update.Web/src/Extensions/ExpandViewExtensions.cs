/*
 * Writes a ParentLink as a parentLink element holding its uid (only when valid), link id, table
 * caption (only when present) and isConfigured flag.
 */
using System.Diagnostics.Contracts;
using update.Configuration.Contracts;
using update.Crm.Contracts;
using update.Crm.Contracts.Data;
using update.Crm.Contracts.Data.Views;
using update.Crm.Contracts.Schema;
using update.Crm.Contracts.Views;
using update.Web.Base.Contracts.Channels;
using update.Web.Base.Extensions;

namespace update.Web.Extensions
{
    internal static class ExpandViewExtensions
    {
        public static void Feed(this ParentLink parentLink, IChannelWriter writer)
        {
            writer.WriteElementStart("parentLink");
            if (parentLink.Uid.IsValid)
            {
                parentLink.Uid.Feed(writer, null);
            }
            writer.Write("linkId", parentLink.LinkId);
            if (parentLink.TableCaption != null)
            {
                parentLink.TableCaption.Feed(writer);
            }
            // linkId and isConfigured are always written, even when the uid was left out.
            writer.Write("isConfigured", parentLink.IsConfigured);
            writer.WriteElementEnd();
        }
    }
}
