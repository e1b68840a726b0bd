/*
 * Gathers access checks for the designer. Object, method and role queries are passed straight to
 * the library's Permission class, while the page check works from the current request. The page
 * check reads the principal from the session services and skips all checks when no principal
 * provider is registered. It then requires an authenticated identity and a role named after the
 * requested file, and the login administration page also needs a setting to be enabled.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Security;
using System.Security.Principal;

using update.Configuration.Designer.Lib;
using update.Configuration.Designer.Pages;
using update.Configuration.Entities;
using update.Lib.Contracts.Exceptions;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Lib.Security;

namespace update.Configuration.Designer.Security
{
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    internal static class Permission
    {
        public static void DemandAccess(object instance)
        {
            update.Lib.Security.Permission.DemandRoles(instance);
        }

        public static void DemandAccess(MethodInfo method)
        {
            update.Lib.Security.Permission.DemandRoles(method);
        }

        public static void DemandAccess(DesignerPage designerPage)
        {
            var principalProvider = designerPage.Session.Services.TryGet<IPrincipalProvider>();
            if (principalProvider == null)
                return;

            var principal = principalProvider.Principal;

            // Only the file name counts, so a request for /a/b/Forms.aspx demands the role
            // Pages/Forms.aspx.
            var fileName = new FileInfo(designerPage.Request.Url.LocalPath).Name;
            // Anonymous users are rejected before the role check, so they get a separate message.
            if (!principal.Identity.IsAuthenticated)
                throw new AccessDeniedException(String.Format(
                    CultureInfo.InvariantCulture,
                    "Access to page '{0}' is denied for anonymous users!",
                    fileName));

            if (!principal.IsInRole("Pages/" + fileName))
                throw new AccessDeniedException(String.Format(
                    CultureInfo.InvariantCulture,
                    "Access to page '{0}' has been denied!",
                    fileName));

            // Even a user holding the Pages/ role is refused the Logins page unless the
            // SuperUserCanAdministrateAuthentication setting is on.
            if (designerPage is Logins && !Settings.SuperUserCanAdministrateAuthentication)
                throw new AccessDeniedException("You are not authorized to administrate CRM.designer user accounts.");
        }

        public static IEnumerable<KeyValuePair<string, bool>> AreAllowed(IEnumerable<string> roles)
        {
            return update.Lib.Security.Permission.AreAllowed(roles);
        }
    }
}
