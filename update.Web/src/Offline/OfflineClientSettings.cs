using System;
using System.Xml;
using update.Lib.Contracts;
using update.Lib.Contracts.Web.Http;
using update.Lib.Logging;
using update.Lib.Settings;
using update.Lib.Web.Extensions;
using update.Lib.Web.Http;
using update.Lib.Xml;
using update.Web.Contracts.Offline;

namespace update.Web.Offline
{
    /// <summary>
    /// Client-side offline settings, layered in a fixed order: base settings, defaults, XML
    /// overrides, validation, then logging.
    /// </summary>
    public class OfflineClientSettings : OfflineSettings, IOfflineClientSettings
    {
        public OfflineClientSettings(XmlNode node)
            : base(node)
        {
            // set default values
            Defaults();

            // A null node keeps every default, so the settings stay usable when no settings file
            // exists.
            if (node != null)
            {
                // load values from XML

                Load(node);
            }

            // validate settings

            Validate();

            // logging

            Log();
        }

        #region Properties

        /// <summary>
        ///     Gets the server's communication station number.
        /// </summary>
        public int ServerStationNumber { get; private set; }



        /// <summary>
        ///     Gets the offline server URL.
        /// </summary>
        public string ServerUrl { get; protected set; }

        /// <summary>
        ///     Gets the request timeout.
        /// </summary>
        public TimeSpan WebRequestReadWriteTimeout { get; protected set; }

        /// <summary>
        ///     Gets the web request timeout.
        /// </summary>
        public TimeSpan WebRequestTimeout { get; protected set; }

        /// <summary>
        ///     Gets the interval between retries.
        /// </summary>
        public TimeSpan WebRequestRetryTimeout { get; private set; }

        /// <summary>
        ///     Gets the maximum number of retries.
        /// </summary>
        public int MaxWebRequestRetries { get; private set; }

        /// <summary>
        ///     Gets the HTTP uploader settings.
        /// </summary>
        public IHttpFileUploaderSettings UploaderSettings { get; private set; }

        public string ConfigurationPath { get; set; }

        /// <summary>
        ///     Gets the loopback path of the local offline or online web site.
        /// </summary>
        public string CommonClientUrl { get; protected set; }

        /// <summary>
        ///     Gets the x-tool arguments passed to the communication tool.
        /// </summary>
        public string CommunicationArguments { get; private set; }

        /// <summary>
        /// Gets whether the link to the online VRS should be hidden
        /// </summary>
        public bool HideOnlineLink { get; private set; }

        /// <summary>
        /// Gets whether the cookies should be copied from the launcher
        /// </summary>
        public bool GetCookiesFromLauncher { get; private set; }

        #endregion

        /// <summary>
        /// Hides the base Create so callers of this type get client settings; a missing settings
        /// file yields pure defaults.
        /// </summary>
        public static new OfflineClientSettings Create()
        {
            var settings = XmlFileSettingsManager.TryGetSettings(OfflineSettingsFileName);

            return settings != null ? new OfflineClientSettings(settings.XmlRootNode) : new OfflineClientSettings(null);
        }

        #region Internals

        private void Defaults()
        {
            WebRequestRetryTimeout = TimeSpan.FromSeconds(1);
            MaxWebRequestRetries = 10;
            ServerStationNumber = -1;
            ConfigurationPath = "Data\\Offline\\Configuration";
            CommonClientUrl = "http://localhost:7575";
            // Placeholders are positional: {0} user name, {1} password, {2} filled twice, so
            // callers must format with at least three arguments.
            CommunicationArguments = "-u: \"{0}\" -p: \"{1}\" -k \"ein,{2},l,q\" -k \"aus,{2}\"";
            UploaderSettings = new HttpFileUploaderSettings();
        }

