/*
 * Helpers for configuration entities. One finds an entity's process state through the process
 * cache and a process provider. The other sorts entities by name and config id, then keeps one
 * entity per name.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using update.Configuration.Caches;
using update.Configuration.Contracts;
using update.Configuration.Entities;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Lib.Logging;

namespace update.Configuration.Extensions
{
    internal static class EntityExtensions
    {
        public static ProcessState GetEntityState(this IEntity entity, IServiceLocator services)
        {
            if (entity == null)
                return ProcessState.NoneOrNegative;

            var process = entity as IHasProcessId;
            // An entity with no process id or a negative one counts as active. So does one with no
            // provider or no cached process tree.
            if (process == null || process.ProcessId < 0)
                return ProcessState.Active;

            var provider = services.TryGet<ICrmProcessProvider>();
            if (provider == null)
                return ProcessState.Active;

            var processTree = CrmProcessCache.Current.GetProcessMembers(process.ProcessId);
            if (processTree == null)
                return ProcessState.Active;

            // The log context is built only when diagnostic process logging is on; otherwise null
            // is passed to the provider.
            var logContext = !Log.Current.IsLogged(LogFacilities.Processes, LogLevel.Diagnostic) ? null :
                String.Format(CultureInfo.InvariantCulture, "{0}:{1}:{2}", entity.GetType().Name, entity.Name, entity.SubName);

            return provider.GetProcessState(processTree.Keys, logContext);
        }

        public static IEnumerable<IEntity> SortDistinctHierarchical([NotNull] this IEnumerable<IEntity> entities)
        {
            // Input that ToListOrNull does not return as a List is returned as given, neither
            // sorted nor made distinct.
            var list = entities.ToListOrNull() as List<IEntity>;
            if (list == null)
                return entities;

            // sort by name, then by configuration id
            list.Sort((a, b) =>
            {
                var result = string.Compare(a.Name, b.Name, StringComparison.Ordinal);
                if (result != 0)
                    return result;

                // Entities with the same name are ordered by ascending config id, so with config
                // ids 3 and 1 the one with id 1 comes first.
                if (a.ConfigId < b.ConfigId)
                    return -1;

                return a.ConfigId > b.ConfigId ? 1 : 0;
            });

            return list.DistinctLastWins(a => a.Name, StringComparer.OrdinalIgnoreCase);
        }
    }
}
