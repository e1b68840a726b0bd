/*
 * Resolves, for a process or role id, the flat set of member nodes reachable through group links,
 * keyed by name, and memoizes each answer. Init loads the entities, appends any TestProcesses and
 * indexes them by id. GetProcessMembers and GetRoleMembers then call GetMemberships, which
 * recurses through child links under one lock and merges read-only flags so that a writable path
 * to a member wins over a read-only one. Calls made before Init return null, and calls after
 * disposal throw.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using update.Configuration.Entities;
using update.Configuration.Lib;
using update.Lib.Extensions;
using update.Lib.Collections;
using update.Lib.Logging;

namespace update.Configuration.Caches
{
    internal sealed class CrmProcessCache : EntityCache<Entities.CrmProcess>
    {
        /// <summary>
        /// Memoized results per process id. A null value means the id is unknown or resolved to no
        /// members, so later calls return null without recomputing.
        /// </summary>
        private readonly LockedDictionary<int, IDictionary<string, CrmProcessTreeNode>> _processMemberships;
        /// <summary>
        /// Null until Init runs BuildProcesses, and GetMemberships returns null while it is null.
        /// </summary>
        private IDictionary<int, Entities.CrmProcess> _nodesById;

        /// <summary>
        /// Static, so it is shared by every instance. When set, its processes are appended to
        /// Entities on each Init before the id index is built.
        /// </summary>
        public static IList<Entities.CrmProcess> TestProcesses { get; set; }

        /// <summary>
        /// Gets the crm process cache of the current configuration.
        /// </summary>
        /// <value>The CrmProcessConfigurations config entity cache.</value>
        public static CrmProcessCache Current
        {
            get { return ConfigurationApplication.Current.GetEntityCache<Entities.CrmProcess, CrmProcessCache>(); }
        }

        public CrmProcessCache()
        {
            _processMemberships = new LockedDictionary<int, IDictionary<string, CrmProcessTreeNode>>();
        }

        /// <summary>
        /// Init the entity cache.
        /// </summary>
        /// <param name="config">External configuration loader.</param>
        public override void Init(Configuration config)
        {
            base.Init(config);

            // Added before BuildProcesses so that test processes are indexed and can be linked as
            // children; an id already present is logged and replaced.
            if(TestProcesses != null)
                Entities.AddRange(TestProcesses);

            BuildProcesses(Entities);
        }

        protected override void Dispose(bool isDisposing)
        {
            // Only an explicit Dispose releases the membership dictionary, and GetMemberships
            // checks IsDisposed before any lookup.
            if(isDisposing)
                _processMemberships.Dispose();

            base.Dispose(isDisposing);
        }

        public IDictionary<string, CrmProcessTreeNode> GetProcessMembers(int processId)
        {
            return GetMemberships(processId, CrmProcessType.Process);
        }

        public IDictionary<string, CrmProcessTreeNode> GetRoleMembers(int processId)
        {
            return GetMemberships(processId, CrmProcessType.Role);
        }

        /// <summary>
        /// Returns the members of the given type for processId, or null. A non-virtual process
        /// contributes itself as a writable node, and a group adds the members of each linked
        /// child, resolved recursively with the same type.
        /// </summary>
        private IDictionary<string, CrmProcessTreeNode> GetMemberships(int processId, CrmProcessType type)
        {
            if (IsDisposed)
                throw new ObjectDisposedException("CrmProcessCache");

            if(_nodesById == null)
                return null;

            Entities.CrmProcess known;
            // Early exit for a known id of the other type. This result is not cached, so cache
            // entries are only built for the matching type.
            if(_nodesById.TryGetValue(processId, out known) && known.ProcessType != type)
                return null;

            IDictionary<string, CrmProcessTreeNode> result;
            if (_processMemberships.TryGetValue(processId, out result))
                return result;

            // Double-checked: the unlocked lookup serves cached hits, and the second lookup inside
            // the lock stops two threads from building and adding the same id. The recursive calls
            // below take the same lock again on the same thread, which Monitor allows.
            lock (_processMemberships)
            {
                if (_processMemberships.TryGetValue(processId, out result))
                    return result;

                result = new SortedList<string, CrmProcessTreeNode>();

                Entities.CrmProcess process;
                if(!_nodesById.TryGetValue(processId, out process))
                {
                    // Unknown ids are cached as null, so repeated lookups through a dangling child
                    // link skip the rebuild.
                    _processMemberships.Add(processId, null);
                    return null;
                }

                if(process.ProcessType != type)
                    return null;

                // Virtual processes act only as containers: they pass on their children's members
                // but are not members themselves.
                if(!process.IsVirtual && process.ProcessType == type)
                {
                    result.Add(process.Name, new CrmProcessTreeNode
                        {
                            Name = process.Name,
                            CrmProcessType = process.ProcessType,
                            IsReadOnly = false,
                            DisplayName = process.DisplayName
                        });
                }

                if(process.IsGroup && process.Children != null)
                {
                    foreach (var link in process.Children)
                    {
                        // A read-only link makes everything reached through it read-only for this
                        // group.
                        bool nodeReadOnly = link.IsReadOnly;

                        var childNodes = GetMemberships(link.LinkedProcessId, type);
                        if(childNodes == null)
                            continue;
                        
                        foreach(var linkedProcess in childNodes)
                        {
                            CrmProcessTreeNode existingMember;
                            if(result.TryGetValue(linkedProcess.Key, out existingMember))
                            {
                                // A member already present is upgraded only when this link is
                                // writable, the stored node is read-only and the incoming node is
                                // writable. For example, X read-only via link A and then writable
                                // via link B ends up as B's writable node; in the reverse order
                                // the writable node is kept.
                                if(!nodeReadOnly && existingMember.IsReadOnly && !linkedProcess.Value.IsReadOnly)
                                    result[linkedProcess.Key] = linkedProcess.Value;
                                continue;
                            }

                            // The child's node is shared as is when the link is writable or the
                            // node is already read-only. Otherwise a read-only copy is added, so
                            // the child's cached result is not changed.
                            if(!nodeReadOnly || linkedProcess.Value.IsReadOnly)
                            {
                                result.Add(linkedProcess.Key, linkedProcess.Value);
                            }
                            else
                            {
                                result.Add(linkedProcess.Key, new CrmProcessTreeNode
                                    {
                                        Name = linkedProcess.Key,                                        
                                        CrmProcessType = linkedProcess.Value.CrmProcessType,
                                        IsReadOnly = true,
                                        DisplayName = linkedProcess.Value.DisplayName
                                    });
                            }
                        }
                    }
                }

                // Empty results are stored as null, so callers get null both for unknown ids and
                // for processes with no members.
                if(result.Count == 0)
                    result = null;

                _processMemberships.Add(processId, result);
            }
            return result;
        }

        private void BuildProcesses(IEnumerable<Entities.CrmProcess> processes)
        {
            // Rebuilt from scratch on each call. A duplicate id is logged, and the later process
            // replaces the earlier one.
            _nodesById = new Dictionary<int, Entities.CrmProcess>();

            foreach (var process in processes)
            {
                var id = process.Id;
                if (_nodesById.ContainsKey(id))
                    Log.Current.Warning(LogFacilities.Default, String.Format(CultureInfo.InvariantCulture, "Process id '{0}' exists more than once.", process.Name));

                _nodesById[id] = process;
            }
        }
    }
}
