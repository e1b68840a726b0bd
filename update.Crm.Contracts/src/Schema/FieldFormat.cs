/*
 * Exposes the data model's format names as compile-time constants that equal FieldFormats flags.
 * Several names share one flag: NumericPercent, NumberPercent and Percentile all equal Percent,
 * and NumberDollar equals Amount.
 */
namespace update.Crm.Contracts.Schema
{
    /// <summary>
    /// <see cref="FieldFormats"/> by the names the data model uses for them.
    /// </summary>
    public static class FieldFormat
    {
        public const FieldFormats None = FieldFormats.None;
        /// <summary>
        /// DateTimeSec and DateTimeMsec select the time flags TimeSeconds (bit 22) and
        /// TimeMilliseconds (bit 23).
        /// </summary>
        public const FieldFormats DateTimeSec = FieldFormats.TimeSeconds;
        public const FieldFormats DateTimeMsec = FieldFormats.TimeMilliseconds;
        public const FieldFormats Xml = FieldFormats.XmlSchema;
        public const FieldFormats WToken = FieldFormats.WToken;
        public const FieldFormats NumericPercent = FieldFormats.Percent;
        public const FieldFormats NumberPercent = FieldFormats.Percent;
        public const FieldFormats Percentile = FieldFormats.Percent;
        public const FieldFormats Signed = FieldFormats.Signed;
        public const FieldFormats SignRight = FieldFormats.Signed;
        public const FieldFormats NumericUnsigned = FieldFormats.Signed;
        public const FieldFormats NumberDollar = FieldFormats.Amount;
    }
}
