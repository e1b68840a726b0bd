namespace update.Crm.Data
{
    /// <summary>
    /// Ids of the info areas that FormatFlagWriter and GuidForLauncherProvider write to directly.
    /// </summary>
    internal static class InfoArea
    {
        /// <summary>Formats and templates (FT).</summary>
        public const string FormatTemplate = Schema.InfoAreaIds.Format;

        /// <summary>Query information (Q5).</summary>
        public const string QueryInformation = Schema.InfoAreaIds.QueryInformation;

        /// <summary>Login file, the user records (US).</summary>
        public const string User = Schema.InfoAreaIds.LoginFile;
    }
}
