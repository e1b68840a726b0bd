/*
 * Deletes a query, filter or primary filter from the configuration chosen by UnitLookupScope.
 * Execute requires a writable configuration from GetAccessInfo and checks the unit type, then
 * finds the query key by id or by name. It throws when the key is missing, belongs to a
 * configuration other than the target, or is marked read only. Otherwise it deletes the record,
 * reports its id in DeletedRecordId and ends the update.
 */
using System;

using update.Configuration.Contracts;
using update.Configuration.Dao;
using update.Configuration.Data;
using update.Configuration.Entities;
using update.Configuration.Exceptions;
using update.Configuration.Lib;

namespace update.Configuration.UnitServices.Commands
{
    internal sealed class QueryDeleteCommand : IDeleteUnitCommand
    {
        private readonly IConfigurationSession _session;

        public QueryDeleteCommand(IConfigurationSession session)
        {
            _session = session;
        }

        #region IDisposable Members

        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }

        #endregion

        #region IUnitCommand Members

        #region IDeleteUnitCommand Members

        public IUnitName UnitName { get; set; }

        public UnitLookupScope UnitLookupScope { get; set; }

        public long DeletedRecordId { get; set; }

        #endregion

        public void Execute()
        {
            // A missing or non-updateable configuration fails here, before any database work
            // starts.
            UnitConfigurationAccessInfo accessInfo = ((Configuration)_session.Configuration).GetAccessInfo(UnitLookupScope);

            if (accessInfo.Configuration == null || !accessInfo.Configuration.IsUpdateable)
            {
                throw new ConfigurationItemIsReadOnlyException();
            }

            IUnitName unitName = this.UnitName;
            if(unitName.UnitType != UnitType.Query && unitName.UnitType != UnitType.Filter && unitName.UnitType != UnitType.PrimaryFilter)
            {
                throw new NotSupportedException("Failed to delete query/filter! This delete command only supports unit type 'Query' and 'Filter'.");
            }

            DbAccessorContext context = new DbAccessorContext(_session, accessInfo.Configuration);

            using (context.BeginUpdate())
            {
                var queryDao = new QueryDao
                {
                    Connection = context.Connection,
                };

                // For an id, queryName is used only in error messages.
                IUnitUid unitToDeleteId = unitName as IUnitUid;
                string queryName;
                QueryKey key = null;
                if (unitToDeleteId != null)
                {
                    key = queryDao.IdToKey(unitToDeleteId.UnitId);
                    queryName = unitToDeleteId.ToString();
                }
                else
                {
                    string name = unitName.UnitName;
                    // Primary filters are stored under the name built by FilterName.Create from
                    // the whole unit name.
                    if (unitName.UnitType == UnitType.PrimaryFilter)
                    {
                        name = FilterName.Create(unitName);
                    }

                    // ParentConfiguration scope searches parents first and falls back to
                    // this-or-parent when nothing is found there. Every other scope searches
                    // this-or-parent directly.
                    if (UnitLookupScope == UnitLookupScope.ParentConfiguration)
                    {
                        key = queryDao.NameToKey(_session.Configuration.Hierarchy, name, EntityLookupScope.ParentConfigurationOnly);
                    }

                    if (key == null || UnitLookupScope == UnitLookupScope.ThisConfiguration)
                    {
                        key = queryDao.NameToKey(_session.Configuration.Hierarchy, name, EntityLookupScope.ThisOrParentConfiguration);
                    }
                    queryName = name;
                }

                if (key == null)
                {
                    throw new ConfigurationUnitNotFoundException("Failed to delete query! Query/filter '{0}' does not exist.".InvariantFormat(queryName));
                }

                // A key found in a parent still fails here. For example, a query found in config 3
                // cannot be deleted when the target is config 7.
                if (key.ConfigId != context.TargetConfiguration.Id)
                {
                    throw new ConfigurationUnitNotFoundException("Failed to delete query! Query/filter '{0}' does not exist in target configuration {1}.".InvariantFormat(queryName, context.TargetConfiguration.Id));
                }

                // The ReadOnly flag is tested as a bit within Options.
                if ((key.Options & (int)QueryDefinitionOptions.ReadOnly) == (int)QueryDefinitionOptions.ReadOnly)
                {
                    throw new ConfigurationItemIsReadOnlyException("The query/filter has been marked as read only.");
                }

                queryDao.Delete(key.UnitId);

                // Set only after a successful delete.
                DeletedRecordId = key.UnitId;

                context.EndUpdate(false);
            }
        }

        #endregion
    }
}
