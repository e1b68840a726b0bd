/*
 * Builds a TableCaptionInfo from a TableCaption and extracts the ids of its fields that match an
 * info area and a link id.
 */
using System.Linq;
using update.Configuration.Contracts;

namespace update.Configuration.Extensions
{
    public static class TableCaptionExtensions
    {
        public static TableCaptionInfo BuildTableCaptionInfo(this TableCaption tableCaption)
        {
            if (tableCaption != null)
            {
                return new TableCaptionInfo(tableCaption);
            }

            return null;
        }

        public static int[] GetFieldIds(this TableCaption tableCaption, string infoAreaId)
        {
            // Uses link id -1, so only fields whose LinkId is exactly -1 are returned.
            return GetFieldIds(tableCaption, infoAreaId, -1);
        }
        
        public static int[] GetFieldIds(this TableCaption tableCaption, string infoAreaId, int linkId)
        {
            // No caption or no fields returns null, whereas fields that all fail to match give an
            // empty array.
            if (tableCaption == null || tableCaption.Fields == null || tableCaption.Fields.Length == 0)
                return null;

            // The info area id is compared with ordinal string equality, and the ids keep the
            // order of Fields.
            return tableCaption.Fields.Where(field => field.InfoAreaId == infoAreaId && field.LinkId == linkId).
                Select(field => field.FieldId).ToArray();
        }
    }
}
