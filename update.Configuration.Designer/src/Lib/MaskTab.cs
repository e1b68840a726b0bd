namespace update.Configuration.Designer.Lib
{
    /// <summary>
    /// Mask cell field types (portal_mask_cell.fieldtype) whose cells name a generic control; update.Configuration's
    /// LegacyFieldType knows one such type, Generic (18), so the three names share it.
    /// </summary>
    internal static class MaskTab
    {
        internal enum FieldType
        {
            TableImage = 18,
            TableData = 18,
            TableSearch = 18
        }
    }
}
