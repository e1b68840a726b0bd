/*
 * Saves a field control and its dependent rows in one transaction. The control row is inserted
 * when its Id is negative and updated otherwise. Panels with their attributes, field entries and
 * sort fields are rewritten by deleting all rows of the control and inserting the entity's current
 * ones, while attributes and field attributes are saved through the DAO. Each part is skipped when
 * its Keep flag is set. Inserts and updates of the control row also record history for the control
 * and its field group.
 */
namespace update.Configuration.Dao.Commands
{
    using System;
    using System.Data;
    using System.Globalization;
    using update.Configuration.Caches;
    using update.Configuration.Data;
    using update.Configuration.Contracts.Services;
    using update.Configuration.Dao;
    using update.Configuration.Entities;
    using update.Configuration.Lib;
    using update.Lib;
    using update.Lib.Contracts;

    internal class FieldControlUpdateCommand : ICommand
    {
        private readonly FieldControlDao _dao;

        /// <summary>
        /// Every statement and history record in this command goes through this DAO's connection.
        /// </summary>
        public FieldControlUpdateCommand(FieldControlDao dao)
        {
            _dao = dao;
        }

        #region ICommand Members

        public FieldControlDao Dao
        {
            get { return _dao; }
        }

        public FieldControl Entity
        {
            get;
            set;
        }

        /// <summary>
        /// The Keep flags default to false, so a new command rewrites every part unless a flag is
        /// set.
        /// </summary>
        public bool KeepFieldAttributes
        {
            get;
            set;
        }

        public bool KeepSortFields
        {
            get;
            set;
        }

        public bool KeepAttributes
        {
            get;
            set;
        }

        public bool KeepFields
        {
            get;
            set;
        }

        public bool KeepFieldControl
        {
            get;
            set;
        }

        /// <summary>
        /// Passed to UnitHistory for the control's own create or update entry; the field group's
        /// entry gets its own text instead.
        /// </summary>
        public UnitHistoryInfo History
        {
            get;
            set;
        }

        /// <summary>
        /// The control row goes first because Create assigns Entity.Id, and every later step uses
        /// that id as fieldconfigid. With KeepFieldControl set, the later steps use whatever Id the
        /// entity already has.
        /// </summary>
        public void Execute()
        {
            FieldControl fc = Entity;
            Assumes.NotNull(fc);
            using (IDatabaseTransaction trans = _dao.Connection.BeginTransaction())
            {
                if (!KeepFieldControl)
                {
                    if (fc.Id < 0)
                    {
                        Create();
                    }
                    else
                    {
                        Update();
                    }
                }

                if (!KeepFields)
                {
                    UpdateFields();
                }

                if (!KeepAttributes)
                {
                    UpdateAttributes();
                }

                if (!KeepFieldAttributes)
                {
                    UpdateFieldAttributes();
                }

                if (!KeepSortFields)
                {
                    UpdateSortFields();
                }

                trans.Commit();
            }
        }

        /// <summary>
        /// The six VALUES placeholders bind to the arguments in the listed order. The new identity
        /// is stored on the entity before AddCreate and before any later step reads Entity.Id.
        /// </summary>
        private void Create()
        {
            FieldControl fc = Entity;
            IDatabaseConnection conn = _dao.Connection;
            int newId = conn.ExecuteIdentityInsert(
                "PORTAL_FIELDGROUP_CONTROL",
                "fieldconfigid",
                "groupid, controlid, infoid, configid, extendsparent, description",
                "VALUES(",
                "?,?,?,?,?,?)",
                fc.FieldGroupId,
                fc.FieldControlTypeId,
                fc.FieldGroupInfoId,
                fc.ConfigId,
                fc.ExtendsParent,
                fc.Description);
            fc.SetId(newId);
            UnitHistory.AddCreate(conn, fc, History);
            FieldGroup group = DaoTools.CreateDao<FieldGroupDao>(conn).ReadById(fc.FieldGroupId);
            // When the group cannot be read, its history entry is skipped. Only the loaded group
            // object gets the control's ConfigId; this method issues no UPDATE statement for the
            // group.
            if (group != null)
            {
                group.ConfigId = fc.ConfigId;
                UnitHistory.AddUpdate(conn, group, new UnitHistoryInfo() { Text = string.Format(CultureInfo.InvariantCulture, "Created Control \"{0}\"", fc.ControlType) });
            }
        }

        /// <summary>
        /// Only extendsparent and description are written; the stored group, control type, info and
        /// configuration of an existing row are left as they are.
        /// </summary>
        private void Update()
        {
            FieldControl fc = Entity;
            IDatabaseConnection conn = _dao.Connection;
            conn.ExecuteStatement(
                "UPDATE PORTAL_FIELDGROUP_CONTROL SET extendsparent = ?, description = ? WHERE fieldconfigid = ?",
                fc.ExtendsParent,
                fc.Description,
                fc.Id);
            UnitHistory.AddUpdate(conn, fc, History);
            FieldGroup group = DaoTools.CreateDao<FieldGroupDao>(conn).ReadById(fc.FieldGroupId);
            if (group != null)
            {
                group.ConfigId = fc.ConfigId;
                UnitHistory.AddUpdate(conn, group, new UnitHistoryInfo() { Text = string.Format(CultureInfo.InvariantCulture, "Updated Control \"{0}\"", fc.ControlType) });
            }
        }