        private void Load(XmlNode node)
        {
            CommonClientUrl = node.GetElementText("CommonClientUrl", CommonClientUrl);

            // Without a Client element only CommonClientUrl is read; every other value, including
            // UploaderSettings, keeps its default.
            var clientNode = node.SelectSingleNode("Client");

            if (clientNode == null)
            {
                return;
            }

            CommunicationArguments = clientNode.GetElementText("CommunicationArguments", CommunicationArguments);

            // URL of the back end hosting the services, which are accessed by the client plugins.
            ServerUrl = clientNode.GetElementText("ServerUrl", ServerUrl);

            // the server's station number as configured in the client's account board configuration.
            ServerStationNumber = clientNode.GetElementAs("ServerStationNumber", ServerStationNumber);

            // get timeouts
            WebRequestTimeout = GetTimeSpan(clientNode, "WebRequestTimeout", WebRequestTimeout);
            // Timeouts are read as whole seconds; an element holding a fractional or non-numeric
            // value makes XmlConvert throw.
            WebRequestReadWriteTimeout = GetTimeSpan(clientNode, "WebRequestReadWriteTimeout", WebRequestReadWriteTimeout);
            WebRequestRetryTimeout = GetTimeSpan(clientNode, "WebRequestRetryTimeout", WebRequestRetryTimeout);

            // get max num of retries
            MaxWebRequestRetries = clientNode.GetElementAs("MaxWebRequestRetries", MaxWebRequestRetries);

            //Gets whether the link to the online VRS should be hidden
            HideOnlineLink = clientNode.GetElementAs("HideOnlineLink", HideOnlineLink);

            // Gets whether the cookie to the online VRS should be copied from the launcher
            GetCookiesFromLauncher = clientNode.GetElementAs("GetCookiesFromLauncher", GetCookiesFromLauncher);

            // load HTTP uploader settings
            var httpFileUploaderNode = clientNode.SelectSingleNode("HttpFileUploader") as XmlElement;

            // The fallback uploader inherits the client timeouts, so an absent section follows the
            // client's own request timing.
            if (httpFileUploaderNode != null)
            {
                // uploader element found
                UploaderSettings = LoadUploaderSettings(httpFileUploaderNode);
            }
            else
            {
                // no uploader element, create a default section
                UploaderSettings = new HttpFileUploaderSettings
                {
                    WebRequestReadWriteTimeout = WebRequestReadWriteTimeout,
                    WebRequestTimeout = WebRequestTimeout
                };
            }

        }

        /// <summary>
        /// Uploader timeouts that are zero or negative fall back to the client's timeouts, but only
        /// when those are positive; otherwise the uploader value stays as loaded.
        /// </summary>
        private HttpFileUploaderSettings LoadUploaderSettings(XmlNode httpFileUploaderNode)
        {
            var settings = new HttpFileUploaderSettings(httpFileUploaderNode);

            if (settings.WebRequestReadWriteTimeout <= TimeSpan.Zero &&
                WebRequestReadWriteTimeout > TimeSpan.Zero)
            {
                settings.WebRequestReadWriteTimeout = WebRequestReadWriteTimeout;
            }

            if (settings.WebRequestTimeout <= TimeSpan.Zero &&
                WebRequestTimeout > TimeSpan.Zero)
            {
                settings.WebRequestTimeout = WebRequestTimeout;
            }

            return settings;
        }

        /// <summary>
        /// Negative timeouts are clamped to zero; WebRequestRetryTimeout is not clamped here.
        /// </summary>
        private void Validate()
        {
            // adjust settings
            if (WebRequestTimeout < TimeSpan.Zero)
            {
                WebRequestTimeout = TimeSpan.Zero;
            }

            if (WebRequestReadWriteTimeout < TimeSpan.Zero)
            {
                WebRequestReadWriteTimeout = TimeSpan.Zero;
            }
        }

        /// <summary>
        /// Writes the settings to the log.
        /// </summary>
        private void Log()
        {
            UploaderSettings.WriteToLog();
        }


        /// <summary>
        /// The default is truncated to whole seconds before being written as text, e.g. 1.9 s
        /// becomes "1" and then 1 s.
        /// </summary>
        private static TimeSpan GetTimeSpan(XmlNode clientNode, string name, TimeSpan @default)
        {
            return
                TimeSpan.FromSeconds(
                    XmlConvert.ToInt32(clientNode.GetElementText(name, XmlConvert.ToString((int) @default.TotalSeconds))));
        }
        #endregion
    }
}
