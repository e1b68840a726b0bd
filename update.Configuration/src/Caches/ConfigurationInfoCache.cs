/*
 * Caches configuration records and works out, for a configuration id and a set of role names, the
 * ordered list of configuration ids to consult. Init loads all records, adds any
 * TestConfigurationInfos and links each record to its parent and children. Lookups of ids that are
 * not cached fall back to the database or XML storage. On its first call, GetParentIds builds a
 * map on each parent from role name to a process-bound child configuration. It then walks up the
 * parent chain and adds the chains of the alternatives that match the caller's roles before each
 * level's own id.
 */
namespace update.Configuration.Caches
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using Entities;
    using update.Lib;
    using update.Lib.Extensions;

    internal class ConfigurationInfoCache : EntityCache<ConfigurationInfo>
    {
        /// <summary>
        /// Returned for id -10 by TryGetConfigurationInfo before the cache or any storage is
        /// consulted.
        /// </summary>
        private static readonly ConfigurationInfo _dummyConfigurationInfo =
            new ConfigurationInfo
            {
                Id = -10,
                ConfigId = -10,
                Name = "UPDATE_DUMMY",
                Description = "A dummy configuration for accessing configuration independent configuration units."
            };

        /// <summary>
        /// Set by AssertAlternatives before it builds, so the builder runs at most once for this
        /// cache instance.
        /// </summary>
        private bool _alternativesAreBuilt;

        /// <summary>
        /// Resolved through ConfigurationApplication.Current on every access rather than held in a
        /// field here.
        /// </summary>
        public static ConfigurationInfoCache Current
        {
            get
            {
                return ConfigurationApplication.Current.GetEntityCache<ConfigurationInfo, ConfigurationInfoCache>();
            }
        }

        /// <summary>
        /// When set before Init, these records are built and added on top of the ones read for the
        /// configuration.
        /// </summary>
        public static IList<ConfigurationInfo> TestConfigurationInfos
        {
            get;
            set;
        }

        /// <summary>
        /// Lookup order is the dummy id, then the cached Entities, then the storage chosen by
        /// Settings. A record read from storage is not added to Entities, so the same id is read
        /// again on the next call. Its Parent is linked only when the parent is already cached, and
        /// it is not added to that parent's Children.
        /// </summary>
        public bool TryGetConfigurationInfo(int configId, out ConfigurationInfo entity)
        {
            if (configId == -10)
            {
                entity = _dummyConfigurationInfo;
                return true;
            }

            if (this.Entities.TryGetById(configId, out entity))
            {
                return true;
            }

            // The database wins when both settings are on; with neither, entity keeps the value
            // from the failed cache lookup.
            if (Settings.Current.ConfigurationFromDatabase)
            {
                entity = Dao.DaoTools.ReadById<ConfigurationInfo>(null, configId);
            }
            else if (Settings.Current.ConfigurationFromXmlStorage)
            {
                entity = XmlCache.GetConfigurationInfo(configId);
            }

            if (entity == null)
            {
                return false;
            }

            // A ParentId below zero marks a root, the same test that BuildChildren and the
            // alternatives builder use.
            if (entity.ParentId >= 0)
            {
                Assumes.IsFalse(ConfigurationIds.IsUserConfigurationId(entity.ParentId), "A parent configuration must not be a user configuration.");
                ConfigurationInfo parent;
                if (this.Entities.TryGetById(entity.ParentId, out parent))
                {
                    entity.Parent = parent;
                }
            }

            return true;
        }

        /// <summary>
        /// Throws ArgumentException for an id that cannot be resolved. For each level from the
        /// configuration up to its root, the ids of the matching alternatives and their ancestors
        /// go in first, then the level's own ConfigId, all through AddOrMoveToEnd. With chain 5
        /// -&gt; 2 -&gt; 1 and no alternatives the result is [5, 2, 1]. Alternatives exist only for
        /// records that were cached and linked when AssertAlternatives first ran.
        /// </summary>
        public IList<int> GetParentIds(int configId, ICollection<string> roleNames)
        {
            AssertAlternatives();
            ConfigurationInfo entity;
            if (!TryGetConfigurationInfo(configId, out entity))
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Invalid/unknown configuration id {0}.", configId));
            }

            List<int> list = new List<int>();
            // Follows Parent links, so a record whose parent was not cached ends the walk at
            // itself.
            for (ConfigurationInfo info = entity; info != null; info = info.Parent)
            {
                AddAlternatives(info, roleNames, list);
                list.AddOrMoveToEnd(info.ConfigId);
            }

            return list;
        }

        /// <summary>
        /// Fills AlternativesByRoleName. A configuration bound to a process (ProcessId &gt;= 0)
        /// that has a parent becomes its parent's alternative under the name of every role that the
        /// resolver returns for that process.
        /// </summary>
        class AlternativesBuilder
        {
            private readonly Func<int, IDictionary<string, CrmProcessTreeNode>> _roleResolver;

            public AlternativesBuilder(Func<int, IDictionary<string, CrmProcessTreeNode>> processResolver)
            {
                _roleResolver = processResolver;
            }

            /// <summary>
            /// Starts only from roots (ParentId &lt; 0) and reaches the rest through Children, so
            /// records that BuildChildren did not link are never visited.
            /// </summary>
            public void Build(IEnumerable<ConfigurationInfo> infos)
            {
                foreach (ConfigurationInfo info in Enumerable.Where(infos, c => c.ParentId < 0))
                {
                    BuildAlternatives(info);
                }
            }

            private void BuildAlternatives(ConfigurationInfo info)
            {
                // Depth-first over Children. Among siblings, the one visited first keeps a role
                // name on their shared parent, because AddAlternative ignores later entries.
                if (info.Children != null)
                {
                    foreach (var child in info.Children)
                    {
                        BuildAlternatives(child);
                    }
                }

                if (info.ProcessId < 0 || info.Parent == null)
                {
                    return;
                }

                // The resolver may return null, and then no alternative is registered for this
                // record.
                IDictionary<string, CrmProcessTreeNode> map = _roleResolver(info.ProcessId);
                if (map != null)
                {
                    AddAlternatives(info, map.Values);
                }
            }

            private static void AddAlternatives(ConfigurationInfo info, IEnumerable<CrmProcessTreeNode> roles)
            {
                // The target is the record's Parent; every role of the process points that parent
                // back at this record.
                ConfigurationInfo child = info.Parent;
                foreach (CrmProcessTreeNode role in roles)
                {
                    AddAlternative(child, role.Name, info);
                }
            }

            private static void AddAlternative(ConfigurationInfo target, string roleName, ConfigurationInfo alternative)
            {
                if (target.AlternativesByRoleName == null)
                {
                    target.AlternativesByRoleName = new Dictionary<string, ConfigurationInfo>();
                }

                if (target.AlternativesByRoleName.ContainsKey(roleName))
                {
                    // Already added. This can happen because of case-sensitity.
                    return;
                }

                // Later records with the same role name for this target never reach this line, so
                // the first registration stays.
                target.AlternativesByRoleName[roleName] = alternative;
            }
        }

        /// <summary>
        /// base.Init must run first because it creates Entities and loads the records. It also
        /// throws on a second call, so BuildChildren never links the same children twice. Test
        /// records are built into a separate collection and merged before linking, so they take
        /// part in parent and child links.
        /// </summary>
        public override void Init(Configuration config)
        {
            base.Init(config);
            IEntityCollection<ConfigurationInfo> col = EntityCollection.Create<ConfigurationInfo>();
            if (TestConfigurationInfos != null)
            {
                col.Build(config, TestConfigurationInfos);
            }

            this.Entities.AddRange(col);
            BuildChildren();
        }

        /// <summary>
        /// Called lazily from GetParentIds rather than from Init. Role members come from
        /// CrmProcessCache.Current, so that cache has to be reachable at the first call.
        /// </summary>
        public void AssertAlternatives()
        {
            if (_alternativesAreBuilt)
            {
                return;
            }

            _alternativesAreBuilt = true;
            AlternativesBuilder builder = new AlternativesBuilder(CrmProcessCache.Current.GetRoleMembers);
            builder.Build(this.Entities);
        }

        /// <summary>
        /// Links each non-root record to its cached parent; a record whose parent id is not in
        /// Entities is left unlinked and acts as the end of its chain.
        /// </summary>
        private void BuildChildren()
        {
            foreach (var entity in this.Entities)
            {
                if (entity.ParentId < 0)
                {
                    continue;
                }

                ConfigurationInfo parent;
                if (this.Entities.TryGetById(entity.ParentId, out parent))
                {
                    entity.Parent = parent;
                    if (parent.Children == null)
                    {
                        parent.Children = new List<ConfigurationInfo>();
                    }

                    parent.Children.Add(entity);
                }
            }
        }

        /// <summary>
        /// Does nothing without a map or role names; otherwise it adds each matching alternative
        /// followed by its whole parent chain. Example: alternative 8 under 2 under 1 adds 8, 2, 1,
        /// and GetParentIds then passes 2 to AddOrMoveToEnd again.
        /// </summary>
        private static void AddAlternatives(ConfigurationInfo info, ICollection<string> roleNames, IList<int> configIds)
        {
            if (info.AlternativesByRoleName == null || roleNames == null)
            {
                return;
            }

            foreach (ConfigurationInfo alternative in GetAlternatives(info, roleNames))
            {
                for (ConfigurationInfo configInfo = alternative; configInfo != null; configInfo = configInfo.Parent)
                {
                    configIds.AddOrMoveToEnd(configInfo.ConfigId);
                }
            }
        }

        /// <summary>
        /// Takes the role names in the caller's order. It follows each matching alternative
        /// recursively with the same roles and yields the deepest alternatives it reaches; an
        /// alternative is yielded itself only when it has none of its own for these roles. Example:
        /// if role R maps 2 to 8 and 8 maps R to 9, only 9 is yielded for 2.
        /// </summary>
        internal static IEnumerable<ConfigurationInfo> GetAlternatives(ConfigurationInfo info, ICollection<string> roleNames)
        {
	        if (info.AlternativesByRoleName != null && roleNames != null)
	        {
	            foreach (string roleName in roleNames)
                {
                    ConfigurationInfo alternative;
                    if (info.AlternativesByRoleName.TryGetValue(roleName, out alternative))
	                {
                        bool alternativeDelivered = false;
	                    foreach (ConfigurationInfo subAlternative in GetAlternatives(alternative, roleNames))
	                    {
                            yield return subAlternative;
                            alternativeDelivered = true;
	                    }

	                    if (!alternativeDelivered)
	                    {
	                        yield return alternative;
	                    }

	                    alternative = null;   // prevent resharper for suggesting a for-each loop
	                }
	            }
	        }
	    }
    }
}
