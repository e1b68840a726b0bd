using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using update.Configuration.Contracts;
using update.Configuration.Contracts.Services;
using update.Configuration.Dao.Contracts;
using update.Configuration.Data;
using update.Configuration.Entities;
using update.Configuration.Exceptions;
using update.Configuration.Lib;
using update.Configuration.Security;
using update.Lib.Contracts;
using update.Lib.Logging;
using ConfigurationInfo = update.Configuration.Entities.ConfigurationInfo;

namespace update.Configuration.Dao
{
    /// <summary>
    /// Provides data access methods for the configuration entity.
    /// </summary>
    [Export(typeof(IFindDao<ConfigurationInfo>), Scope = "$transient")]
    [Export(typeof(IReadByIdDao<ConfigurationInfo>), Scope = "$transient")]
    internal class ConfigurationInfoDao : SimpleDaoBase<ConfigurationInfo>, IReadByIdDao<ConfigurationInfo>
    {
        /// <summary>
        /// Gets all configurations with an id below 100000.
        /// </summary>
        public override IEnumerable<ConfigurationInfo> Find(IConfigAndVerticalId configAndVertical)
        {
            var sqlQuery = @"SELECT pc.*, pc2.configid as offlineconfigid FROM portal_config pc
LEFT OUTER JOIN portal_config pc2 ON pc.offlinename=pc2.name
WHERE pc.configid < " + 100000 + @" ORDER BY pc.configid";
            IEntityWriter writer = EntityWriterProvider.Default.CreateEntityWriter();
            EntityDataTools.Read(Connection.ExecuteQuery(sqlQuery), writer, new EntityReaderInfo<ConfigurationInfo>());
            return writer.GetRootCollectionOrEmpty<ConfigurationInfo>();
        }

        /// <summary>
        /// Gets the configuration with the specified ID or null.
        /// </summary>
        public ConfigurationInfo ReadById(IConfigAndVerticalId configAndVertical, int id)
        {
            return ReadById(id);
        }

        /// <summary>
        /// Gets the configuration with the specified ID or null.
        /// </summary>
        public ConfigurationInfo ReadById(int id)
        {
            return ReadWhere("pc.configid = ?", id);
        }

        /// <summary>
        /// Gets the configuration with the specified name or null.
        /// </summary>
        public ConfigurationInfo ReadByName(string name)
        {
            return ReadWhere("pc.name = ?", name);
        }

        /// <summary>
        /// Gets all configurations.
        /// </summary>
        public IEntityCollection<ConfigurationInfo> Find()
        {
            var dt = Connection.ExecuteQuery("select * from portal_config ORDER BY configid");
            if (dt.IsEmpty())
            {
                return null;
            }
            IEntityWriter writer = EntityWriterProvider.Default.CreateEntityWriter();
            EntityDataTools.Read(dt, writer, new EntityReaderInfo<ConfigurationInfo>());
            return writer.GetRootCollectionOrEmpty<ConfigurationInfo>();
        }

        /// <summary>
        /// Gets the specified configurations and all parent configurations.
        /// </summary>
        public IEntityCollection<ConfigurationInfo> Find(IConfigIdHierarchy hierarchy)
        {
            var sql = "SELECT * FROM portal_config WHERE configid IN " + Sql.InClause(hierarchy);
            var dt = Connection.ExecuteQuery(sql);
            if (dt.IsEmpty())
            {
                return null;
            }
            IEntityWriter writer = EntityWriterProvider.Default.CreateEntityWriter();
            EntityDataTools.Read(dt, writer, new EntityReaderInfo<ConfigurationInfo>());
            return writer.GetRootCollectionOrEmpty<ConfigurationInfo>();
        }

        /// <summary>
        /// Reads the number of version of a configuration of a specified vertical.
        /// </summary>
        public Version ReadConfigurationVersion(string configName, int verticalId)
        {
            Version configurationVersion = null;

            var versionObject = Connection.ExecuteQueryScalar("SELECT version FROM portal_configversion WHERE ConfigName = ? AND verticalid = ? ORDER BY version DESC", DbParameters.Create(configName, verticalId));
            if (versionObject != null)
            {
                configurationVersion = new Version(versionObject.ToString());
            }
            return configurationVersion;
        }

        /// <summary>
        /// Gets in clause for specific configuration.
        /// </summary>
        public string ReadConfigInClause(int configId)
        {
            IList<int> parentIds = ReadParentConfigIds(configId);
            string configInClause = "(" + configId;
            foreach (int parent in parentIds)
            {
                configInClause += ", " + parent;
            }
            configInClause += ")";

            return configInClause;
        }

