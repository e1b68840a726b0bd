/*
 * Loads the ChannelEndpoint section once per process from the application's settings manager, and
 * falls back to defaults, with method-type protection left on, when there is no manager or no
 * settings.
 */
namespace update.Web.Base.Settings
{
    using Lib.ComponentModel;
    using Lib.Extensions;
    using Lib.Settings;

    [Setting (Section = "update.web.base/ChannelEndpoint")]
    public class ChannelEndpointSettings
    {
        private static ChannelEndpointSettings _settings;

        public bool DisableHttpMethodTypeProtection { get; set; }

        internal static ChannelEndpointSettings Settings
        {
            get
            {
                // Double-checked locking: the unlocked read skips the lock after the first load,
                // and the re-check inside the lock stops two threads from both loading.
                var result = _settings;

                if (result != null) return result;
                lock (typeof(ChannelEndpointSettings)) {
                    if (_settings != null) return _settings;
                    var application = Application.Current;

                    result = application.TryGet<ISettingsManager>()?.GetSettings<ChannelEndpointSettings>(application, null);
                    if (result == null) result = new ChannelEndpointSettings();
                    _settings = result;
                }

                return result;
            }
        }
    }
}
