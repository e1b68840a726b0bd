/*
 * Helpers for offline synchronization: resolving configured paths against the application folder
 * and building authenticated HTTP GET requests. They also delete files without letting failures
 * escape and give the per-machine sync job key. A request's cookies come from the caller's
 * container or, when the client settings ask for it, from the launcher's cookie file, which
 * LoadCookies parses line by line.
 */
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Security;
using update.Lib;
using update.Lib.Contracts.Web.Http;
using update.Lib.Cryptography;
using update.Lib.Extensions;
using update.Lib.Logging;
using update.Web.Contracts.Offline;

namespace update.Web.Offline
{
    internal static class OfflineTools
    {
        /// <summary>
        /// The file is looked up one folder above the application base directory.
        /// </summary>
        private static string cookiesFilename = "launcher.cookies";

        /// <summary>
        /// Environment variables are expanded first. A relative result is rooted at the base
        /// directory, so "data" with child "x" becomes BaseDirectory\data\x. The directory is
        /// created only when createIfNecessary is set.
        /// </summary>
        public static string GenerateRootedPath(string relativePath, string childPath = null, bool createIfNecessary = false)
        {
            string result = Environment.ExpandEnvironmentVariables(relativePath);
            if (!Path.IsPathRooted(result))
            {
                result = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, result);
            }
            if (childPath != null)
            {
                result = Path.Combine(result, childPath);
            }
            if (createIfNecessary && !Directory.Exists(result))
            {
                Directory.CreateDirectory(result);
            }
            return result;
        }
        private static System.Net.CookieContainer LoadCookies(Uri uri)
        {
            Log.Current.Debug(LogFacilities.Offline, string.Format("LoadCookies('{0}')", uri.ToString()));

            try
            {
                var cookieContainer = new CookieContainer();

                string fullCookiesFilename = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..\\", cookiesFilename));
                Log.Current.Debug(LogFacilities.Offline, string.Format("LoadCookies(): Loading cookies from Launcher file '{0}'.", fullCookiesFilename));

                if (File.Exists(fullCookiesFilename))
                {
                    using (StreamReader reader = new StreamReader(fullCookiesFilename))
                    {
                        string line;
                        while ((line = reader.ReadLine()) != null)
                        {
                            const string equals = "=";
                            // The split is at the first "=", so a value may itself contain "=".
                            // Lines with no "=" or a leading "=" are skipped.
                            int posOfEquals = line.IndexOf(equals);
                            if (posOfEquals > 0)
                            {
                                string name = line.Substring(0, posOfEquals);
                                string value = line.Substring(posOfEquals + 1);
                                // Each cookie is bound to the request's host, so the container
                                // sends it to that server.
                                cookieContainer.Add(new Cookie(name, value) { Domain = uri.Host });
                            }
                        }
                        Log.Current.Debug(LogFacilities.Offline, string.Format("LoadCookies(): {0} cookies loaded.", cookieContainer.Count));
                        return cookieContainer;
                    }
                }
                else
                {
                    Log.Current.Debug(LogFacilities.Default, "LoadCookies(): File does not exist.");
                    // This throw is inside the try, so the catch below wraps it too. Every
                    // failure, a missing file included, reaches the caller as a
                    // BusinessLogicException with an inner WebException.
                    throw new update.Lib.Contracts.Exceptions.BusinessLogicException(ErrorUids.Default.CookiesWrong, "Cannot load cookies from Launcher.");
                }
            }
            catch (Exception ex)
            {
                throw new update.Lib.Contracts.Exceptions.BusinessLogicException(ErrorUids.Default.CookiesWrong, "Cannot load cookies from Launcher.", new WebException(ex.Message, ex));
            }
        }

        public static HttpWebRequest CreateHttpGetRequest(string url, ICredentials credentials, CookieContainer cookieContainer, IOfflineClientSettings clientSettings)
        {
            Uri serverUri = new Uri(url);

            var request = (HttpWebRequest)System.Net.WebRequest.Create(serverUri);
            request.Method = "GET";
            request.ContentType = "application/xml";
            request.Credentials = credentials;
            // Launcher cookies replace the given container completely; the two are never merged.
            if (clientSettings.GetCookiesFromLauncher)
            {
                request.CookieContainer = LoadCookies(serverUri);
            }
            else
            {
                request.CookieContainer = cookieContainer;
            }
            // A zero or negative timeout leaves the request's default in place. Positive values
            // are cast to int milliseconds.
            if (clientSettings.WebRequestReadWriteTimeout > TimeSpan.Zero)
            {
                request.ReadWriteTimeout = (int)clientSettings.WebRequestReadWriteTimeout.TotalMilliseconds;
            }
            if (clientSettings.WebRequestTimeout > TimeSpan.Zero)
            {
                request.Timeout = (int)clientSettings.WebRequestTimeout.TotalMilliseconds;
            }
            request.Headers.Add("x-version", "2");
            request.UserAgent = HttpHeaders.UserAgent;
            // A GET carries no body, so the length is set to 0.
            request.ContentLength = 0;
            // Credentials are sent with the request instead of waiting for a 401 challenge, and
            // mutual authentication is requested.
            request.PreAuthenticate = true;
            request.AuthenticationLevel = AuthenticationLevel.MutualAuthRequested;
            return request;
        }

        /// <summary>
        /// A file that does not exist is not an error. Any failure to delete is logged and never
        /// thrown, so the caller carries on.
        /// </summary>
        public static void DeleteFile(string fileName)
        {
            try
            {
                if (File.Exists(fileName))
                {
                    File.Delete(fileName);
                }
            }
            catch (Exception ex)
            {
                Log.Current.Error(
                    LogFacilities.Offline,
                    string.Format(CultureInfo.InvariantCulture, "Failed to delete file '{0}'. ", fileName),
                    ex);
            }
        }

        public static string SynchronizationJobKey()
        {
            // For example, machine "PC1" gives "OfflineSync_PC1", so each machine has its own job
            // key.
            return string.Format(CultureInfo.InvariantCulture, "OfflineSync_{0}", Environment.MachineName);
        }
    }
}