        /// <summary>
        /// Gets all parent ids of a configuration sorted from root configuration to child configuration (i.e. from the highest config id to the lowest).
        /// </summary>
        public IList<int> ReadParentConfigIds(int configId)
        {
            object parentIdStr = Connection.ExecuteQueryScalar(@"
                SELECT parentid
                FROM PORTAL_CONFIG
                WHERE configid = ?", configId);

            if (parentIdStr == null || parentIdStr == DBNull.Value)
            {
                return new List<int>();
            }

            var parentId = Convert.ToInt32(parentIdStr, CultureInfo.CurrentCulture);

            var parentConfigIds = ReadParentConfigIds(parentId);
            parentConfigIds.Add(parentId);

            return parentConfigIds;
        }

        /// <summary>
        /// Gets all child config ids.
        /// </summary>
        public IEnumerable<int> ReadChildConfigIds(int configId)
        {
            IEntityWriter writer = EntityWriterProvider.Default.CreateEntityWriter();
            var dt = Connection.ExecuteQuery(@"
                SELECT configid
                FROM PORTAL_CONFIG
                WHERE parentid = ?", configId);

            EntityDataTools.Read(dt, writer, new EntityReaderInfo<ConfigurationInfo>());
            return writer.GetRootCollectionOrEmpty<ConfigurationInfo>().Select(c => c.ConfigId);
        }
        #region CREATE
        /// <summary>
        /// Create a new configuration.
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="unitHistoryInfo">Information for unit history.</param>
        /// <param name="writeHistory">True to write changes in history table.</param>
        public int Create(ConfigurationInfo entity, UnitHistoryInfo unitHistoryInfo = null, bool writeHistory = true)
        {
            var c = Connection;

            if (ConfigurationIds.IsUserConfigurationId(entity.ParentId))
            {
                throw new InvalidOperationException("Failed to create new configuration! The parent configurations must not be a user configuration.");
            }

            if (ConfigurationIds.IsDummyConfigurationId(entity.ParentId))
            {
                throw new InvalidOperationException("Failed to create new configuration! The parent configurations must not be a dummy configuration.");
            }

            Permission.DemandCreateAccess(typeof(ConfigurationInfo));

            if (entity.Id < 0)
            {
                // user configuration
                entity.Id = ReadNewUserConfigurationId();
            }

            // Write entry in portal_config table
            c.ExecuteStatement("INSERT INTO portal_config (configid,parentid,name,description,pda,updateable,processid,offlinename) VALUES (?,?,?,?,?,?,?,?)",
                entity.Id, Sql.NullIfNegative(entity.ParentId), entity.Name, entity.Description, Sql.Value(entity.Pda), Sql.Value(entity.Updateable), Sql.CrmProcessId(entity.ProcessId), entity.OfflineConfigName);

            if (writeHistory)
            {
                UnitHistory.AddCreate(c, entity, unitHistoryInfo);
            }
            return entity.Id;
        }
        #endregion CREATE

        #region DELETE
        /// <summary>
        /// Delete the given configuration.
        /// </summary>
        /// <param name="id">The unique identifier of the configuration to be deleted.</param>
        public void Delete(int id)
        {
            Permission.DemandDeleteAccess(typeof(ConfigurationInfo));
            Connection.ExecuteStatement(
                "DELETE FROM portal_config WHERE configid=?",
                id
                );
        }

        /// <summary>
        /// Delete the given configuration and its units.
        /// </summary>
        /// <param name="id">The unique identifier of the configuration to be deleted.</param>
        public void DeleteWithUnits(int id)
        {
            Permission.DemandDeleteAccess(typeof(ConfigurationInfo));
            using (IDatabaseTransaction dt = Connection.BeginTransaction())
            {
                Connection.ExecuteStoredProcedure("PORTAL_DELETE_CONFIGURATION",
                    id);
                dt.Commit();
            }
        }
        #endregion DELETE

        #region UPDATE
        /// <summary>
        /// Update the given configuration.
        /// </summary>
        /// <param name="entity">Configuration to be updated.</param>
        /// <param name="unitHistoryInfo">Optional unit history information.</param>
        public void Update(ConfigurationInfo entity, UnitHistoryInfo unitHistoryInfo = null)
        {
            Permission.DemandUpdateAccess(typeof(ConfigurationInfo));
            Connection.ExecuteStatement(
                "UPDATE portal_config SET parentid = ?, name = ?, description = ?, OfflineName = ?, processid = ? WHERE configid = ?",
                Sql.NullIfNegative(entity.ParentId), entity.Name, entity.Description, entity.OfflineConfigName, Sql.CrmProcessId(entity.ProcessId), entity.Id
                );
            UnitHistory.AddUpdate(Connection, entity, unitHistoryInfo);
        }

        /// <summary>
        /// Changes the id of the specified configuration.
        /// </summary>
        /// <param name="oldId">The current id of the configuration which should be changed.</param>
        /// <param name="newId">The new id for the specified configuration.</param>
        /// <param name="unitHistoryInfo">Optional object, containing information for unit history.</param>
        public void UpdateConfigId(int oldId, int newId, UnitHistoryInfo unitHistoryInfo = null)
        {
            ConfigurationInfo oldConfig = ReadById(oldId);
            if (oldConfig == null)
            {
                throw new ConfigurationUnitNotFoundException(
                    string.Format(CultureInfo.CurrentCulture,
                        "Failed to dortelor id! A configuration with id {0} does not exist.",
                        oldId));
            }

            ConfigurationInfo newConfig = ReadById(newId);
            if (newConfig != null)
            {
                throw new ConfigurationUnitNotFoundException(
                    string.Format(CultureInfo.CurrentCulture,
                        "Failed to dortelor id! The target configuration with id {0} is already in use.",
                        newId));
            }

            Permission.DemandUpdateAccess(typeof(ConfigurationInfo));
            Permission.DemandDeleteAccess(typeof(ConfigurationInfo));
            Permission.DemandCreateAccess(typeof(ConfigurationInfo));
            using (var transaction = Connection.BeginTransaction())
            {
                // Create new config
                newConfig = (ConfigurationInfo)oldConfig.Clone();
                newConfig.Id = newId;
                newConfig.ConfigId = newId;
                Create(newConfig, null, false);

                // move all units, that match the old configid to the new configid
                Connection.ExecuteStoredProcedure("PORTAL_MOVEALLUNITS", oldId, newId);

                //update all child configurations
                Connection.ExecuteQueryScalar("UPDATE PORTAL_CONFIG SET parentid=? WHERE parentid=?", newId, oldId);

                //update unit history. Not neccessary but nice to have
                try
                {
                    Connection.ExecuteQueryScalar("UPDATE PORTAL_UNITHISTORY SET unitid=? WHERE unitid=? AND configid=? AND unittype='ConfigurationInfo'", newId, oldId, newId);
                }
                catch (Exception e)
                {
                    Log.Current.Warning(LogFacilities.Database,
                        string.Format(CultureInfo.InvariantCulture, "Changing config id of configuration \"{0}\" failed.",
                        newConfig.Name),
                        e);
                }

                // delete old config
                Delete(oldId);

                // write unit history
                var text = string.Format(CultureInfo.InvariantCulture, "Changed config id from {0} to {1}.", oldConfig.Id, newConfig.Id);
                UnitHistory.Add(Connection, "Update", newConfig, oldConfig, BuildHistory(text, unitHistoryInfo));
                transaction.Commit();
            }
        }

        /// <summary>
        /// Changes the ids of the specified configurations.
        /// </summary>
        /// <param name="unitHistoryInfo">Optional object, containing information for unit history.</param>
        public void UpdateConfigIds(DorteLorRequest[] updates, UnitHistoryInfo unitHistoryInfo = null)
        {
            var orderedUpdates = GetNextUpdateConfig(updates);
            foreach (var update in orderedUpdates)
            {
                UpdateConfigId(update.OldId, update.NewId, unitHistoryInfo);
            }
        }

        private static IEnumerable<DorteLorRequest> GetNextUpdateConfig(IEnumerable<DorteLorRequest> updates)
        {
            var result = new List<DorteLorRequest>();
            // Get those configurations that are target of a config id change.
            var conflicting = new List<DorteLorRequest>();

            foreach (var u in updates)
            {
                conflicting.AddRange(updates.Where(p => p.OldId == u.NewId));
            }

            // When the conflicting list has some entries they are ordered recursively,
            // so that a target id is freed before another configuration is moved onto it.
            IEnumerable<DorteLorRequest> conflictingOrdered =
                (conflicting.Count > 0 && conflicting.Count < updates.Count()) ? GetNextUpdateConfig(conflicting) : conflicting;

            // Sort the modifications so those with the least difference between old an new ids appear first.
            var compare = new Comparison<DorteLorRequest>((a, b) =>
            {
                var diff1 = a.NewId - a.OldId;
                var diff2 = b.NewId - b.OldId;

                if (diff1 < diff2)
                {
                    return -1;
                }

                if (diff1 > diff2)
                {
                    return 1;
                }

                return 0;
            });
            IEnumerable<DorteLorRequest> filteredUpdates = conflictingOrdered as IList<DorteLorRequest> ?? conflictingOrdered.ToList();
            filteredUpdates.ToList().Sort(compare);
            result.AddRange(filteredUpdates);

            var filteredUpdatesUnique = updates.Where(u => !conflicting.Contains(u)).ToList();
            filteredUpdatesUnique.Sort(compare);
            result.AddRange(filteredUpdatesUnique);
            return result;
        }

        private static UnitHistoryInfo BuildHistory(string text, UnitHistoryInfo history)
        {
            if (history != null)
            {
                return new UnitHistoryInfo { Text = string.Format(CultureInfo.InvariantCulture, "{0}  \r\n {1}", history.Text, text) };
            }
            return new UnitHistoryInfo { Text = text };
        }

        /// <summary>
        /// Updates the parent id of a configuration.
        /// </summary>
        /// <param name="configId">Id of the configuration which should be updated.</param>
        /// <param name="newParentId">The new <see cref="ConfigurationInfo#ParentId">ParentId</see> for the specified configuration.</param>
        /// <param name="unitHistoryInfo">Optional object, containing information for unit history.</param>
        public void UpdateParentId(int configId, int newParentId, UnitHistoryInfo unitHistoryInfo = null)
        {
            UpdateParentId(ReadById(configId), newParentId, unitHistoryInfo);
        }

        /// <summary>
        /// Updates the parent id of a configuration.
        /// </summary>
        /// <param name="config">Configuration which should be updated.</param>
        /// <param name="newParentId">The new <see cref="ConfigurationInfo#ParentId">ParentId</see> for the specified configuration.</param>
        /// <param name="unitHistoryInfo">Optional object, containing information for unit history.</param>
        public void UpdateParentId(ConfigurationInfo config, int newParentId, UnitHistoryInfo unitHistoryInfo = null)
        {
            Permission.DemandUpdateAccess(typeof(ConfigurationInfo));

            ConfigurationInfo parentConfig = ReadById(newParentId);
            if (parentConfig == null)
            {
                throw new ConfigurationUnitNotFoundException(
                    string.Format(CultureInfo.InvariantCulture,
                        "Failed to update parent configuration id! A configuration with id {0} does not exist.",
                        newParentId));
            }

            using (var transaction = Connection.BeginTransaction())
            {
                Connection.ExecuteQueryScalar("UPDATE PORTAL_CONFIG SET parentid=? WHERE configid=?", newParentId, config.ConfigId);

                // write unit history
                ConfigurationInfo oldParent = ReadById(config.ParentId);
                UnitHistory.AddUpdate(Connection, ReadById(config.Id),
                    unitHistoryInfo ?? new UnitHistoryInfo { Text = string.Format(CultureInfo.InvariantCulture, @"Updated parent configuration from {0} ({1}) to {2} ({3})", oldParent?.Name, oldParent?.Id, parentConfig.Name, parentConfig.Id) });

                transaction.Commit();
            }
        }

        [System.CodeDom.Compiler.GeneratedCode("update.xsd.codegenerator.wcf","8.0")]
        public class DorteLorRequest {
        
            private int oldIdField;
        
            private int newIdField;

            /// <remarks/>
            public int OldId {
                get {
                    return this.oldIdField;
                }
                set {
                    this.oldIdField = value;
                }
            }
        
            /// <remarks/>
            public int NewId {
                get {
                    return this.newIdField;
                }
                set {
                    this.newIdField = value;
                }
            }
        }


        #endregion UPDATE

        #region READ
        /// <summary>
        /// Reads an configuration from the given warehouse via the specified SQL-Clause.
        /// </summary>
        /// <param name="whereClause">SQL-Statement (for PreparedStatements)</param>
        /// <param name="parameters">Parameters for PreparedStatement</param>
        /// <returns>Read configurations</returns>
        private ConfigurationInfo ReadWhere(string whereClause, params object[] parameters)
        {
            IEntityWriter writer = EntityWriterProvider.Default.CreateEntityWriter();
            EntityDataTools.Read(Connection.ExecuteQuery(@"SELECT pc.*, pc2.configid as offlineconfigid FROM portal_config pc
LEFT OUTER JOIN portal_config pc2 ON pc.offlinename=pc2.name
WHERE " + whereClause, parameters), writer, new EntityReaderInfo<ConfigurationInfo>());
            return writer.GetRootCollectionOrEmpty<ConfigurationInfo>().SingleOrDefault();
        }

        /// <summary>
        /// Reads the next free user id from the warehouse
        /// </summary>
        /// <returns>The next free user id</returns>
        private int ReadNewUserConfigurationId()
        {
            int id;

            var idRow = Connection.ExecuteQuery("SELECT max(configid)+1 FROM portal_config WHERE configid < ?", 100000000);
            if (idRow.Rows.Count > 0 && idRow.Rows[0][0] != DBNull.Value)
            {
                id = Convert.ToInt32(idRow.Rows[0][0], CultureInfo.CurrentCulture);
                // If table is empty or an error occurs id should point to configid that marks beginning of user ids.
                if (id < 100000)
                {
                    id = 100000;
                }
            }
            else
            {
                id = 100000;
            }

            return id;
        }
        #endregion READ
    }
}
