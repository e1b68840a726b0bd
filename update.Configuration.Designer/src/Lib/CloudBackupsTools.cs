/*
 * Keeps a cloud-backup auth token in the designer session cache under one fixed key, and resolves
 * the on-demand service address from application settings. GetToken succeeds only after SaveToken
 * has stored a non-empty token in the cache of the current session.
 */
using System;
using update.Lib.ComponentModel;

namespace update.Configuration.Designer.Lib
{
    public static class CloudBackupsTools
    {
        private const string TokenKey = "CloudBackupAuthToken";

        public static Uri GetOnDemandServiceUri()
        {
            var endpoint = Application.OnDemandServiceEndpoint;
            if (string.IsNullOrEmpty(endpoint))
            {
                throw new ArgumentException("OnDemandServiceEndpoint is empty");
            }
            return new Uri(endpoint);
        }

        public static void SaveToken(IDesignerSession session, string token)
        {
            // Invalidating first means that a null or empty token clears any earlier token instead
            // of leaving it cached.
            session.Cache.Invalidate(TokenKey);
            if (!string.IsNullOrEmpty(token))
            {
                session.Cache.Put(TokenKey, token);
            }
        }

        public static string GetToken()
        {
            string token = string.Empty;
            if (DesignerSession.Current.Cache.TryGet(TokenKey, out token) && !string.IsNullOrEmpty(token))
            {
                return token;
            }
            throw new ArgumentException("Failed to get auth token. Try to refresh page.");
        }
    }
}
