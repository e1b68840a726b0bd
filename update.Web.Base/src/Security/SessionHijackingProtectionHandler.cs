/*
 * Detects a session being reused by another client by fingerprinting each request with an MD5 hash
 * of the client IP, the User-Agent, or both. The first call in a session stores the fingerprint in
 * session state, and later calls report any mismatch. The two flags choose what goes into the
 * fingerprint, so they must stay the same for a session's lifetime or later requests will
 * mismatch.
 */
namespace update.Web.Base.Security
{
    using System;
    using System.Linq;
    using System.Net;
    using System.Net.Sockets;
    using System.Security.Cryptography;
    using System.Text;
    using System.Web;

    public static class SessionHijackingProtectionHandler
    {
        public static bool IsPotentialSessionHijacking (bool validateClientIpAddress, bool validateClientUserAgentString)
        {
            if (!validateClientIpAddress && !validateClientUserAgentString) return false;

            var cx = HttpContext.Current;

            if (cx == null) return false;

            // Passing true lets an empty or loopback address fall back to the server's own
            // address.
            var clientIpAddress = validateClientIpAddress ? GetClientIpAddress(true) : String.Empty;
            var clientUserAgentString = (validateClientUserAgentString ? cx.Request.UserAgent : String.Empty) ?? String.Empty;

            // When the IP is checked but no address can be found, the request is flagged instead
            // of being hashed with an empty IP.
            if (validateClientIpAddress && String.IsNullOrWhiteSpace(clientIpAddress)) return true;

            // Compute a hash value using the remote IP address and User-Agent string.
            var securityHash = ComputeHash(clientIpAddress + clientUserAgentString);

            if (cx.Session["x-session-hijacking"] is string sessionSecurityHash && !String.IsNullOrEmpty(sessionSecurityHash)) {
                // Compare the hash value with the one currently stored in the session to detect illegitimate access
                return String.CompareOrdinal(sessionSecurityHash, securityHash) != 0;
            }

            // A missing or empty stored value is replaced, so the first checked request of a
            // session passes.
            cx.Session["x-session-hijacking"] = securityHash;

            return false;
        }
        private static string ComputeHash (string data)
        {
            using (var md5 = MD5.Create()) {
                return Convert.ToBase64String(md5.ComputeHash(Encoding.UTF8.GetBytes(data)));
            }
        }
        private static string GetClientIpAddress (bool getLan = false)
        {
            var ip = HttpContext.Current.Request.ServerVariables["REMOTE_ADDR"];

            if (String.IsNullOrEmpty(ip)) ip = HttpContext.Current.Request.UserHostAddress;

            // Loopback addresses are cleared and force the LAN lookup, so local requests resolve
            // to the machine's network address.
            if (String.IsNullOrWhiteSpace(ip) || ip.Trim() == "::1" || ip.Trim() == "127.0.0.1") {
                getLan = true;
                ip = String.Empty;
            }
            if (!getLan || !String.IsNullOrEmpty(ip)) return ip;

            var ipHost = Dns.GetHostName();
            var aiAddresses = Dns.GetHostEntry(ipHost).AddressList;

            try {
                // Takes the first IPv4 address, and if there is none, ip stays empty.
                var ipAddress = aiAddresses.Where(address => address.AddressFamily == AddressFamily.InterNetwork).FirstOrDefault();

                if (ipAddress != null) ip = ipAddress.ToString();
            }
            catch {
                // The fallbacks run in order: the first address of any family, then a second DNS
                // query, then the loopback literal.
                try {
                    ip = aiAddresses[0].ToString();
                }
                catch {
                    try {
                        aiAddresses = Dns.GetHostAddresses(ipHost);
                        ip = aiAddresses[0].ToString();
                    }
                    catch {
                        ip = "127.0.0.1";
                    }
                }
            }

            return ip;
        }
    }
}
