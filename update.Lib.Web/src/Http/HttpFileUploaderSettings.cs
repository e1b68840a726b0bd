namespace update.Lib.Web.Http
{
    using System;
    using System.Xml;

    using update.Lib.Contracts;
    using update.Lib.Contracts.Annotations;
    using update.Lib.Contracts.Web.Http;
    using update.Lib.Xml;

    /// <summary>
    /// Http file uploader web request settings
    /// </summary>
    public class HttpFileUploaderSettings : IHttpFileUploaderSettings
    {
        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="HttpFileUploaderSettings"/> class with Ntlm authentication mode
        /// </summary>
        public HttpFileUploaderSettings()
        {
            this.AuthenticationMode = HttpAuthenticationMode.Ntlm;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="HttpFileUploaderSettings"/> class.
        /// </summary>
        /// <param name="nodeSettings">
        /// Settings node required to intialize the settings.
        /// </param>
        public HttpFileUploaderSettings([NotNull] XmlNode nodeSettings)
        {
            if (nodeSettings == null)
            {
                throw new ArgumentNullException("nodeSettings");
            }

            // Enum.Parse throws ArgumentException for an unknown mode name; the match is
            // case-sensitive.
            this.AuthenticationMode = (HttpAuthenticationMode)Enum.Parse(typeof(HttpAuthenticationMode), nodeSettings.GetElementText("AuthenticationMode", HttpAuthenticationMode.Ntlm.ToString()));
            // Timeouts are whole seconds in XML. The default is the current zero TimeSpan, so a
            // missing element yields zero and the framework timeout is kept.
            this.WebRequestTimeout = TimeSpan.FromSeconds(
                                                XmlConvert.ToInt32(
                                                    nodeSettings.GetElementText(
                                                        "WebRequestTimeout",
                                                        XmlConvert.ToString((int)this.WebRequestTimeout.TotalSeconds))));
            this.WebRequestReadWriteTimeout = TimeSpan.FromSeconds(
                XmlConvert.ToInt32(
                    nodeSettings.GetElementText(
                        "WebRequestReadWriteTimeout", 
                        XmlConvert.ToString((int)this.WebRequestReadWriteTimeout.TotalSeconds))));
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the authentication mode for web request
        /// </summary>
        public HttpAuthenticationMode AuthenticationMode { get; set; }

        /// <summary>
        /// Gets or sets transmission timeout for read-write operations.
        /// </summary>
        public TimeSpan WebRequestReadWriteTimeout { get; set; }

        /// <summary>
        /// Gets or sets web request timeout
        /// </summary>
        public TimeSpan WebRequestTimeout { get; set; }
        #endregion
    }
}
