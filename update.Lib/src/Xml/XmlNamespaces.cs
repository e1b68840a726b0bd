namespace update.Lib.Xml
{
    public static class XmlNamespaces
    {
        /// <summary>
        /// The namespace of report definitions.
        /// </summary>
        public const string Reporting = "http://schema.update.com/reporting";
    }
}
