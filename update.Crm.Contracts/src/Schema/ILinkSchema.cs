/*
 * One link between info areas: the ids of the link and its reverse, the source and destination
 * info areas, the link and relation types, the link fields, the flags and the key ids.
 */
using update.Crm.Core.Contracts;

namespace update.Crm.Contracts.Schema
{
    public interface ILinkSchema
    {
        int LinkId { get; }
        int ReverseLinkId { get; }

        string SourceInfoAreaId { get; }
        string DestinationInfoAreaId { get; }

        InfoAreaLinkType LinkType { get; }
        InfoAreaRelationType RelationType { get; }

        DataModelLinkField[] LinkFields { get; }

        DataModelLinkFlags Flags { get; }

        int SourceKeyId { get; }

        int DestinationKeyId { get; }

        int KeySetLen { get; }
    }
}
