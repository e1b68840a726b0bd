/*
 * Builds a configuration's ancestry as a linked chain of ConfigData nodes, each pointing to its
 * Parent, by reading each configuration record and following ParentId up to the root. One
 * connection serves the whole recursive walk. AsEnumerable then flattens the chain from the
 * starting configuration up to the root, which is how ancestry is tested. Small helpers map
 * between configuration ids and names.
 */
using System.Collections.Generic;
using update.Configuration.Dao;
using update.Configuration.Data;
using update.Configuration.Entities;
using update.Configuration.Contracts;

namespace update.Configuration.Designer.Lib
{
    internal static class ConfigurationTools
    {
        public static ConfigData GetHierarchy(IConfigAndVerticalId configAndVerticalId, bool forOffline = false)
        {
            return GetHierarchy(configAndVerticalId.ConfigId, configAndVerticalId.VerticalId, forOffline);
        }

        public static ConfigData GetHierarchy(int configId, int verticalId = -1, bool forOffline = false)
        {
            using (var connection = Database.OpenConnection())
            {
                var configInfoDao = new ConfigurationInfoDao { Connection = connection };
                return GetHierarchy(configInfoDao, configId, verticalId, forOffline);
            }
        }

        /// <summary>
        /// Returns null when configId has no record; a ParentId below zero marks the root and stops
        /// the recursion.
        /// </summary>
        public static ConfigData GetHierarchy(ConfigurationInfoDao dao, int configId, int verticalId = -1, bool forOffline = false)
        {
            var info = dao.ReadById(configId);
            if (info == null)
            {
                return null;
            }
            var configData = new ConfigData
            {
                VerticalId = verticalId,
                Id = configId,
                ParentId = info.ParentId,
                Name = info.Name,
                Description = info.Description,
                OfflineId = info.OfflineConfigId,
            };
            if (configData.ParentId >= 0)
            {
                var parent = GetHierarchy(dao, configData.ParentId, verticalId, forOffline);
                // For offline use, a parent that has its own OfflineId is replaced by that offline
                // configuration's chain, unless the OfflineId points back to this configuration or
                // to the parent itself; a parent 5 with OfflineId 9 makes 9's chain the parent.
                if (forOffline && parent.OfflineId >= 0 && parent.OfflineId != configId && parent.OfflineId != configData.ParentId)
                {
                    parent = GetHierarchy(dao, parent.OfflineId, verticalId, true);
                }
                configData.Parent = parent;
            }
            return configData;
        }

        /// <summary>
        /// Yields the given node first and then each Parent in turn; null yields nothing.
        /// </summary>
        public static IEnumerable<IConfigAndVerticalId> AsEnumerable(this IConfigAndVerticalIdHierarchy hierarchy)
        {
            if (hierarchy == null)
            {
                yield break;
            }
            
            while (true)
            {
                yield return hierarchy;
                if (hierarchy.Parent == null)
                {
                    yield break;
                }
                hierarchy = hierarchy.Parent;
            }
        }

        /// <summary>
        /// A configuration counts as its own descendant because the chain starts with it, and an
        /// unknown descendantConfigId gives an empty chain and false.
        /// </summary>
        public static bool IsDescendant(int descendantConfigId, int parentConfigId)
        {
            var configAndVerticalIdHierarchy = GetHierarchy(descendantConfigId);
            foreach (var configAndVerticalId in configAndVerticalIdHierarchy.AsEnumerable())
            {
                if (configAndVerticalId.ConfigId == parentConfigId)
                    return true;
            }
            return false;
        }

        public static string IdToName(int configId, string @default = null)
        {
            using (var connection = Database.OpenConnection())
            {
                var dao = new ConfigurationInfoDao { Connection = connection };
                var config = dao.ReadById(configId);
                // Falls back to @default both when no record exists and when the record's Name is
                // null.
                return config != null ? config.Name ?? @default : @default;
            }
        }

        public static int NameToId(string name)
        {
            using (var connection = Database.OpenConnection())
            {
                var dao = new ConfigurationInfoDao { Connection = connection };
                var config = dao.ReadByName(name);
                // -1 signals that no configuration has this name.
                return config == null ? -1 : config.ConfigId;
            }
        }
    }
}
