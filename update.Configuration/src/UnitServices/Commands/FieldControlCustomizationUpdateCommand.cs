/*
 * Stores panel customizations for one field control, identified by field group name and control
 * type, in the session's target configuration. Execute resolves the unit through
 * IFieldControlService and reads its entity. When the entity lives in another configuration or
 * vertical, it is first copied into the target as an extending record without fields, sort fields,
 * attributes or details. Each entry of Customizations is then created or updated against that
 * record, all within one update scope. FieldGroupName, FieldControlType and Customizations must be
 * filled before Execute.
 */
using System;
using System.Collections.Generic;
using update.Configuration.Contracts;
using update.Configuration.Contracts.Services;
using update.Configuration.Dao;
using update.Configuration.Dao.Commands;
using update.Configuration.Data;
using update.Configuration.Exceptions;
using update.Lib;


namespace update.Configuration.UnitServices.Commands
{
	/// <summary>
	/// Command for update of field control customizations.
	/// </summary>
	internal class FieldControlCustomizationUpdateCommand
    {
        private readonly IConfigurationSession _session;

        public FieldControlCustomizationUpdateCommand(IConfigurationSession session)
        {
            _session = session;
            // Starts empty, and callers add entries to this list because the setter is private; an
            // empty list still opens and ends an update.
            Customizations = new List<FieldControlCustomization>();
        }

        public string FieldGroupName { get; set; }

        public FieldControlType FieldControlType { get; set; }

        public IList<FieldControlCustomization> Customizations { get; private set; }

        public void Execute()
        {
            DbAccessorContext ctx = new DbAccessorContext(_session);

            using (ctx.BeginUpdate())
            {
                FieldControlDao dao = DaoTools.CreateDao<FieldControlDao>(ctx.Connection);


                var fc = _session.GetUnitService<IFieldControlService>().GetUnit(FieldGroupName, FieldControlType);

                // A field group and type with no matching unit stop here, before any write.
                Assumes.NotNull(fc);

                // read field control entity


                var entity = dao.ReadById(fc.UnitId, true);

                //
                // Extends to new master if required
                //
                if (entity.ConfigId !=
                    ctx.TargetConfiguration.ConfigId ||
                    entity.VerticalId !=
                    ctx.TargetConfiguration.VerticalId)
                {
                    entity.ConfigId = ctx.TargetConfiguration.ConfigId;
                    entity.FieldGroupName = FieldGroupName;

                    FieldControlCopyCommand command =
                        new FieldControlCopyCommand(
                            dao, ctx.TargetConfiguration.Hierarchy);

                    command.Entity = entity;
                    command.CopyFields = false;
                    command.CopySortFields = false;
                    command.CopyAttributes = false;
                    command.CopyFieldDetails = false;
                    command.ExtendsParent = true;
                    // Only the record itself is copied, with ExtendsParent set, so the target gets
                    // a record it can hold customizations on.
                    command.Execute();
                }

                // Read after the optional copy, so the customizations go to whatever Id the entity
                // holds at this point.
                int fieldControlId = entity.Id;

                // update customizations
                foreach (var customization in Customizations)
                {
                    dao.CreateOrUpdateCustomization(fieldControlId, customization.PanelName, customization.Type, customization.Value);
                }

                ctx.EndUpdate(false);
            }
        }
    }
}
