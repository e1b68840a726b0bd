/*
 * Holds one reachable info area with its label, the link type it was first found by, and every
 * distinct link type that reaches it, and writes them to a channel.
 */
using System.Collections.Generic;
using update.Crm.Core.Contracts;
using update.Web.Base.Contracts.Channels;

namespace update.Web.Lib
{
    /// <summary>
    /// An info area reachable over links, with its label and the link types that reach it
    /// </summary>
    public class LinkedInfoArea
    {
        /// <summary>
        /// Holds the constructor's link type first, then each further distinct type in the order it
        /// was pushed.
        /// </summary>
        private readonly List<InfoAreaLinkType> _linkTypes = new List<InfoAreaLinkType>();

        public LinkedInfoArea(string infoAreaId, string label, InfoAreaLinkType linkType)
        {
            InfoAreaId = infoAreaId;
            InfoAreaLabel = label;
            LinkType = linkType;
            _linkTypes.Add(linkType);
        }

        public string InfoAreaId { get; private set; }

        public string InfoAreaLabel { get; private set; }

        /// <summary>
        /// Always the link type given to the constructor; pushing more link types never changes it.
        /// </summary>
        public InfoAreaLinkType LinkType { get; private set; }

        public void PushAvailableLinkTypes(InfoAreaLinkType linkType)
        {
            // A link type already in the list is ignored, so the list holds no duplicates.
            if (!_linkTypes.Contains(linkType))
            {
                _linkTypes.Add(linkType);
            }
        }

        public void Feed(IChannelWriter writer)
        {
            writer.WriteElementStart("LinkedInfoArea");
            writer.Write("infoAreaId", InfoAreaId);
            writer.Write("label", InfoAreaLabel);
            // "linkType" is the first type only; "linkTypes" below lists all of them, including
            // that one.
            writer.Write("linkType", LinkType.ToString());
            writer.WriteArrayStart("linkTypes");
            foreach (var linkType in _linkTypes)
            {
                writer.Write(linkType.ToString());
            }
            writer.WriteArrayEnd();
            writer.WriteElementEnd();
        }
    }
}
