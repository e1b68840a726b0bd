/*
 * Holds the HSTS flag that GlobalSettings fills from the web security settings section.
 */
namespace update.Lib.Settings
{
    public class DefaultWebSecuritySettingsProvider : IWebSecuritySettingsProvider
    {
        public bool DisableHsts { get; set; }
    }
}
