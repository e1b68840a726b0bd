/*
 * Resolves info-area services from a service locator and starts read and find commands on them. A
 * lookup first asks the locator. On a miss, it walks up the container parents to the first one
 * with the info-area scope, then creates a generic InfoAreaServiceBase and stores it there, so
 * later lookups that reach that container find the same instance.
 */
using System;
using update.Crm.Contracts;
using update.Crm.Contracts.Data;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.InfoAreaServices;
using update.Lib;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;

namespace update.Crm.Extensions
{
    public static class ServiceLocatorExtensions
    {
        [NotNull]
        public static IInfoAreaService GetInfoAreaService(this IServiceLocator services, [NotNull] string infoAreaIdOrAlias)
        {
            if (infoAreaIdOrAlias == null) throw new ArgumentNullException("infoAreaIdOrAlias");

            // Create the service-ID
            ServiceId id = infoAreaIdOrAlias.InfoAreaToServiceId();

            // Try to get the service from the locator
            IInfoAreaService result = services.TryGet<IInfoAreaService>(id);
            if (result != null) return result;

            // Else create it in the next session-level service-container

            // Check if we are on the session-level
            IServiceContainer sessionContainer = (IServiceContainer)services;
            // The cast above throws InvalidCastException if the locator is not a container. The
            // loop starts at the locator itself, so the locator counts when it has the scope.
            while (sessionContainer != null && !sessionContainer.HasScope(InfoAreaServiceBase.Scope))
                sessionContainer = sessionContainer.Parent;

            if (sessionContainer == null)
                throw new InvalidOperationException("Failed to get info area service! 'GetInfoAreaService' is allowed on the session-level(!) service container only.");

            // Locking on the container and checking again means concurrent first requests for the
            // same id create only one instance.
            lock (sessionContainer)
            {
                // Check if service was created while we were waiting for the lock
                result = sessionContainer.TryGet<IInfoAreaService>(id);
                if (result != null) return result;

                result = new InfoAreaServiceBase(sessionContainer, infoAreaIdOrAlias);
                sessionContainer.Set(new Service { Id = id, Instance = result, Scope = InfoAreaServiceBase.Scope, OwnedBy = default(ServiceOwnership) });
            }

            return result;
        }

        /// <summary>
        /// The cast throws InvalidCastException when the resolved service does not implement T.
        /// </summary>
        public static T GetInfoAreaService<T>(this IServiceLocator services, string objectName) where T : IInfoAreaService
        {
            // Expicit cast requiered to enable casting from interface to interface
            return (T) ((IInfoAreaService)services.GetInfoAreaService(objectName));
        }

        public static IReadCommand From(this IServiceLocator services, RecordUid uid)
        {
            // The read command is tied to the record's info area and preset to its record id.
            IReadCommand command = services.GetInfoAreaService(uid.InfoAreaId).CreateCommand<IReadCommand>();
            command.RecordId = uid.RecordId;
            return command;
        }

        public static IFindCommand FromInfoArea(this IServiceLocator services, string infoAreaId)
        {
            Requires.NotNull(infoAreaId, "infoAreaId");
            return services.GetInfoAreaService(infoAreaId).CreateCommand<IFindCommand>();
        }
    }
}
