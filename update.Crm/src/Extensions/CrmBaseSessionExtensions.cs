/*
 * Convenience overloads that forward to the session's four-argument Login, passing a null
 * password, LanguageUid.Invalid and default options where not given. They also provide a check
 * whether the session is already authenticated as a given login name.
 */
using System;
using update.Crm.Contracts;
using update.Lib.Contracts;

namespace update.Crm.Extensions
{
    public static class CrmBaseSessionExtensions
    {
        public static void Login(this ICrmBaseSession session, string loginName, LoginOptions options = LoginOptions.Default)
        {
            session.Login(loginName, null, LanguageUid.Invalid, options);
        }

        public static void Login(this ICrmBaseSession session, string loginName, string password)
        {
            session.Login(loginName, password, LanguageUid.Invalid, LoginOptions.Default);
        }

        public static bool IsUserAuthenticated(this ICrmBaseSession session, string loginName)
        {
            // Session ist entweder noch nicht angemeldet oder aber ein anderer Benutzer ist angemeldet
            if (!session.IsAuthenticated()) return false;

            // The comparison uses the current culture and ignores case, so "Admin" and "admin"
            // count as the same user.
            return String.Compare(session.User.LoginName, loginName, StringComparison.CurrentCultureIgnoreCase) == 0;
        }

    }
}
