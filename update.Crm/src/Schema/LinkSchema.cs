/*
 * Holds a link between two info areas as plain settable properties, filled from a data model link
 * by Create.
 */
using System;
using update.Crm.Contracts.Schema;
using update.Crm.Core.Contracts;

namespace update.Crm.Schema
{
    internal class LinkSchema : ILinkSchema
    {
        /// <summary>
        /// Creates a new instance of a <see cref="LinkSchema"/> from the specified <see cref="DataModelLink"/> 
        /// </summary>
        /// <param name="dataModelLink">The link info that is to be used.</param>
        /// <returns>The new <see cref="LinkSchema"/> instance.</returns>
        public static LinkSchema Create(DataModelLink dataModelLink)
        {
            // Only the link itself is checked; its source and destination info areas are
            // dereferenced and must be non-null.
            if (dataModelLink == null) throw new ArgumentNullException(nameof(dataModelLink));

            // Ids, types, flags and key data are copied value by value; the LinkFields array is
            // shared with the data model link, not copied.
            var result = new LinkSchema
            {
                LinkId = dataModelLink.LinkId,
                ReverseLinkId = dataModelLink.ReverseLinkId,
                SourceInfoAreaId = dataModelLink.SourceInfoArea.InfoAreaId,
                DestinationInfoAreaId = dataModelLink.DestinationInfoArea.InfoAreaId,
                LinkType = dataModelLink.LinkType,
                RelationType = dataModelLink.RelationType,
                LinkFields = dataModelLink.LinkFields,
                Flags = dataModelLink.Flags,
                SourceKeyId = dataModelLink.SourceKeyIndex,
                DestinationKeyId = dataModelLink.DestinationKeyIndex,
                KeySetLen = dataModelLink.KeySetLen
            };

            return result;
        }

        public int LinkId { get; set; }

        public int ReverseLinkId { get; set; }

        public string SourceInfoAreaId { get; set; }

        public string DestinationInfoAreaId { get; set; }

        public InfoAreaLinkType LinkType { get; set; }

        public InfoAreaRelationType RelationType { get; set; }

        public DataModelLinkField[] LinkFields { get; set; }

        public DataModelLinkFlags Flags { get; set; }

        public int SourceKeyId { get; set; }

        public int DestinationKeyId { get; set; }

        public int KeySetLen { get; set; }

        /// <summary>
        /// Example: link 5 from info area A to B renders as A&gt;[5,link type]&gt;B, and a missing
        /// id shows as ??.
        /// </summary>
        public override string ToString() => $"{(SourceInfoAreaId ?? "??")}>[{LinkId},{LinkType}]>{(DestinationInfoAreaId ?? "??")}";
    }
}
