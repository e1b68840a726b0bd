/*
 * Checks whether the current principal may create, read, update, delete or copy configuration
 * data, by turning an entity type or a configuration id into a role name and testing the
 * principal's membership in it. Demand methods throw AccessDeniedException on refusal, while the
 * IsXxxAllowed methods answer with a bool. Checks only apply when a service locator, an
 * IPrincipalProvider and a principal with the designer authentication type are all present.
 * Otherwise Demand methods return quietly and IsXxxAllowed returns true. Overloads taking an
 * interface send the check to the config id path when ConfigId is zero or more, and to the type
 * path when the object is an EntityBase.
 */
using System;
using System.Globalization;
using update.Configuration.Contracts;
using update.Lib.Contracts.Exceptions;
using update.Lib.ComponentModel;
using System.Diagnostics.CodeAnalysis;

using update.Configuration.Entities;
using update.Lib.Extensions;
using update.Lib.Contracts.Services;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;
using System.Security.Principal;

namespace update.Configuration.Security
{
	[SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
	internal static class Permission
	{
		public const string Realm = "Designer:";
        /// <summary>
        /// Only principals whose Identity.AuthenticationType matches this exactly (ordinal,
        /// case-sensitive) are subject to role checks; any other authentication type passes
        /// unchecked.
        /// </summary>
        public const string DesignerAuthenticationType = "CRM.designer";

        public static void DemandCreateAccess(Type entityType)
        {
            DemandAccess(entityType, "Create");
        }

        public static void DemandCreateAccess(int configId)
        {
            DemandAccess(configId, "Create");
        }

        public static void DemandCreateAccess([NotNull] IConfigAndVerticalId configAndVerticalId)
        {
            DemandAccess(configAndVerticalId, "Create");
        }

        public static void DemandCreateAccess([NotNull] IConfigId config)
        {
            DemandAccess(config, "Create");
        }

        public static void DemandCreateAccess([NotNull] IVerticalId vertical)
        {
            DemandAccess(vertical, "Create");
        }

		public static bool IsCreateAccessAllowed(Type entityType)
		{
			return IsAccessAllowed(entityType, "Create");
		}
		
		public static void DemandReadAccess(Type entityType)
		{
			DemandAccess(entityType, "Read");
		}

        public static bool IsReadAccessAllowed(Type entityType)
		{
			return IsAccessAllowed(entityType, "Read");
		}

        public static void DemandUpdateAccess([NotNull] IConfigAndVerticalId entity) {
            DemandAccess(entity, "Update");
        }

        public static void DemandUpdateAccess(Type entityType)
		{
			DemandAccess(entityType, "Update");
		}

        public static void DemandUpdateAccess(IVerticalId vertical)
		{
			DemandAccess(vertical, "Update");
		}

        public static void DemandUpdateAccess(IConfigId config)
        {
            DemandAccess(config, "Update");
        }

		public static bool IsUpdateAccessAllowed(Type entityType)
		{
			return IsAccessAllowed(entityType, "Update");
		}

		public static void DemandDeleteAccess(Type entityType)
		{
			DemandAccess(entityType, "Delete");
		}

        public static void DemandDeleteAccess(IConfigAndVerticalId entity)
		{
			DemandAccess(entity, "Delete");
		}

        public static void DemandDeleteAccess(IVerticalId vertical)
		{
			DemandAccess(vertical, "Delete");
		}

        public static void DemandDeleteAccess(IConfigId config)
        {
            DemandAccess(config, "Delete");
        }

        public static void DemandDeleteAccess(int configId)
        {
            DemandAccess(configId, "Delete");
        }

		public static bool IsDeleteAccessAllowed(Type entityType)
		{
			return IsAccessAllowed(entityType, "Delete");
		}

		public static void DemandCopyAccess(Type entityType)
		{
			DemandAccess(entityType, "Copy");
		}

		public static bool IsCopyAccessAllowed(Type entityType)
		{
			return IsAccessAllowed(entityType, "Copy");
		}

		/// <summary>
		/// A null operation becomes "Read" further down, so for a type named Order this demands
		/// role "Entities/Order/Read", not "Entities/Order".
		/// </summary>
		public static void DemandAccess(Type entityType)
		{
			DemandAccess(entityType, null);
		}

		public static bool IsAccessAllowed(Type entityType)
		{
			return IsAccessAllowed(entityType, null);
		}

		/// <summary>
		/// Both checks can run, config first and then type, and either one can throw. An object
		/// with a negative ConfigId that is not an EntityBase passes without any check.
		/// </summary>
		private static void DemandAccess(IConfigAndVerticalId entity, string operation)
        {
            if (entity.ConfigId >= 0)
			    DemandAccess(entity.ConfigId, operation);
			int verticalId = entity.VerticalId;
            if (entity is EntityBase)
				DemandAccess(entity.GetType(), operation);
		}

		/// <summary>
		/// Only the type-based check applies here, and only for EntityBase instances; no role is
		/// built from the vertical.
		/// </summary>
		private static void DemandAccess(IVerticalId vertical, string operation)
		{
			int verticalId = vertical.VerticalId;
			if (vertical is EntityBase)
				DemandAccess(vertical.GetType(), operation);
		}

        private static void DemandAccess(IConfigId entity, string operation)
        {
            if (entity.ConfigId >= 0)
                DemandAccess(entity.ConfigId, operation);
            if (entity is EntityBase)
                DemandAccess(entity.GetType(), operation);
        }

        /// <summary>
        /// Negative ids are skipped. For configId 12 and "Update" the required role is
        /// "Config/12/Update", and ConfigIdToRole never returns null, so an authenticated designer
        /// principal must always hold that role.
        /// </summary>
        private static void DemandAccess(int configId, string operation)
        {
            if (configId < 0)
                return;
            IServiceLocator serviceLocator = ServiceManager.BestLocator;
            if (serviceLocator == null)
                return;
            IPrincipalProvider principalProvider = serviceLocator.TryGet<IPrincipalProvider>();
            if (principalProvider == null)
                return;
            IPrincipal principal = principalProvider.Principal;
            if (string.CompareOrdinal(principal.Identity.AuthenticationType, DesignerAuthenticationType) != 0)
                return;
            if (!principal.Identity.IsAuthenticated)
            {
                throw new AccessDeniedException(
                    string.Format(CultureInfo.InvariantCulture,
                                  "Operation '{0}' is not allowed for configuration '{1}'!", operation,
                                  ToConfigName(configId)));
            }
            var requiredRole = ConfigIdToRole(configId, operation);
            if (requiredRole != null && !principal.IsInRole(requiredRole))
            {
                throw new AccessDeniedException(
                    string.Format(CultureInfo.InvariantCulture,
                                  "Operation '{0}' is not allowed for configuration '{1}'!", operation,
                                  ToConfigName(configId)));
            }
        }

        /// <summary>
        /// Example: type Order with "Delete" requires "Entities/Order/Delete". An unauthenticated
        /// designer principal is refused before any role is looked at. A null entityType gives a
        /// null role, so an authenticated designer principal passes.
        /// </summary>
        public static void DemandAccess(Type entityType, string operation)
		{
			operation = operation ?? "Read";

			IServiceLocator serviceLocator = ServiceManager.BestLocator;
			if (serviceLocator == null)
				return;

			IPrincipalProvider principalProvider = serviceLocator.TryGet<IPrincipalProvider>();
			if (principalProvider == null)
				return;

			IPrincipal principal = principalProvider.Principal;
			if (string.CompareOrdinal(principal.Identity.AuthenticationType, DesignerAuthenticationType) != 0)
				return;

			if (!principal.Identity.IsAuthenticated)
			{
				throw new AccessDeniedException(
					string.Format(CultureInfo.InvariantCulture, "Operation '{0}' on entities of type '{1}' is not allowed for anonymous users!",
					operation,
					ToEntityName(entityType)));
			}

			var requiredRole = EntityTypeToRole(entityType,operation);
			if(requiredRole != null && !principal.IsInRole(requiredRole))
			{
				throw new AccessDeniedException(
					string.Format(CultureInfo.InvariantCulture, "Operation '{0}' is not allowed for entities of type '{1}'!",
					operation,
					ToEntityName(entityType)));
			}
		}

		/// <summary>
		/// Same decision path as DemandAccess(Type, string), but each early return gives true and
		/// each place that would throw gives false.
		/// </summary>
		private static bool IsAccessAllowed(Type entityType, string operation)
		{
			operation = operation ?? "Read";

			IServiceLocator serviceLocator = ServiceManager.BestLocator;
			if (serviceLocator == null)
				return true;

			IPrincipalProvider principalProvider = serviceLocator.TryGet<IPrincipalProvider>();
			if (principalProvider == null)
				return true;

			IPrincipal principal = principalProvider.Principal;
			if (string.CompareOrdinal(principal.Identity.AuthenticationType, DesignerAuthenticationType) != 0)
				return true;

			if (!principal.Identity.IsAuthenticated)
				return false;

			var requiredRole = EntityTypeToRole(entityType, operation);

			if (requiredRole != null && !principal.IsInRole(requiredRole))
				return false;

			return true;
		}

		[SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
		private static string ToEntityName(Type entityType)
		{
			return entityType.Name;
		}

		private static string ToConfigName(int configId)
		{
			return configId.ToString(CultureInfo.InvariantCulture);
		}

        /// <summary>
        /// Without an operation the role is "Entities/Order" for a type named Order; with "Copy" it
        /// is "Entities/Order/Copy".
        /// </summary>
        internal static string EntityTypeToRole(Type entityType, string operation = null)
	    {
	        if (entityType==null)
	            return null;
			if (null == operation)
				return "Entities/" + entityType.Name;
			return "Entities/" + entityType.Name + "/" + operation;
	    }

        /// <summary>
        /// Builds roles in the same shape as EntityTypeToRole: 5 gives "Config/5", and 5 with
        /// "Create" gives "Config/5/Create".
        /// </summary>
        internal static string ConfigIdToRole(int configId, string operation = null)
        {
			if (null == operation)
				return "Config/" + configId;
			return "Config/" + configId + "/" + operation;
        }
	}
}
