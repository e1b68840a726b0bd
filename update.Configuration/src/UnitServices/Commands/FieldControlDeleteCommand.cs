/*
 * Deletes a field control unit from the session's target configuration inside an update scope.
 * Execute rejects other unit types and requires an updateable target. It resolves the control's
 * key either by unit id or by name and subname through the source hierarchy. It returns without
 * deleting when nothing qualifies, and it deletes only controls owned by the target configuration
 * before ending the update.
 */
using System;
using update.Configuration.Contracts;
using update.Configuration.Dao;
using update.Configuration.Data;
using update.Configuration.Exceptions;

namespace update.Configuration.UnitServices.Commands
{
    internal sealed class FieldControlDeleteCommand : IDeleteUnitCommand
    {
        private readonly IConfigurationSession _session;

        public FieldControlDeleteCommand(IConfigurationSession session)
        {
            _session = session;
        }

        #region IUnitCommand Members

        #region IDeleteUnitCommand Members

        public IUnitName UnitName { get; set; }

        public UnitLookupScope UnitLookupScope { get; set; }

        public long DeletedRecordId { get; set; }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }

        #endregion

        #region IUnitCommand Members

        public void Execute()
        {
            IUnitName unitName = this.UnitName;
            if (unitName.UnitType != UnitType.FieldControl)
            {
                throw new NotSupportedException("This delete command only supports unit type 'FieldControl'!");
            }

            DbAccessorContext context = new DbAccessorContext(_session);

            // EndUpdate is called only after a delete, so every early return leaves the scope
            // without it.
            using (context.BeginUpdate())
            {
                IConfiguration configuration = context.TargetConfiguration;
                if (!configuration.IsUpdateable)
                {
                    throw new ConfigurationItemIsReadOnlyException();
                }

                var fieldControlDao = DaoTools.CreateDao<FieldControlDao>(context.Connection);

                IUnitUid unitId = unitName as IUnitUid;
                FieldControlKeyInfo key;

                // A unit id is resolved directly. Otherwise the name lookup needs a real source
                // configuration, and a dummy source ends the command.
                if (unitId != null)
                {
                    key = fieldControlDao.ReadKeyInfo(unitId.UnitId);
                }
                else if (!context.SourceConfiguration.IsDummyConfiguration)
                {
                    key = fieldControlDao.ReadKeyInfo(unitName.UnitName, unitName.UnitSubName, context.SourceConfiguration.Hierarchy);
                }
                else
                {
                    return;
                }

                if (key == null)
                {
                    return;
                }

                // Controls inherited from another configuration are left alone; only one defined
                // in the target is deleted.
                if (key.FieldControlConfigId != configuration.Id)
                {
                    return;
                }

                // Nothing is deleted when the field group itself belongs to the target and does
                // not extend its parent. For example, a group with config id equal to the target
                // id and FieldGroupExtendsParent false is skipped.
                if (key.FieldGroupConfigId == configuration.Id && !key.FieldGroupExtendsParent)
                {
                    return;
                }

                fieldControlDao.Delete(key.FieldControlId, true, null, true);

                context.EndUpdate(false);
            }
        }

        #endregion

        #endregion
    }
}
