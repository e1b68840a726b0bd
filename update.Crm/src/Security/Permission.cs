using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Security.Principal;
using update.Crm.Contracts.Services;
using update.Crm.Core.Contracts;
using update.Lib.ComponentModel;
using update.Lib.Contracts.Exceptions;
using update.Lib.Extensions;

namespace update.Crm.Security
{
    /// <summary>
    /// There is no distinction between resource, operator, action or other kind of permissions. 
    /// There is only one type of permission - whether user is allowed to use an application.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix", Justification="With all due respect ... we really want to call this class 'Permission'!")]
    public static class Permission
    {
        /// <summary>
        /// Also used as the authentication type of the anonymous principal.
        /// </summary>
        internal const string Realm = "Crm";

        private static readonly IPrincipal _anonymousPrincipal = new Anonymous();

        /// <summary>
        /// Stands in for an unauthenticated user: it is its own identity, has no roles and never
        /// counts as authenticated.
        /// </summary>
        private class Anonymous : IPrincipal, IIdentity
        {
            public bool IsInRole(string role)
            {
                return false;
            }

            public IIdentity Identity
            {
                get { return this; }
            }

            /// <summary>
            /// Gets the name.
            /// </summary>
            /// <value>
            /// The name.
            /// </value>
            public string Name
            {
                get { return "Default"; }
            }

            /// <summary>
            /// Gets the type of the authentication.
            /// </summary>
            /// <value>
            /// The type of the authentication.
            /// </value>
            public string AuthenticationType
            {
                get { return Realm; }
            }

            /// <summary>
            /// Gets a value indicating whether this instance is authenticated.
            /// </summary>
            /// <value>
            /// <c>true</c> if this instance is authenticated; otherwise, <c>false</c>.
            /// </value>
            public bool IsAuthenticated
            {
                get { return false; }
            }
        }

        internal static IPrincipal AnonymousPrincipal { get { return _anonymousPrincipal; } }

        /// <summary>
        /// Tries the demand.
        /// </summary>
        /// <param name="applicationType">Type of the application.</param>
        /// <returns><see langword="true"/> if successfull, otherwise <see langword="false"/>.</returns>
        public static bool TryDemand(ApplicationType applicationType)
        {
            // With no security service registered in the current session, every application is
            // allowed.
            var securityService = Session.Current.TryGet<ISecurityService>();

            return securityService == null || securityService.IsAllowedToUse(applicationType);
        }

        /// <summary>
        /// Demands the specified application type.
        /// </summary>
        /// <param name="applicationType">Type of the application.</param>
        public static void Demand(ApplicationType applicationType)
        {
            // Throws AccessDeniedException instead of returning false, for callers that must stop
            // when access is denied.
            if (!TryDemand(applicationType))
                throw new AccessDeniedException(string.Format(CultureInfo.InvariantCulture, "Access to application '{0}' has been denied.", applicationType));
        }
    }
}
