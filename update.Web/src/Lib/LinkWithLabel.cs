/*
 * Holds one link between a source and a destination info area together with its display label, and
 * writes it to a channel as a single Link element whose fields carry the link type as text, the
 * link id and both info area ids.
 */
using update.Crm.Core.Contracts;
using update.Web.Base.Contracts.Channels;

namespace update.Web.Lib
{
    /// <summary>
    /// Represents link element and its label
    /// </summary>
    public class LinkWithLabel
    {
        public int LinkId { get; set; }

        public string Label { get; set; }
        
        public InfoAreaLinkType LinkType { get; set; }

        public string SourceInfoAreaId { get; set; }

        public string DestinationInfoAreaId { get; set; }

        public void Feed(IChannelWriter writer)
        {
            writer.WriteElementStart("Link");
            writer.Write("linkType", LinkType.ToString());
            writer.Write("linkId", LinkId);
            writer.Write("label", Label);
            writer.Write("sourceInfoAreaId", SourceInfoAreaId);
            writer.Write("destinationInfoAreaId", DestinationInfoAreaId);
            writer.WriteElementEnd();
        }
    }
}
