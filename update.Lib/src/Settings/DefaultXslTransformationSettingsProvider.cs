namespace update.Lib.Settings
{
    public class DefaultXslTransformationSettingsProvider : IXslTransformationSettingsProvider
    {
        /// <summary>
        /// Both permissions default to false until the XSL settings turn them on.
        /// </summary>
        public bool EnableScript { get; set; }

        public bool EnableDocumentFunction { get; set; }
    }
}
