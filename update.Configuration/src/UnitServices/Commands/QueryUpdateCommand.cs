/*
 * Saves a query or primary filter definition into a writable configuration chosen by
 * UnitLookupScope, using FilterDao for primary filters and QueryDao otherwise. A unit with an id
 * is updated by id. A unit without one is looked up by name and then updated in place, inserted
 * into the target as a copy when it lives elsewhere, or inserted new when not found or when
 * AlwaysInsert is set. The DAO is chosen in Execute and stored in a field that the private helpers
 * use, so they only work when called from Execute.
 */
using System;
using System.Globalization;

using update.Configuration.Contracts;
using update.Configuration.Dao;
using update.Configuration.Data;
using update.Configuration.Entities;
using update.Configuration.Exceptions;

namespace update.Configuration.UnitServices.Commands
{
    public sealed class QueryUpdateCommand : IUpdateUnitCommand<QueryDefinition>
    {
        private readonly IConfigurationSession _session;

        /// <summary>
        /// Assigned at the start of each Execute; the helper methods below read it.
        /// </summary>
        private QueryDaoBase _dao;

        internal QueryUpdateCommand(IConfigurationSession session)
        {
            _session = session;
            // Timestamps and the user name are stamped on insert unless the caller turns this off.
            AutoUpdateTimestamps = true;
        }

        public bool AutoUpdateTimestamps { get; set; }

        /// <summary>
        /// Set to true by Insert, including when Insert is reached through Copy.
        /// </summary>
        public bool IsNew { get; private set; }

        #region IDisposable Members

        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }

        #endregion

        #region IUnitCommand Members

        #region IUpdateUnitCommand<QueryDefinition> Members

        public UnitLookupScope UnitLookupScope { get; set; }

        public QueryDefinition Unit { get; set; }

        /// <summary>
        /// When set, the name lookup runs in the configuration and scope chosen by this value
        /// instead of the source hierarchy.
        /// </summary>
        public UnitLookupScope? SourceLookupScope { get; set; }

        /// <summary>
        /// Forces an insert even when a query with the same name was found.
        /// </summary>
        public bool AlwaysInsert { get; set; }

        #endregion

        public void Execute()
        {
            Configuration configSession = (Configuration)_session.Configuration;
            UnitConfigurationAccessInfo accessInfo = configSession.GetAccessInfo(UnitLookupScope);
            if (accessInfo.Configuration == null || !accessInfo.Configuration.IsUpdateable)
            {
                throw new ConfigurationDatabaseException("Failed to save query! No writable configuration could be found to save the query to.");
            }

            DbAccessorContext context = new DbAccessorContext(_session, accessInfo.Configuration);
            context.InvalidationFlags |= InvalidationFlags.InvalidateSourceConfiguration;

            using (context.BeginUpdate())
            {
                if (Unit.UnitType == UnitType.PrimaryFilter)
                {
                    _dao = new FilterDao
                    {
                        Connection = context.Connection
                    };
                }
                else
                {
                    _dao = new QueryDao
                    {
                        Connection = context.Connection
                    };
                }

                if (Unit.UnitId >= 0)
                {
                    this.UpdateById(context);
                }
                else
                {
                    string queryName;
                    string infoAreaId;
                    // For primary filters, UnitName carries the info area id and UnitSubName the
                    // filter name. For example, UnitName "A1" with UnitSubName "F1" gives
                    // infoAreaId "A1" and queryName "F1".
                    if (Unit.UnitType == UnitType.PrimaryFilter)
                    {
                        infoAreaId = Unit.UnitName;
                        queryName = Unit.UnitSubName;
                    }
                    else
                    {
                        infoAreaId = null;
                        queryName = Unit.UnitName;
                    }

                    QueryKey key;
                    if (SourceLookupScope != null)
                    {
                        UnitConfigurationAccessInfo accessInfo2 = configSession.GetAccessInfo(SourceLookupScope.Value);
                        key = _dao.NameToKey(accessInfo2.Configuration.Hierarchy, queryName, accessInfo2.Scope);
                    }
                    else
                    {
                        key = _dao.NameToKey(context.SourceConfiguration.Hierarchy, queryName, EntityLookupScope.ThisOrParentConfiguration);
                    }

                    // A found query is refused when it is read only or when the configuration
                    // holding it is not updateable. That configuration is read using the session's
                    // vertical.
                    if (key != null && !AlwaysInsert)
                    {
                        if ((key.Options & (int)QueryDefinitionOptions.ReadOnly) == (int)QueryDefinitionOptions.ReadOnly)
                        {
                            throw new ConfigurationItemIsReadOnlyException();
                        }
                        if (!new ConfigurationInfoDao { Connection = context.Connection }.ReadById(new ConfigAndVerticalId{ ConfigId = key.ConfigId, VerticalId = configSession.Vertical }, key.ConfigId).Updateable)
                        {
                            throw new ConfigurationDatabaseException("Failed to save query! The source configuration is not updateable.");
                        }

                        // The unit adopts the found id and configuration, so the choice below
                        // compares where the query lives with the target.
                        Unit.UnitId = key.UnitId;
                        Unit.ConfigurationId = key.ConfigId;
                        // A query living in another configuration is copied into the target by
                        // insertion; one already in the target is updated in place.
                        if (context.TargetConfiguration.Id != Unit.ConfigurationId)
                        {
                            this.Copy(context, queryName, infoAreaId);
                        }
                        else
                        {
                            this.Update(context, queryName);
                        }
                    }
                    else
                    {
                        this.Insert(context, queryName, infoAreaId);
                    }
                }

                context.EndUpdate(false);
            }
        }

