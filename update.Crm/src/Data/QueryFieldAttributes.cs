namespace update.Crm.Data
{
    /// <summary>
    /// represents the attributes being used in the FieldFlags attribute. This
    /// class may not be instantiated.
    /// </summary>
    public static class QueryFieldAttributes
    {
        /// <summary>
        /// corresponds to FormatFlag1 in cbis format specification.
        /// </summary>
        public const string FormatFlag1 = "FormatFlag1";

        /// <summary>
        /// corresponds to FormatFlag2 in cbis format specification.
        /// </summary>
        public const string FormatFlag2 = "FormatFlag2";

        /// <summary>
        /// corresponds to FormatFlag64 in cbis format specification..
        /// </summary>
        public const string SortBinary = "binary";

        /// <summary>
        /// corresponds to FormatFlag Summed in cbis format specification...
        /// </summary>
        public const string Summed = "summed";

        /// <summary>
        /// corresponds to SortFlag Case Sensitive in cbis format specification...
        /// </summary>
        public const string SortCaseSensitive = "casesensitive";
    }
}
