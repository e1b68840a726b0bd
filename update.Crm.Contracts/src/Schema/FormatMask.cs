namespace update.Crm.Contracts.Schema
{
    /// <summary>
    /// <see cref="FieldFormats"/> by the names the type converter uses for them.
    /// </summary>
    public static class FormatMask
    {
        public const FieldFormats Percent = FieldFormats.Percent;
        public const FieldFormats Amount = FieldFormats.Amount;
        public const FieldFormats Leading = FieldFormats.LeadingZeros;
        public const FieldFormats Signed = FieldFormats.Signed;
    }
}