        /// <summary>
        /// Deletes and reinserts. All entries, panel attributes and panels of the control are
        /// removed, panel attributes before panels, and are then rebuilt from Panels and Fields.
        /// Both lists are enumerated directly, so they must be non-null and complete whenever
        /// KeepFields is false.
        /// </summary>
        private void UpdateFields()
        {
            FieldControl fc = Entity;
            int fieldConfigId = fc.Id;
            IDatabaseConnection conn = _dao.Connection;
            conn.ExecuteStatement("DELETE FROM portal_fieldgroup_entry WHERE fieldconfigid = ?", fieldConfigId);
            conn.ExecuteStatement("DELETE FROM portal_tabs_attr WHERE fieldconfigid = ?", fieldConfigId);
            conn.ExecuteStatement("DELETE FROM portal_tabs WHERE fieldconfigid = ?", fieldConfigId);

            // Each panel's Id becomes its tab number, which its attribute rows and the fields'
            // PanelId refer to.
            foreach (FieldControlPanel panel in fc.Panels)
            {
                int processId = panel.ProcessId;
                int addToPanel = panel.AddToPanel;
                // Sql.TextEntry yields the group and text id pair written to both text columns;
                // labels and tooltips below use the same helper.
                SqlTextEntry textEntry = Sql.TextEntry(panel.TextGroupId, panel.TextId);

                conn.ExecuteStatement(
                    "INSERT INTO portal_tabs (fieldconfigid, tab, textgroupid, textid, type, processid, addtab, parent_id, ord, name, extend_action, display_as) VALUES (?,?,?,?,?,?,?,?,?,?,?,?)",
                    fieldConfigId,
                    panel.Id,
                    textEntry.TextGroupId,
                    textEntry.TextId,
                    panel.Type_,
                    Sql.CrmProcessId(processId),
                    Sql.NullIfZeroOrLess(addToPanel),
                    panel.ParentId,
                    panel.Order,
                    panel.Name,
                    panel.ExtendAction,
                    panel.DisplayAs);

                foreach (FieldControlPanelAttribute attr in panel.Attributes)
                {
                    conn.ExecuteStatement(
                        "INSERT INTO portal_tabs_attr (fieldconfigid, tab, entry, attr_mode, attr_key, value, value_type) VALUES (?,?,?,?,?,?,?)",
                        fieldConfigId,
                        panel.Id,
                        attr.Entry,
                        attr.EditMode,
                        attr.Key,
                        attr.Value,
                        attr.ValueType);
                }
            }

            foreach (FieldControlField fcField in fc.Fields)
            {
                string token = fcField.Token;
                SqlTextEntry labelTextEntry = Sql.TextEntry(fcField.LabelTextGroupId, fcField.LabelTextId);
                SqlTextEntry toolTipTextEntry = Sql.TextEntry(fcField.ToolTipTextGroupId, fcField.ToolTipTextId);
                // writeable is fixed to 1 in the SQL and webconfigname is bound to null, so 14 of
                // the 15 columns take values from the field. fcField.Id is stored as nr.
                conn.ExecuteStatement(
                    "INSERT INTO portal_fieldgroup_entry (fieldconfigid, nr, tab, width, fieldid, writeable, tableid, labeltextgroupid, labeltextid, func, webconfigname, linkid, tooltiptextgroupid, tooltiptextid, token) VALUES (?,?,?,?,?,1,?,?,?,?,?,?,?,?,?)",
                    fieldConfigId,
                    fcField.Id, //// nr
                    fcField.PanelId,
                    fcField.Width,
                    fcField.FieldId,
                    fcField.TableId,
                    labelTextEntry.TextGroupId,
                    labelTextEntry.TextId,
                    fcField.Function,
                    null,
                    fcField.LinkId,
                    toolTipTextEntry.TextGroupId,
                    toolTipTextEntry.TextId,
                    token);
            }
        }

        /// <summary>
        /// Existing sort rows are deleted first, so a null SortFields clears them all. The fields
        /// are renumbered from 1 in enumeration order, and each number is written back to the
        /// entity's Id. With three sort fields previously numbered 4, 7 and 9, the rows get nr 1, 2
        /// and 3.
        /// </summary>
        private void UpdateSortFields()
        {
            FieldControl fc = Entity;
            int fieldConfigId = fc.Id;
            IDatabaseConnection conn = _dao.Connection;
            conn.ExecuteStatement("DELETE FROM portal_fieldgroup_sort WHERE fieldconfigid = ?", fieldConfigId);

            IEntityCollection<FieldControlSortField> sortFields = fc.SortFields;
            if (sortFields == null)
            {
                return;
            }

            int count = 1;
            foreach (FieldControlSortField s in sortFields)
            {
                // The tableid and fieldid columns are written from the pair returned by Sql.Field
                // rather than straight from the sort field.
                SqlField f = Sql.Field(s.TableId, s.FieldId);
                s.Id = count++;
                conn.ExecuteStatement(
                    "INSERT INTO portal_fieldgroup_sort (fieldconfigid, nr, fieldid, direction, tableid, linkid) VALUES (?,?,?,?,?,?)",
                    fieldConfigId,
                    s.Id,
                    f.FieldId,
                    s.SortOrder,
                    f.TableId,
                    Sql.NullIfZeroOrLess(s.LinkId));
            }
        }

        /// <summary>
        /// Saved by the DAO under Entity.Id, which after Create is already the new control's id.
        /// </summary>
        private void UpdateFieldAttributes()
        {
            _dao.UpdateFieldAttributes(Entity.Id, Entity.FieldAttributes);
        }

        private void UpdateAttributes()
        {
            _dao.UpdateAttributes(Entity.Id, Entity.Attributes);
        }

        #endregion
    }
}
