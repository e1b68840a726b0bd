using System.Globalization;
using update.Lib.Contracts.Web.Http;
using update.Lib.Logging;

namespace update.Lib.Web.Extensions
{
    /// <summary>
    ///     Extension methods for interface <see cref="IHttpFileUploaderSettings" />.
    /// </summary>
    public static class HttpFileUploaderSettingsExtensions
    {
        /// <summary>
        ///     Writes a diagnostic debug log entry about the values of these settings.
        /// </summary>
        public static void WriteToLog(this IHttpFileUploaderSettings settings)
        {
            // Only the authentication mode is logged; other settings are not written.
            Log.Current.Debug(LogFacilities.Http, string.Format(CultureInfo.InvariantCulture,
                "HttpFileUploader.AuthenticationMode is set to '{0}'.", settings.AuthenticationMode));
        }
    }
}
