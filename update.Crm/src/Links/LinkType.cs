namespace update.Crm.Links
{
    /// <summary>
    /// Link ids by name, for the int link ids that LinkTools.FormatLinkName takes.
    /// </summary>
    public static class LinkType
    {
        /// <summary>The first link after the default one (link id 1), such as a serial contact's link to its series.</summary>
        public const int One = 1;
    }
}
