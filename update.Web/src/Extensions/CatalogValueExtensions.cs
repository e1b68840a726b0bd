/*
 * Writes a catalog value to a channel writer in one of two shapes. FeedAsArray writes a positional
 * array, so the reader must rely on slot order. Feed writes named fields and leaves out a zero
 * sort number and a null name. When Feed gets no element name, it writes the fields straight into
 * whatever element the caller already has open.
 */
using update.Crm.Contracts.Catalogs;
using update.Web.Extensions;
using update.Web.Base.Contracts.Channels;
using update.Web.Base.Extensions;
namespace update.Web.Extensions
{
    static class CatalogValueExtensions
    {
        public static void FeedAsArray(this ICatalogValue value, IChannelWriter writer, string elementName)
        {
            // The slot order is the only contract here: code, text, rights, tenant number,
            // external key, sort number, name. Any reordering shifts every later value for the
            // reader.
            writer.WriteArrayStart(elementName);
            writer.Write(value.Code);
            writer.Write(value.Text);
            writer.Write((int)value.Rights);
            writer.Write(value.TenantNo);
            writer.Write(value.ExternalKey);
            writer.Write(value.SortNumber);
            writer.Write(value.Name);
            writer.WriteArrayEnd();
        }

        public static void Feed(this ICatalogValue value, IChannelWriter writer, string elementName = null)
        {
            // A null name means no wrapper element, so the caller must already have an element
            // open.
            if (elementName != null)
                writer.WriteElementStart(elementName);

            writer.Write("parentCode", value.ParentCode);
            writer.Write("code", value.Code);
            writer.Write("text", value.Text);
            writer.Write("isLocked", value.IsLocked);
            writer.Write("rights", (int)value.Rights);
            writer.Write("tenantNo", value.TenantNo);
            writer.Write("externalKey", value.ExternalKey);
            // Zero is treated as no sort number and is left out, so readers must treat a missing
            // sortNumber as 0.
            if (value.SortNumber != 0)
                writer.Write("sortNumber", value.SortNumber);
            writer.WriteIfNotNull("name", value.Name);

            if (elementName != null)
                writer.WriteElementEnd();
        }
    }
}
