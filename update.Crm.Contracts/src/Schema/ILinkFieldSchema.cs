/*
 * Cloneable link data of a field: destination info area, link id, format string and link fields.
 */
using update.Crm.Core.Contracts;

namespace update.Crm.Contracts.Schema
{
    public interface ILinkFieldSchema : System.ICloneable
    {
        string DestinationInfoAreaId { get; }

        int LinkId { get; }

        string Format { get; }

        DataModelLinkField[] Fields { get; }
    }
}