        #endregion

        /// <summary>
        /// Keeps the configuration id stored with the key, so a query updated by id stays in its
        /// own configuration. Unknown ids and read-only queries throw.
        /// </summary>
        private void UpdateById(IDbAccessorContext context)
        {
            var key = _dao.IdToKey(Unit.UnitId);
            if (key == null)
            {
                throw new ConfigurationUnitNotFoundException(string.Format(CultureInfo.CurrentCulture, "Failed to update the query! The query with id '{0}' does not exist.", Unit.UnitId));
            }

            if ((key.Options & (int)QueryDefinitionOptions.ReadOnly) == (int)QueryDefinitionOptions.ReadOnly)
            {
                throw new ConfigurationItemIsReadOnlyException();
            }

            Query entity = this.BuildEntity(context, key.ConfigId);
            _dao.Update(entity, true, AutoUpdateTimestamps);
        }

        /// <summary>
        /// A copy is a plain insert under the same name and info area, so it fails when the target
        /// already has a query with that name.
        /// </summary>
        private void Copy(IDbAccessorContext context, string queryName, string infoAreaId)
        {
            this.Insert(context, queryName, infoAreaId);
        }

        private void Update(IDbAccessorContext context, string queryName)
        {
            var targetConfig = context.TargetConfiguration;

            Query entity = this.BuildEntity(context, Unit.ConfigurationId);
            // When the lookup scope differs from the save scope, the entity is moved to the target
            // after checking that no other query there has the name. For example, if the found id
            // is 40 and the target already has the name with id 55, the update throws.
            if (SourceLookupScope != null)
            {
                if (UnitLookupScope != SourceLookupScope)
                {
                    var existingKey = _dao.NameToKey(targetConfig.Hierarchy, queryName, EntityLookupScope.ThisConfigurationOnly);
                    if (existingKey != null && existingKey.UnitId != Unit.UnitId)
                    {
                        throw new ConfigurationException("Failed to update the query! A query with name '{0}' already exists in configuration '{1}'.".InvariantFormat(queryName, targetConfig));
                    }

                    entity.ConfigId = targetConfig.ConfigId;
                }
            }

            _dao.Update(entity, true, AutoUpdateTimestamps);
        }

        private void Insert(IDbAccessorContext context, string queryName, string infoAreaId)
        {
            var targetConfig = context.TargetConfiguration;

            // Only the target configuration itself is checked for a duplicate name; parents may
            // hold the same name.
            if (_dao.NameToKey(targetConfig.Hierarchy, queryName, EntityLookupScope.ThisConfigurationOnly) != null)
            {
                throw new ConfigurationException("Failed to insert the query! A query with name '{0}' already exists in configuration '{1}'.".InvariantFormat(queryName, targetConfig));
            }

            if (AutoUpdateTimestamps)
            {
                // The creation time is UTC with milliseconds stripped, and the user name comes
                // from the session user.
                Unit.CreationTime = DatabaseTools.StripMillis(DateTime.UtcNow);
                Unit.UserName = _session.User.Name;
            }

            // The config id of -1 is replaced below. The table id is derived from the info area,
            // which is null for plain queries.
            Query entity = this.BuildEntity(context, -1);
            entity.Name = queryName;
            entity.TableId = Caches.TableCache.Current.InfoAreaIdToTableId(infoAreaId);
            entity.ConfigId = targetConfig.ConfigId;
            entity.VerticalId = targetConfig.Vertical;
            entity = _dao.Create(entity);
            this.IsNew = true;

            // The ids assigned by Create are written back so the caller sees where the query was
            // stored.
            Unit.ConfigurationId = entity.ConfigId;
            Unit.UnitId = entity.Id;
        }

        /// <summary>
        /// Converts Unit with EntityBuilder and overwrites the entity's config id with the given
        /// value, -1 when none is passed.
        /// </summary>
        private Query BuildEntity(IDbAccessorContext context, int configId = -1)
        {
            var builder = new EntityBuilder(context);
            var entity = builder.ToEntity(Unit);
            entity.ConfigId = configId;
            return entity;
        }
    }
}
