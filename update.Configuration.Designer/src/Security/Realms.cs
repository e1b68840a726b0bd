/*
 * Builds and splits realm-qualified user names of the form realm:name, and finds or creates a
 * login for a Windows identity. A Windows login is looked up by its windows:-prefixed name. If no
 * login exists and the identity is neither guest nor system, a new login copies its settings from
 * the login stored for one of the user's Windows groups. Both steps use one LoginDao bound to a
 * connection that is opened for the call.
 */
using System;
using System.Linq;
using System.Security.Principal;

using update.Configuration.Dao;
using update.Configuration.Data;
using update.Configuration.Entities;

namespace update.Configuration.Designer.Security
{
    internal static class Realms
    {
        public const string Windows = "windows";
        public const string Crm = "crm";
        public const char RealmSeparatorChar = ':';

        public static bool HasRealm(string name)
        {
            // IndexOf > 0 requires at least one character before the separator, so ":x" has no
            // realm while "crm:x" does.
            return !String.IsNullOrEmpty(name) && name.IndexOf(RealmSeparatorChar) > 0;
        }

        public static string BuildUserName(string realm, string name)
        {
            return realm + RealmSeparatorChar + name;
        }

        public static string GetUserName(string nameWithRealm)
        {
            if (String.IsNullOrEmpty(nameWithRealm))
                return nameWithRealm;

            var idx = nameWithRealm.IndexOf(RealmSeparatorChar);
            // Splits at the first separator only, so "windows:a:b" yields "a:b"; a name without a
            // separator comes back unchanged.
            return idx < 0 ? nameWithRealm : nameWithRealm.Substring(idx + 1);
        }
    }

    internal static class WindowsRealm
    {
        public static Login ReadOrCreateLogin(WindowsIdentity identity)
        {
            var loginName = Realms.BuildUserName(Realms.Windows, identity.Name);

            using (var dbCon = Database.OpenConnection())
            {
                var dao = new LoginDao { Connection = dbCon };

                var existingLogin = dao.ReadByName(loginName);
                if (existingLogin != null)
                    return existingLogin;

                // Guest and system identities are given a login only if one already exists under
                // their name.
                if (identity.IsGuest)
                    return null;

                if (identity.IsSystem)
                    return null;

                // create a new login based on the login of the user group
                var userGroupLogin = FindGroup(dao, identity);
                if (userGroupLogin == null)
                    return null;

                // A freshly generated hash replaces the password, while the config, vertical, mode
                // and group settings are copied from the group login.
                var login = new Login
                {
                    Name = loginName,
                    Password = Passwords.GenerateHash(),
                    AllowConfigId = userGroupLogin.AllowConfigId,
                    AllowVerticalId = userGroupLogin.AllowVerticalId,
                    ConfigMode = userGroupLogin.ConfigMode,
                    UserGroup = userGroupLogin.UserGroup,
                };
                dao.Create(login);

                return login;
            }
        }

        private static Login FindGroup(LoginDao dao, WindowsIdentity identity)
        {
            var groups = identity.Groups;
            if (groups == null)
                return null;

            // Only groups that can be translated to NTAccount are kept. Each is mapped to a
            // windows:-prefixed name and looked up as a login, and groups with no stored login
            // drop out.
            var userGroupLogins = groups
                .Where(groupIdentity => groupIdentity.IsValidTargetType(typeof(NTAccount)))
                .Select(groupIdentity => groupIdentity.Translate(typeof(NTAccount)) as NTAccount)
                .Select(groupName => Realms.BuildUserName(Realms.Windows, groupName.Value))
                .Select(dao.ReadByName)
                .Where(login => login != null)
                .ToList();

            // the best matching user group login is the one with the lowest password
            // as it is most unlikely that it has been customized for administration
            return userGroupLogins.OrderBy(l => l.Password).FirstOrDefault();
        }
    }
}
