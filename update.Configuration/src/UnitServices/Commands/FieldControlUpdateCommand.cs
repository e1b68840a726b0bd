/*
 * Saves a field control unit into the session's target configuration. The command converts the
 * unit to an entity and creates it when the entity id is negative. Otherwise it first copies the
 * control into the target when it lives in another configuration or vertical, and then updates it
 * according to the Keep flags. For targets with id below 100000 it first moves the current control
 * into a "recover:" field group, keeps the old unit as BackupUnit and resets the unit id. The
 * saved entity id is written back to Unit.UnitId at the end.
 */
using System;
using update.Configuration.Contracts;
using update.Configuration.Contracts.Services;
using update.Configuration.Dao;
using update.Configuration.Dao.Commands;
using update.Configuration.Data;
using update.Configuration.Entities;
using FieldControl = update.Configuration.Contracts.FieldControl;

namespace update.Configuration.UnitServices.Commands
{
    public sealed class FieldControlUpdateCommand : IFieldControlUpdateCommand
    {
        private readonly IConfigurationSession _session;

        internal FieldControlUpdateCommand(IConfigurationSession session)
        {
            _session = session;
        }

        #region IFieldControlUpdateCommand Members

        public bool KeepSortFields { get; set; }

        public bool KeepFieldAttributes { get; set; }

        public bool KeepFields { get; set; }

        /// <summary>
        /// Set only when CreateBackup has moved the previous control away; otherwise it stays null.
        /// </summary>
        public FieldControl BackupUnit { get; private set; }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }

        #endregion

        #region IUnitCommand Members

        #region IUpdateUnitCommand<FieldControl> Members

        public UnitLookupScope UnitLookupScope { get; set; }

        public FieldControl Unit { get; set; }

        #endregion

        public void Execute()
        {
            DbAccessorContext context = new DbAccessorContext(_session);

            using (context.BeginUpdate())
            {
                var fieldGroupDao = DaoTools.CreateDao<FieldGroupDao>(context.Connection);
                var fieldControlDao = DaoTools.CreateDao<FieldControlDao>(context.Connection);

                FieldControl unit = Unit;
                IConfiguration configuration = context.TargetConfiguration;

                EntityBuilder builder = new EntityBuilder(context);
                builder.TextGroupName = "user_tabtexts";

                // Backups are made only for target ids below 100000; for example, id 5000 is
                // backed up and id 100000 is not.
                if (configuration.Id < 100000)
                {
                    this.CreateBackup(context, fieldGroupDao, fieldControlDao);
                }

                bool execute = true;
                var fieldControl = builder.ToEntity(unit);
                // A new control takes its config and vertical from the target. Because creating it
                // is the whole save, execute is cleared and the update command is skipped.
                if (fieldControl.Id < 0)
                {
                    fieldControl.ConfigId = context.TargetConfiguration.ConfigId;
                    fieldControl.VerticalId = context.TargetConfiguration.VerticalId;
                    fieldControlDao.Create(fieldControl);
                    execute = false;
                }
                else
                {
                    // The existing control's vertical is kept, and the field group name is filled
                    // in from the control's group.
                    Entities.FieldControl existing = fieldControlDao.ReadById(fieldControl.Id, true);
                    Entities.FieldGroup fieldGroup = fieldGroupDao.ReadById(fieldControl.FieldGroupId);
                    fieldControl.VerticalId = existing.VerticalId;
                    fieldControl.FieldGroupName = fieldGroup.Name;

                    // A control from another configuration or vertical is first copied into the
                    // target with ExtendsParent false. Execute stays true, so the update command
                    // below runs on it afterwards.
                    if (fieldControl.ConfigId != configuration.Id || fieldControl.VerticalId != configuration.VerticalId)
                    {
                        fieldControl.ConfigId = configuration.Id;

                        new FieldControlCopyCommand(fieldControlDao, configuration.Hierarchy)
                            {
                                Entity = fieldControl,
                                CopyFields = KeepFields,
                                CopySortFields = KeepSortFields,
                                CopyAttributes = true,
                                CopyFieldDetails = true,
                                ExtendsParent = false
                            }.Execute();
                    }
                }

                if (execute)
                {
                    new Dao.Commands.FieldControlUpdateCommand(fieldControlDao)
                        {
                            Entity = fieldControl,
                            KeepFields = KeepFields,
                            KeepAttributes = true,
                            KeepFieldAttributes = KeepFieldAttributes,
                            KeepSortFields = KeepSortFields
                        }.Execute();
                }

                context.EndUpdate(false);

                // The write-back happens after EndUpdate, still inside the update scope.
                Unit.UnitId = fieldControl.Id;
            }
        }

        /// <summary>
        /// Looks for a "recover:&lt;UnitName&gt;" field group in the source configuration only. If
        /// that group already holds a control of the same type, no new backup is made. A missing
        /// group is created in the target configuration for the unit's table, taken from its info
        /// area.
        /// </summary>
        private void CreateBackup(IDbAccessorContext context, FieldGroupDao fieldGroupDao, FieldControlDao fieldControlDao)
        {
            FieldControl unit = Unit;
            string tableName = unit.UnitName;
            string recoverViewName = "recover:" + tableName;
            int oldControlId = unit.UnitId;

            int fieldGroupId = fieldGroupDao.ReadIdByName(context.SourceConfiguration.Hierarchy, recoverViewName, EntityLookupScope.ThisConfigurationOnly);
            bool exists = false;
            if (fieldGroupId > 0)
            {
                int fieldControlId = fieldControlDao.GetFieldControlIdOrDefault(context.SourceConfiguration.Hierarchy, fieldGroupId, unit.FieldControlType, EntityLookupScope.ThisConfigurationOnly);
                if (fieldControlId > 0)
                {
                    exists = true;
                }
            }
            else
            {
                int tableId = Caches.TableCache.Current.InfoAreaIdToTableId(unit.InfoAreaId);
                Entities.FieldGroup fieldGroup = fieldGroupDao.Create(context.TargetConfiguration, recoverViewName, tableId, null, false);
                fieldGroupId = fieldGroup == null ? -1 : fieldGroup.Id;
            }

            if (exists)
            {
                return;
            }

            // The private unit is read before MoveControlToGroup, so the backup holds the control
            // as it was before the move. With no private unit, nothing is moved.
            FieldControl backup = _session.GetUnitService<IFieldControlService>().GetUnit(unit, UnitLookupOptions.Private);
            if(backup == null)
            {
                return;
            }

            fieldControlDao.MoveControlToGroup(oldControlId, fieldGroupId);

            this.BackupUnit = backup;

            // The unit no longer points at the control that was moved into the recover group.
            unit.UnitId = -1;
        }

        #endregion
    }
}
