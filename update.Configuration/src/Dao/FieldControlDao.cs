/*
 * Reads, creates, copies, moves, publishes and deletes field controls, which are rows of
 * portal_fieldgroup_control, together with their child rows in the entry, field details, tabs, tab
 * attribute, tab customization, sort and attribute tables, all tied to the control by
 * fieldconfigid. Reads run a query on Connection, push the DataTable through EntityDataTools into
 * an IEntityWriter, and usually pass the resulting collection through
 * EnterpriseDifferentiator.Filter before use. The bulk Find writes every child table into one
 * writer as separate root collections, and the Attach helpers then hang each child on its control
 * by FieldControlId. Writes demand Permission first, and most multi-statement writes run inside a
 * transaction from Connection so that an exception before Commit skips the commit. Lookups across
 * a configuration hierarchy sort by configid descending and take the first row, so the row with
 * the highest configid in the hierarchy wins.
 */
namespace update.Configuration.Dao
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Globalization;
    using System.Linq;
    using update.Configuration.Contracts;
    using update.Configuration.Contracts.Services;
    using update.Configuration.Dao.Commands;
    using update.Configuration.Data;
    using update.Configuration.Dao.Contracts;
    using update.Configuration.Entities;
    using update.Configuration.Exceptions;
    using update.Configuration.Lib;
    using update.Configuration.Security;
    using Exports = update.Lib.Contracts;
    using FieldControl = update.Configuration.Entities.FieldControl;
    using update.Lib.Extensions;
    using update.Lib.Logging;
    using FieldAttribute = update.Configuration.Entities.FieldAttribute;
    using FieldControlAttribute = update.Configuration.Entities.FieldControlAttribute;
    using ConfigurationInfo = update.Configuration.Entities.ConfigurationInfo;
    using FieldGroup = update.Configuration.Entities.FieldGroup;

    /// <summary>
    /// The Export attribute exposes this class as IFindDao&lt;FieldControl&gt; with scope
    /// "$transient". Connection, used by every method, is not declared here and so comes from
    /// SimpleDaoBase.
    /// </summary>
    [Exports.Export(typeof(IFindDao<FieldControl>), Scope = "$transient")]
    internal class FieldControlDao : SimpleDaoBase<FieldControl>
    {
        /// <summary>
        /// Parenthesized subquery that yields the fieldconfigid of every control in one configid
        /// whose field group has the given vertical id or vertical 0. Its two ? placeholders take
        /// the configuration id and then the vertical id, so every caller must append those two
        /// parameters in that order. The string ends in a closing parenthesis, which lets callers
        /// append " AND ..." or even "ORDER BY" straight after it.
        /// </summary>
        private const string FieldConfigsSql =
            "(SELECT fieldconfigid FROM portal_fieldgroup_control, portal_fieldgroup " +
            "WHERE portal_fieldgroup_control.configid = ? AND " +
            "(portal_fieldgroup.verticalid = ? OR portal_fieldgroup.verticalid = 0) AND " +
            "portal_fieldgroup.groupid = portal_fieldgroup_control.groupid)";

        /// <summary>
        /// Inserts a new field control through FieldControlUpdateCommand after an access check.
        /// Before the insert, the field group id may be swapped for an extended group in the
        /// entity's own configuration; when extending fails, that id becomes -1.
        /// </summary>
        public void Create(FieldControl entity, UnitHistoryInfo history = null)
        {
            // A null entity fails here, before any permission check or database work.
            if (entity == null) 
            {
                throw new ArgumentNullException("entity");
            }

            // Demand create access.
            Permission.DemandCreateAccess(entity);

            // Any id the caller set is discarded, so Create never reuses an existing
            // fieldconfigid.
            entity.Id = -1;

            // If the field group does not belong to the configuration to which the field control is to be saved to...
            entity.FieldGroupId = this.ExtendFieldGroupIfNecessary(entity, entity.FieldGroupId);

            // Create field control
            new FieldControlUpdateCommand(this)
            {
                // The optional history info is handed to the command unchanged; a null value is
                // passed through as null.
                Entity  = entity,
                History = history
            }.Execute();
        }

        /// <summary>
        /// Copies the control whose id the caller placed in entity.Id into a new row built from the
        /// entity's other properties, and returns the new fieldconfigid. Child rows are duplicated
        /// only when ExtendsParent is false; an extending copy gets the control row alone. Example:
        /// entity.Id 10 with ExtendsParent false gives a new id, say 57, and every child row with
        /// fieldconfigid 10 is inserted again with fieldconfigid 57.
        /// </summary>
        public int Copy(FieldControl entity, UnitHistoryInfo history = null, bool showHistory = true)
        {
            // entity.Id is never changed by this method, so it still holds the source id after the
            // copy.
            int sourceId = entity.Id;

            // Only negative ids are rejected; 0 counts as a valid source id.
            if (sourceId < 0)
            {
                throw new InvalidOperationException("Failed to copy field control! Property 'Id' must container the id of the source of the copy operation.");
            }

            // Demand create access.
            Permission.DemandCreateAccess(entity);

            // If the field group does not belong to the configuration to which the field control is to be saved to...
            entity.FieldGroupId = this.ExtendFieldGroupIfNecessary(entity, entity.FieldGroupId);

            // The insert, all child copies and the history entries share this transaction, so an
            // exception anywhere before tx.Commit leaves the commit unexecuted.
            using (var tx = Connection.BeginTransaction())
            {
                // Create field control.
                int id = Connection.ExecuteIdentityInsert(
                    table:       "portal_fieldgroup_control",
                    identityName:"fieldconfigid",
                    columnNames: "groupid, controlid, infoid, configid, extendsparent, description",
                    valuesPart1: "VALUES(",
                    valuesPart2: "?,?,?,?,?,?)",
                    parameters: new object[] 
                    { 
                        entity.FieldGroupId,
                        entity.FieldControlTypeId,
                        entity.FieldGroupInfoId,
                        entity.ConfigId,
                        entity.ExtendsParent,
                        entity.Description
                    });

                // Copy base information.
                if (!entity.ExtendsParent)
                {
                    // Each INSERT ... SELECT takes the new id as its first ? and sourceId as its
                    // second, which is the order of every parameter array in this block. The child
                    // tables are copied one by one; when the source has no rows in a table, that
                    // statement inserts nothing.
                    string statement    = @"INSERT INTO PORTAL_FIELDDETAILS_NEW (fieldconfigid, tableid, fieldid, entry, attrmode, attrid, addvalue, linkid) SELECT ?, tableid, fieldid, entry, attrmode, attrid, addvalue, linkid FROM portal_fielddetails_new WHERE fieldconfigid = ?";
                    Connection.ExecuteStatement(statement, new object[] { id, sourceId });

                    // Copy control details.
                    statement = @"INSERT INTO PORTAL_FIELDGROUP_ENTRY (fieldconfigid,nr,width,fieldid,tab, writeable,tableid, labeltextgroupid, labeltextid, func, webconfigname, linkid, tooltiptextgroupid, tooltiptextid, token) SELECT ?, nr, width, fieldid, tab, writeable, tableid, labeltextgroupid, labeltextid, func, webconfigname, linkid, tooltiptextgroupid, tooltiptextid, token FROM PORTAL_FIELDGROUP_ENTRY WHERE fieldconfigid = ?";
                    Connection.ExecuteStatement(statement, new object[] { id, sourceId });

                    // Copy controls panel details.
                    statement = @"INSERT INTO PORTAL_TABS (fieldconfigid, tab, textgroupid, textid, type, processid, addtab, parent_id, ord, name, extend_action, display_as) " +
                                " SELECT ?, tab, textgroupid, textid, type, processid, addtab, parent_id, ord, name, extend_action, display_as " +
                                " FROM PORTAL_TABS WHERE fieldconfigid = ?";
                    Connection.ExecuteStatement(statement, new object[] { id, sourceId });

                    // Copy controls panel attributes.
                    statement = @"INSERT INTO PORTAL_TABS_ATTR (fieldconfigid, tab, entry, attr_mode, attr_key, value, value_type) " +
                                " SELECT ?, tab, entry, attr_mode, attr_key, value, value_type " +
                                " FROM PORTAL_TABS_ATTR WHERE fieldconfigid = ?";
                    Connection.ExecuteStatement(statement, new object[] { id, sourceId });

                    // Copy sort fields.
                    statement = "INSERT INTO PORTAL_FIELDGROUP_SORT (fieldconfigid, nr, fieldid, direction, tableid, linkid) " +
                                "SELECT ?, nr, fieldid, direction, tableid, linkid FROM portal_fieldgroup_sort " +
                                "WHERE fieldconfigid = ?";
                    Connection.ExecuteStatement(statement, new object[] { id, sourceId });

                    // Copy attributes.
                    statement = "INSERT INTO PORTAL_FIELDGROUP_ATTR (fieldconfigid, attrname, attrvalue) " +
                                "SELECT ?, attrname, attrvalue FROM portal_fieldgroup_attr " +
                                "WHERE fieldconfigid = ?";
                    Connection.ExecuteStatement(statement, new object[] { id, sourceId });
                }

                // With showHistory false, no history is written at all, and the history argument
                // is ignored.
                if (showHistory)
                {
                    // Show the copy on field control history log.
                    var fieldControl = this.ReadById(sourceId, false);
                    // The copy is logged with the freshly inserted control as the new unit and the
                    // source control, read without child entities, as the one copied from.
                    UnitHistory.AddCopy(this.Connection, this.ReadById(id, false), fieldControl, history);

                    // And on Fieldgroup history log.
                    FieldGroup fieldGroup = DaoTools.CreateDao<FieldGroupDao>(Connection).ReadById(entity.FieldGroupId);
                    // The "from" configuration is the source control's ConfigId and the "to"
                    // configuration is the entity's ConfigId, so the message names both ends of
                    // the copy.
                    var configurationInfoDao = new ConfigurationInfoDao { Connection = Connection };
                    ConfigurationInfo from = configurationInfoDao.ReadById(fieldControl.ConfigId);
                    ConfigurationInfo to = configurationInfoDao.ReadById(entity.ConfigId);
                    // When the target field group cannot be read, the group log entry is skipped
                    // but the copy still commits.
                    if (fieldGroup != null)
                    {
                        // The group's ConfigId is overwritten in memory only, so the group log
                        // entry is filed under the destination configuration; nothing about the
                        // group is saved.
                        fieldGroup.ConfigId = entity.ConfigId;
                        // A configuration without a name is shown as an empty string in the
                        // message.
                        UnitHistory.AddUpdate(Connection, fieldGroup, new UnitHistoryInfo { Text = string.Format(CultureInfo.InvariantCulture, "Copied Control \"{0}\" from {1} to {2}", entity.ControlType, from.Name ?? string.Empty, to.Name ?? string.Empty) });
                    }
                }

                tx.Commit();
                return id;
            }
        }

        /// <summary>
        /// Copies a <see cref="FieldControl"/> identified by their id (<paramref name="existingFieldControlId"/>)
        /// and copies the field control data to the configuration identified by id (<paramref name="destinationConfigId"/>).
        /// </summary>
        /// <param name="existingFieldControlId">The id of a field control to copy from.</param>
        /// <param name="destinationConfigId">The id of a configuration to copy to.</param>
        /// <param name="copyFields">If <c>true</c> the fields are copied also; if <c>false</c> otherwise</param>
        /// <param name="copySortFields">If <c>true</c> the sort fields are copied also; if <c>false</c> otherwise</param>
        /// <param name="copyFieldDetails">If <c>true</c> the details are copied also; if <c>false</c> otherwise</param>
        /// <param name="copyAttributes">If <c>true</c> the attributes are copied also; if <c>false</c> otherwise</param>
        /// <returns>The id of the new field control at the new configuration.</returns>
        public int CopyFieldControl(int existingFieldControlId, int destinationConfigId, bool copyFields = true, bool copySortFields = true, bool copyFieldDetails = true, bool copyAttributes = true, bool extendsParent = false)
        {
            // Access is checked against the FieldControl type and against the destination
            // configuration id, not against any particular control.
            Permission.DemandCreateAccess(typeof(FieldControl));
            Permission.DemandCreateAccess(destinationConfigId);

            // No transaction is opened in this method, so each statement below runs on whatever
            // transaction the connection already has, and earlier inserts are not undone here if a
            // later one fails.
            IDatabaseConnection connection = Connection;

            // The "SELECT" form of the identity insert copies groupid, controlid, infoid,
            // detailsformat and description from the source row and puts destinationConfigId in
            // place of configid. The parameters go in the order destinationConfigId, then
            // existingFieldControlId. extendsparent is not in the column list, so the new row
            // starts without the source's value.
            int id = connection.ExecuteIdentityInsert(
                table: "portal_fieldgroup_control", 
                identityName: "fieldconfigid",
                columnNames: "groupid, controlid, infoid, configid, detailsformat, description",
                valuesPart1: "SELECT",
                valuesPart2: "groupid, controlid, infoid, ?, detailsformat, description FROM portal_fieldgroup_control WHERE fieldconfigid = ?",
                parameters: new object[] { destinationConfigId, existingFieldControlId });

            // extendsparent is written as a separate UPDATE, and only to set it true; with
            // extendsParent false the column is left as the insert produced it.
            if (extendsParent)
            {
                connection.ExecuteStatement("UPDATE portal_fieldgroup_control SET extendsparent = ? WHERE fieldconfigid = ?", new object[] { true, id });
            }

            // Each copy flag below works independently, and each INSERT takes the new id and then
            // the source id.
            if (copySortFields)
            {
                connection.ExecuteStatement(
                    @"INSERT INTO portal_fieldgroup_sort (fieldconfigid, nr, fieldid, direction, tableid, linkid)
                      SELECT ?, nr, fieldid, direction, tableid, linkid FROM portal_fieldgroup_sort
                      WHERE fieldconfigid = ?",
                    new object[] { id, existingFieldControlId });
            }

            // copyFields copies both the panel rows in portal_tabs and the field entries in
            // portal_fieldgroup_entry. PORTAL_TABS_ATTR rows are not copied by any branch of this
            // method.
            if (copyFields)
            {
                connection.ExecuteStatement(
                    @"INSERT INTO portal_tabs (fieldconfigid, textgroupid, textid, tab, type, processid, addtab, parent_id, ord, name, extend_action, display_as)
                      SELECT ?, textgroupid, textid, tab, type, processid, addtab, parent_id, ord, name, extend_action, display_as FROM portal_tabs
                      WHERE fieldconfigid = ?",
                    new object[] { id, existingFieldControlId });

                connection.ExecuteStatement(
                    @"INSERT INTO portal_fieldgroup_entry (fieldconfigid, nr, tab, width, fieldid, writeable, tableid, labeltextgroupid, labeltextid, func, webconfigname, linkid, tooltiptextgroupid, tooltiptextid, token)
                      SELECT ?, nr, tab, width, fieldid, writeable, tableid, labeltextgroupid, labeltextid, func, webconfigname, linkid, tooltiptextgroupid, tooltiptextid, token
                      FROM portal_fieldgroup_entry
                      WHERE fieldconfigid = ?",
                    new object[] { id, existingFieldControlId });
            }

            if (copyFieldDetails)
            {
                connection.ExecuteStatement(
                    @"INSERT INTO portal_fielddetails_new (fieldconfigid, tableid, fieldid, entry, attrmode, attrid, addvalue, linkid)
                      SELECT ?, tableid, fieldid, entry, attrmode, attrid, addvalue, linkid
                      FROM portal_fielddetails_new
                      WHERE fieldconfigid = ?",
                    new object[] { id, existingFieldControlId });
            }

            if (copyAttributes)
            {
                connection.ExecuteStatement(
                    @"INSERT INTO portal_fieldgroup_attr (fieldconfigid, attrname, attrvalue)
                      SELECT ?, attrname, attrvalue FROM portal_fieldgroup_attr
                      WHERE fieldconfigid = ?",
                    new object[] { id, existingFieldControlId });
            }

            // The new id is returned whether or not any child rows were copied.
            return id;
        }

        /// <summary>
        /// Upserts one column of the customization row keyed by control id and panel name. The
        /// column is picked by customizationType and the value is converted to match it. Example:
        /// Collapsed with "true" writes Sql.Value(true) into column collapsed, inserting the row if
        /// no row for that id and name exists yet.
        /// </summary>
        public void CreateOrUpdateCustomization(int fieldControlId, string panelName, FieldControlCustomizationType customizationType, object fieldValue)
        {
            Permission.DemandUpdateAccess(typeof(FieldControl));
            Permission.DemandCreateAccess(typeof(FieldControlPanelCustomization));

            // An unsupported customization type throws ArgumentException here, before any SQL
            // runs.
            string fieldName = ToFieldName(customizationType);

            // A null value stays null, so the chosen column is written as NULL.
            fieldValue = GetFieldValue(customizationType, fieldValue);

            // The count decides between insert and update; the scalar is cast straight to int.
            var rowCount = (int) Connection.ExecuteQueryScalar(
                @"SELECT count(*) FROM portal_tabs_customize WHERE fieldconfigid = ? AND name = ? ",
                fieldControlId,
                panelName);

            // A new row gets only fieldconfigid, name and the chosen column; its other columns
            // keep their database defaults.
            if (rowCount == 0)
            {
                // A column name cannot be a ? parameter, so it is formatted into the SQL text
                // through Sql.Identifier, while the value itself stays a parameter.
                Connection.ExecuteStatement(
                    string.Format(
                        CultureInfo.CurrentCulture,
                        "INSERT INTO portal_tabs_customize (fieldconfigid, name, {0}) VALUES (?,?,?)",
                        Sql.Identifier(fieldName)),
                    fieldControlId, 
                    panelName, 
                    fieldValue);
            }
            else
            {
                // The UPDATE touches every row that matches both fieldconfigid and name, and
                // changes only the chosen column.
                Connection.ExecuteStatement(
                    string.Format(
                        CultureInfo.CurrentCulture,
                        "UPDATE portal_tabs_customize SET {0} = ? {1}",
                        Sql.Identifier(fieldName),
                        " WHERE fieldconfigid = ? AND name = ? "),
                    fieldValue, 
                    fieldControlId, 
                    panelName);
            }
        }

        /// <summary>
        /// Maps a customization type to its column in portal_tabs_customize: Order to "ord",
        /// DisplayAs to "display_as" and Collapsed to "collapsed"; any other value throws.
        /// </summary>
        private static string ToFieldName(FieldControlCustomizationType type)
        {
            switch (type)
            {
                case FieldControlCustomizationType.Order:
                    return "ord";

                case FieldControlCustomizationType.DisplayAs:
                    return "display_as";

                case FieldControlCustomizationType.Collapsed:
                    return "collapsed";

                default:
                    throw new ArgumentException("Invalid field", "type");
            }
        }

        /// <summary>
        /// Converts a raw value into the type its column holds: Order and DisplayAs become Int32,
        /// and Collapsed becomes a Boolean wrapped by Sql.Value. Both conversions use the current
        /// culture. A value that Convert cannot handle, such as "abc" for Order, throws the
        /// exception from Convert.
        /// </summary>
        private static object GetFieldValue(FieldControlCustomizationType type, object value)
        {
            if (value == null)
            {
                return null;
            }

            switch (type)
            {
                // Order and DisplayAs share the integer branch. Example: "3" becomes 3.
                case FieldControlCustomizationType.Order:  // Integer
                case FieldControlCustomizationType.DisplayAs:
                    return Convert.ToInt32(value, CultureInfo.CurrentCulture);

                // Example: "false" becomes false before Sql.Value wraps it.
                case FieldControlCustomizationType.Collapsed:  // Boolean
                    return Sql.Value(Convert.ToBoolean(value, CultureInfo.CurrentCulture));

                default:
                    throw new ArgumentException("Invalid field", "type");
            }
        }

        /// <summary>
        /// Points a control that has no field group yet at the group with the same name that the
        /// hierarchy resolves, and uses that group's first info. When no group of that name is
        /// found, the control is left unchanged.
        /// </summary>
        public void ApplyClosestFieldGroup(FieldControl fieldControl, IConfigAndVerticalIdHierarchy hierarchy)
        {
            // A precondition: the control must not already carry a non-negative field group id.
            update.Lib.Assumes.IsTrue(fieldControl.FieldGroupId < 0);

            var fieldGroupDao = DaoTools.CreateDao<FieldGroupDao>(Connection);
            string fieldGroupName = fieldControl.FieldGroupName;

            // Without a group name on the control, the name is taken from the group of the stored
            // control with the same Id. That control must exist, because its result is
            // dereferenced straight away.
            if (string.IsNullOrEmpty(fieldGroupName))
            {
                FieldControl sourceControl = this.ReadById(fieldControl.Id);
                fieldGroupName = fieldGroupDao.ReadById(sourceControl.FieldGroupId).Name;
            }

            // The -1 is passed as the third argument of ReadByName, unlike PublishToParent, which
            // passes a table id in that position.
            FieldGroup @group = fieldGroupDao.ReadByName(hierarchy, fieldGroupName, -1);
            // @group.Infos.First() throws if the found group has no info entries.
            if (@group != null)
            {
                fieldControl.FieldGroupId = @group.Id;
                FieldGroupInfo info = @group.Infos.First();
                fieldControl.FieldGroupInfoId = info.Id;
            }
        }

        /// <summary>
        /// Loads one control with its fields in a single joined query, then adds child collections
        /// when asked and sets TableId and VerticalId from its field group. Returns null when no
        /// row survives the query and the filter. Because the join to portal_fieldgroup is inner, a
        /// control whose group row is missing reads as null.
        /// </summary>
        public FieldControl ReadById(int id, bool readChildEntities = true)
        {
            DataTable dataTable = Connection.ExecuteQuery(
                @"SELECT fgc.*,fge.*, fg.name, f.fieldtextid fieldtextid, t.og tableog
                  FROM portal_fieldgroup_control fgc
                    LEFT OUTER JOIN portal_fieldgroup_entry fge
                      ON fgc.fieldconfigid = fge.fieldconfigid
                    INNER JOIN portal_fieldgroup fg
                      ON fg.groupid = fgc.groupid
                    LEFT OUTER JOIN portal_field f
                      ON f.fieldid = fge.fieldid AND f.tableid = fge.tableid
                    LEFT OUTER JOIN portal_table t
                      ON t.tableid = fge.tableid
                  WHERE fgc.fieldconfigid = ?",
                id);

            // The control entity is keyed by the fieldconfigid column and each field by nr; the
            // left join gives one row per entry, or a single row with null entry columns for a
            // control without entries.
            int fieldConfigIdIndex = dataTable.ToColumnIndex("fieldconfigid");
            int fieldNrIndex       = dataTable.ToColumnIndex("nr");

            IEntityWriter writer = EntityWriterProvider.Default.CreateEntityWriter();
            // DBNullFilter skips rows whose nr is null, so a control without entries gets an empty
            // field list instead of a blank field.
            EntityDataTools.Read(dataTable, writer,
                new EntityReaderInfo<FieldControl> { KeyColumn = fieldConfigIdIndex },
                new EntityReaderInfo<FieldControlField>
                {
                    KeyColumn = fieldNrIndex,
                    Filter    = EntityDataTools.DBNullFilter(fieldNrIndex),
                    Action    = (row, reader, w) =>
                    {
                        // Each field is written as a nested entity; after its body is read,
                        // InfoAreaId and FieldTextId are filled from the joined tableog and
                        // fieldtextid columns, which are not part of the entry table.
                        writer.WriteStartEntity("FieldControlField");
                        reader.ReadBodyToEntityWriter(row, writer);
                        var entity = (FieldControlField) w.CurrentEntity;
                        entity.InfoAreaId = row.GetString("tableog");
                        entity.FieldTextId = row.GetString("fieldtextid");
                        writer.WriteEnd();
                    }
                });
            // After filtering, only the first control is kept; with a key column of fieldconfigid
            // there is at most one in practice.
            FieldControl fieldControl = EnterpriseDifferentiator.Filter(writer.GetRootCollectionOrEmpty<FieldControl>()).FirstOrDefault();

            if (fieldControl == null)
            {
                return null;
            }

            // The fields are filtered separately, because filtering the controls does not filter
            // the nested collection.
            fieldControl.Fields = EnterpriseDifferentiator.Filter(fieldControl.Fields);

            // With readChildEntities false, panels, attributes, field attributes, sort fields and
            // panel customizations stay as the entity was constructed.
            if (readChildEntities)
            {
                int fieldControlId = fieldControl.Id;

                fieldControl.Panels.AddRange(this.FindPanelsById(fieldControlId));
                fieldControl.Attributes.AddRange(this.FindAttributesById(fieldControlId));
                fieldControl.FieldAttributes.AddRange(this.FindFieldAttributesById(fieldControlId));
                fieldControl.SortFields.AddRange(this.FindSortFieldsById(fieldControlId));
                fieldControl.PanelCustomizations.AddRange(this.FindPanelCustomizationsById(fieldControlId));
            }

            // List, Search, MiniDetails and MatchupList controls without panels get a default
            // panel built in memory only. With readChildEntities false, Panels is never loaded, so
            // one is always created for these four types.
            if (fieldControl.ControlType == FieldControlType.List ||
                fieldControl.ControlType == FieldControlType.Search ||
                fieldControl.ControlType == FieldControlType.MiniDetails ||
                fieldControl.ControlType == FieldControlType.MatchupList)
            {
                if (fieldControl.Panels.Count == 0)
                {
                    // The panel id is at least 1 and otherwise the first field's PanelId. Example:
                    // a first field with PanelId 0 gives panel 1, one with PanelId 3 gives panel
                    // 3.
                    int panelId = 1;
                    
                    if (fieldControl.Fields != null && fieldControl.Fields.Count > 0)
                        panelId = Math.Max(panelId, fieldControl.Fields[0].PanelId);

                    // Create a default one.
                    fieldControl.Panels.Add(
                        new FieldControlPanel
                        {
                            Name = "Panel",
                            Id = panelId,
                            FieldControlId = fieldControl.Id
                        });

                    // Every field is moved to the default panel, so no field points at a panel the
                    // control does not hold.
                    if (fieldControl.Fields != null)
                    {
                        foreach (var field in fieldControl.Fields)
                        {
                            field.PanelId = panelId;
                        }
                    }
                }
            }

            // Set table id and vertical id from field group.
            FieldGroup group = DaoTools.CreateDao<FieldGroupDao>(Connection).ReadById(fieldControl.FieldGroupId);
            // When the group cannot be read, TableId and VerticalId keep whatever the row reader
            // put in them.
            if (group != null)
            {
                // TableId comes from the group's first info only; a group without infos leaves
                // TableId unchanged but VerticalId is still set.
                FieldGroupInfo info = group.Infos.FirstOrDefault();
                if (info != null)
                {
                    fieldControl.TableId = info.TableId;
                }
                fieldControl.VerticalId = group.VerticalId;
            }

            return fieldControl;
        }

        /// <summary>
        /// Resolves a group by name in the hierarchy and returns the control of the given type from
        /// that group or from the groups it extends, preferring the highest configid. Returns null
        /// when the group name does not resolve or no control matches.
        /// </summary>
        public FieldControl ReadByGroupName(IConfigAndVerticalIdHierarchy hierarchy, string groupName, int fieldControlTypeId)
        {
            FieldGroupDao fieldGroupDao = DaoTools.CreateDao<FieldGroupDao>(Connection);
            FieldGroup fieldGroup = fieldGroupDao.ReadByName(hierarchy, groupName, -1);

            if (fieldGroup == null)
            {
                return null;
            }

            List<FieldGroup> extendedFieldGroups = new List<FieldGroup>();

            // Only a group flagged ExtendsParent pulls in the groups it extends; otherwise the IN
            // list holds just its own id.
            if (fieldGroup.ExtendsParent)
            {
                extendedFieldGroups.AddRange(fieldGroupDao.FindExtendedGroups(hierarchy, groupName, fieldGroup.ConfigId));
            }

            // The IN list is built from formatted ints, with the resolved group first. Example:
            // group 5 extending groups 3 and 2 gives "(5,3,2)".
            string extendedFieldGroupIds = string.Format(
                CultureInfo.InvariantCulture,
                "({0})",
                string.Join(",",
                    new int[] { fieldGroup.Id } // order is important
                        .Concat(extendedFieldGroups.Select(fg => fg.Id))));

            // Rows are sorted by configid descending, so after the filter the control from the
            // highest configid in the hierarchy comes first.
            DataTable dataTable = Connection.ExecuteQuery(
                    @"SELECT * FROM portal_fieldgroup_control WHERE configid in " + Sql.InClause(hierarchy) +
                    " AND groupid in " + extendedFieldGroupIds + " AND controlid = ? ORDER BY controlid, configid desc", 
                    fieldControlTypeId);

            IEntityWriter entityWriter = EntityWriterProvider.Default.CreateEntityWriter();
            EntityDataTools.Read(dataTable, entityWriter, new EntityReaderInfo<FieldControl>());

            FieldControl control = EnterpriseDifferentiator.Filter(entityWriter.GetRootCollectionOrEmpty<FieldControl>()).FirstOrDefault();

            // The control's group is always in the IN list, so its vertical id comes either from
            // the resolved group or from exactly one extended group; Single throws if that
            // extended list holds the id zero times or more than once.
            if (control != null)
            {
                // Look for vertical id in child - parent relation to decide which value really counts.
                control.VerticalId = control.FieldGroupId == fieldGroup.Id ? 
                    fieldGroup.VerticalId : 
                    extendedFieldGroups.Single(fg => fg.Id == control.FieldGroupId).VerticalId;
            }                          

            return control;
        }

        /// <summary>
        /// Returns key facts for one control: its id, its configid, its group's configid and the
        /// group's extendsparent flag. Only the row whose infoid is 1 can join, so a control with
        /// another infoid yields null. The query also reads t.og and fg.groupid, but neither goes
        /// into the result.
        /// </summary>
        public FieldControlKeyInfo ReadKeyInfo(int id)
        {
            DataTable dataTable = Connection.ExecuteQuery(
                @"SELECT fgc.fieldconfigid, fgc.configid, t.og, fg.groupid, fg.configid as fgconfigid, fg.extendsparent
                  FROM portal_fieldgroup_control fgc, portal_table t, portal_fieldgroup_info fgi, portal_fieldgroup fg
                  WHERE fgc.groupid = fg.groupid AND fgc.groupid = fgi.groupid AND fgc.infoid = fgi.infoid AND fgc.infoid = 1 AND fgc.fieldconfigid = ? AND fgi.tableid = t.tableid
                  ORDER BY fgc.configid DESC",
                id);

            if (dataTable.Rows.Count <= 0)
            {
                return null;
            }
            // The first row is taken after sorting by configid descending; the values come by
            // column position, 0, 1, 4 and 5 of the select list.
            DataRow row = dataTable.Rows[0];
            return new FieldControlKeyInfo
            {
                FieldControlId        = row.GetInt32(0),
                FieldControlConfigId  = row.GetInt32(1),
                FieldGroupConfigId    = row.GetInt32(4),
                FieldGroupExtendsParent  = row.GetBoolean(5)
            };
        }

        /// <summary>
        /// Finds a control's key facts in two steps: first the group by name in the hierarchy
        /// configurations with the hierarchy's vertical or vertical 0, then the control of the
        /// given type in that group. A missing group throws ConfigurationUnitNotFoundException,
        /// while a group that exists without a matching control returns null.
        /// </summary>
        public FieldControlKeyInfo ReadKeyInfo(string name, string controlType, IConfigAndVerticalIdHierarchy hierarchy)
        {
            IDatabaseConnection connection = Connection;

            DataTable dataTable = connection.ExecuteQuery(
                @"SELECT groupid, configid, extendsparent
                  FROM portal_fieldgroup
                  WHERE configid IN " + Sql.InClause(hierarchy) + @" AND (verticalid = ?  OR verticalid = 0) AND name = ?
                  ORDER BY configid DESC",
                hierarchy.VerticalId,
                name);

            // The message shows the hierarchy's IN clause text and the vertical type, so it
            // identifies which configurations were searched.
            if (dataTable.Rows.Count <= 0)
            {
                throw new ConfigurationUnitNotFoundException(string.Format(
                    CultureInfo.InvariantCulture, 
                    "Field group '{0}' not found in configuration id {1} ({2}).", 
                    name, 
                    Sql.InClause(hierarchy),
                    VerticalIds.ToVerticalType(hierarchy.VerticalId)));
            }

            // When the name exists at several levels, the group with the highest configid wins,
            // and its id drives the second query.
            DataRow row = dataTable.Rows[0];
            int fgConfigId = row.GetInt32(1);
            int fgId = row.GetInt32(0);
            bool fgExtendsParent = row.GetBoolean(2);
            // The global-qualified name is needed because FieldControl in this file is aliased to
            // the entity class, not to the contracts type that converts the control type string.
            int id         = (int) global::update.Configuration.Contracts.FieldControl.ToFieldControlType(controlType);

            // The second query matches the chosen group and control type, again only rows with
            // infoid 1, across all configurations of the hierarchy.
            dataTable = connection.ExecuteQuery(
                @"SELECT fgc.fieldconfigid, configid, t.og, fgc.extendsparent
                  FROM portal_fieldgroup_control AS fgc, portal_table AS t, portal_fieldgroup_info AS fgi
                  WHERE fgc.groupid = fgi.groupid AND fgc.infoid = fgi.infoid AND fgc.infoid = 1
                    AND fgc.groupid = ? AND fgc.controlid = ? AND fgi.tableid = t.tableid
                    AND configid IN " + Sql.InClause(hierarchy) +
                @"
                  ORDER BY configid DESC",
                fgId,
                id);

            if (dataTable.Rows.Count <= 0)
            {
                return null;
            }

            // FieldGroupConfigId and FieldGroupExtendsParent come from the first query, while the
            // control values come from this one.
            row = dataTable.Rows[0];
            return new FieldControlKeyInfo
                       {
                           FieldGroupConfigId    = fgConfigId,
                           FieldControlId        = row.GetInt32(0),
                           FieldControlConfigId  = row.GetInt32(1),
                           FieldControlExtendsParent = row.GetBoolean(3),
                           FieldGroupExtendsParent = fgExtendsParent
                       };
        }

        /// <summary>
        /// Returns the control of the given group and type from the nearest other configuration in
        /// the hierarchy, leaving out the hierarchy's own ConfigId. Null is returned when no row
        /// matches.
        /// </summary>
        public FieldControl ReadNextParent(IConfigIdHierarchy hierarchy, int groupId, int fieldControlTypeId)
        {
            string statement = @"SELECT * from portal_fieldgroup_control " +
                               "WHERE groupid = ? and configid in " + Sql.InClause(hierarchy) + " and configid <> ? and controlid = ? " +
                               "ORDER BY configid desc";

            DataTable table = Connection.ExecuteQuery(
                statement, 
                groupId, 
                hierarchy.ConfigId, 
                fieldControlTypeId);

            // Only an empty query result gives null; if EnterpriseDifferentiator.Filter removes
            // every row, First throws InvalidOperationException instead.
            if (table.IsEmpty())
            {
                return null; 
            }
            IEntityWriter writer = EntityWriterProvider.Default.CreateEntityWriter();
            EntityDataTools.Read(table, writer, new EntityReaderInfo<FieldControl>());

            return EnterpriseDifferentiator.Filter(writer.GetRootCollectionOrEmpty<FieldControl>()).First();
        }

        /// <summary>
        /// The interface version of Find always converts placeholders.
        /// </summary>
        public override IEnumerable<FieldControl> Find(IConfigAndVerticalId configAndVertical)
        {
            return this.Find(configAndVertical, true);
        }

        /// <summary>
        /// Loads every control of a configuration and vertical, with all child collections, in a
        /// fixed number of queries and hangs the children on their controls in memory. The
        /// controls, fields and panels are filtered by EnterpriseDifferentiator; the other child
        /// collections are attached unfiltered.
        /// </summary>
        public IEnumerable<FieldControl> Find(IConfigAndVerticalId configAndVertical, bool convertPlaceholder)
        {
            // The private Find fills this writer with one root collection per entity type; when it
            // finds no controls it writes nothing, so every child collection below comes back
            // null.
            IEntityWriter entityWriter = EntityWriterProvider.Default.CreateEntityWriter();
            this.Find(configAndVertical, entityWriter);

            // Loading field controls (first level).
            IEntityCollection<FieldControl> fieldControls = EnterpriseDifferentiator.Filter(entityWriter.GetRootCollectionOrEmpty<FieldControl>());

            // Track associations back to field control.
            IEntityCollection<FieldControlField> fields = EnterpriseDifferentiator.Filter(entityWriter.GetRootCollectionOrNull<FieldControlField>());
            // A collection that was never written comes back null, which is what each null check
            // below tests before attaching.
            IEntityCollection<FieldAttribute> fieldAttributes = entityWriter.GetRootCollectionOrNull<FieldAttribute>();
            IEntityCollection<FieldControlSortField> sortFields = entityWriter.GetRootCollectionOrNull<FieldControlSortField>();
            IEntityCollection<FieldControlAttribute> attributes = entityWriter.GetRootCollectionOrNull<FieldControlAttribute>();
            IEntityCollection<FieldControlPanel> tabs = EnterpriseDifferentiator.Filter(entityWriter.GetRootCollectionOrNull<FieldControlPanel>());
            IEntityCollection<FieldControlPanelAttribute> tabsAttributes = entityWriter.GetRootCollectionOrNull<FieldControlPanelAttribute>();
            IEntityCollection<FieldControlPanelCustomization> tabsCustomizations = entityWriter.GetRootCollectionOrNull<FieldControlPanelCustomization>();

            if (fields != null)
            {
                AttachFields(fieldControls, fields);
            }

            if (fieldAttributes != null)
            {
                // With convertPlaceholder true, each field attribute's AdditionalValue is
                // rewritten by LegacyTools.ConvertPlaceholders before it is attached.
                if (convertPlaceholder)
                {
                    foreach (FieldAttribute fieldAttribute in fieldAttributes)
                    {
                        fieldAttribute.AdditionalValue = LegacyTools.ConvertPlaceholders(
                            fieldAttribute.AdditionalValue);
                    }
                }

                AttachFieldAttributes(fieldControls, fieldAttributes);
            }

            if (sortFields != null)
            {
                AttachSortFields(fieldControls, sortFields);
            }

            if (attributes != null)
            {
                AttachAttributes(fieldControls, attributes);
            }

            // Panels must be attached before panel attributes, because AttachPanelAttributes finds
            // each panel in the control's Panels; in the other order every panel attribute would
            // be dropped.
            if (tabs != null)
            {
                AttachPanels(fieldControls, tabs);
            }

            if (tabsAttributes != null)
            {
                AttachPanelAttributes(fieldControls, tabsAttributes);
            }

            if (tabsCustomizations != null)
            {
                AttachPanelCustomizations(fieldControls, tabsCustomizations);
            }

            return fieldControls;
        }

        /// <summary>
        /// Lists controls that can serve as copy sources for a table: controls of non-extending
        /// groups in the given vertical or vertical 0, whose group info has the given table id, of
        /// type Details, List, Search or Edit, in configurations with configid below 100000. Only
        /// Id, ConfigId, FieldGroupName and FieldControlTypeId are filled in.
        /// </summary>
        public IEnumerable<FieldControl> FindToCopy(IVerticalId vertical, int tableId)
        {
            // The four ? placeholders of the IN list take the four control types listed last in
            // the parameters, after the vertical id and table id.
            DataTable dataTable = Connection.ExecuteQuery(
                @"SELECT fieldconfigid, fg.name As fieldgroupname, ctrl.controlid AS controlid, c.configid AS configid 
                FROM PORTAL_FIELDGROUP fg, PORTAL_FIELDGROUP_INFO fi, PORTAL_FIELDGROUP_CONTROL fc, PORTAL_CONFIG c, PORTAL_CONTROL ctrl 
                WHERE fg.groupid = fi.groupid " +
                "AND fg.groupid = fc.groupid " +
                "AND fc.controlid = ctrl.controlid " +
                "AND fc.configid = c.configid " +
                "AND (fg.verticalid = ? OR fg.verticalid = 0) " +
                "AND fi.tableid = ? " +
                "AND (fg.extendsparent IS NULL OR fg.extendsparent = 0) " +
                "AND ctrl.controlid in (?,?,?,?) "+
                "AND c.configid < 100000 " +
                "ORDER BY ctrl.name, fg.name, c.configid, fg.verticalid, fg.configid DESC",
                vertical.VerticalId,
                tableId,
                FieldControlType.Details,
                FieldControlType.List,
                FieldControlType.Search,
                FieldControlType.Edit);

            // The query runs at once, but the result is a lazy LINQ projection over the loaded
            // rows, so each enumeration builds new FieldControl objects.
            return from row in dataTable.Rows.Cast<DataRow>()
                    select new FieldControl
                                {
                                    Id                      = row.GetInt32("fieldconfigid"),
                                    ConfigId                = row.GetInt32("configid"),
                                    FieldGroupName          = row.GetString("fieldgroupname"),
                                    FieldControlTypeId      = row.GetInt32("controlid")
                                };
        }

        /// <summary>
        /// Returns, for one group and the groups it extends, one control per control type from the
        /// hierarchy's configurations. Returns null, not an empty collection, when the group id
        /// does not exist.
        /// </summary>
        public IEntityCollection<FieldControl> FindByGroupId(IConfigAndVerticalIdHierarchy hierarchy, int groupId)
        {
            var fieldGroupDao = DaoTools.CreateDao<FieldGroupDao>(Connection);
            var fieldGroup = fieldGroupDao.ReadById(groupId);
            if (fieldGroup == null)
            {
                return null;
            }

            var extendedFieldGroups = new List<FieldGroup>();
            if (fieldGroup.ExtendsParent)
            {
                extendedFieldGroups.AddRange(fieldGroupDao.FindExtendedGroups(hierarchy, fieldGroup.Name, fieldGroup.ConfigId));
            }

            // Same IN list as in ReadByGroupName, with the given group id first.
            var extendedFieldGroupIds = string.Format(
                CultureInfo.InvariantCulture,
                "({0})",
                string.Join(
                    ",",
                    new[] { groupId }.Concat(extendedFieldGroups.Select(fg => fg.Id))));

            // The join to portal_fieldgroup supplies verticalid for the sort; the query has no ?
            // placeholders, since every value is already in the SQL text.
            DataTable table = Connection.ExecuteQuery(
                @"SELECT * FROM portal_fieldgroup_control, portal_fieldgroup
                            WHERE portal_fieldgroup_control.configid in " + Sql.InClause(hierarchy) + @"
                            AND portal_fieldgroup_control.groupid in " + extendedFieldGroupIds + @"
                            AND portal_fieldgroup_control.groupid = portal_fieldgroup.groupid
                            ORDER BY portal_fieldgroup_control.controlid, portal_fieldgroup_control.configid DESC, portal_fieldgroup.verticalid DESC");

            int controlIdIndex = table.ToColumnIndex("controlid");

            // A row is kept only when its controlid differs from the previous row's. With the sort
            // by controlid, configid descending and verticalid descending, that keeps the first
            // row of each control type. Example: rows (controlid 1, config 20), (1, 10), (2, 10)
            // keep (1, 20) and (2, 10).
            Func<DataRow, DataRow, bool> customFilter = (row, prevRow) => prevRow == null || !Equals(row[controlIdIndex], prevRow[controlIdIndex]);

            IEntityWriter writer = EntityWriterProvider.Default.CreateEntityWriter();
            EntityDataTools.Read(table, writer, new EntityReaderInfo<FieldControl> { Filter = customFilter });

            var fieldControls = EnterpriseDifferentiator.Filter(writer.GetRootCollectionOrEmpty<FieldControl>());
            // As in ReadByGroupName, each control takes the vertical id of the group it actually
            // belongs to.
            foreach (var fieldControl in fieldControls)
            {
                // Look for vertical id in child - parent relation to decide which value really counts.
                fieldControl.VerticalId = fieldControl.FieldGroupId == groupId ? 
                    fieldGroup.VerticalId : 
                    extendedFieldGroups.Single(fg => fg.Id == fieldControl.FieldGroupId).VerticalId;
            }

            return fieldControls;
        }

        /// <summary>
        /// Reads a control's panels ordered by tab, then runs one more query per panel for its
        /// attributes, matching the panel's Id against the tab column.
        /// </summary>
        public IEntityCollection<FieldControlPanel> FindPanelsById(int id)
        {
            DataTable table = Connection.ExecuteQuery(
                "SELECT * FROM portal_tabs WHERE fieldconfigid = ? ORDER BY tab", id);

            IEntityWriter writer = EntityWriterProvider.Default.CreateEntityWriter();
            EntityDataTools.Read(table, writer, new EntityReaderInfo<FieldControlPanel>());

            IEntityCollection<FieldControlPanel> rootCollection = EnterpriseDifferentiator.Filter(writer.GetRootCollectionOrEmpty<FieldControlPanel>());

            foreach (var fieldControlPanel in rootCollection)
            {
                table = Connection.ExecuteQuery(
                    @"SELECT * FROM PORTAL_TABS_ATTR where fieldconfigid = ? and tab = ? order by tab, entry",
                    id, 
                    fieldControlPanel.Id);

                // A new writer is used for each panel, so attributes of one panel never end up on
                // another.
                if (!table.IsEmpty())
                {
                    writer = EntityWriterProvider.Default.CreateEntityWriter();
                    EntityDataTools.Read(table, writer, new EntityReaderInfo<FieldControlPanelAttribute>());

                    var items = writer.GetRootCollectionOrEmpty<FieldControlPanelAttribute>();
                    fieldControlPanel.Attributes.AddRange(items);
                }
            }

            return rootCollection;
        }

        /// <summary>
        /// The single-table readers below apply no EnterpriseDifferentiator filter and return an
        /// empty collection when nothing matches.
        /// </summary>
        public IEntityCollection<FieldControlAttribute> FindAttributesById(int id)
        {
            DataTable dataTable = Connection.ExecuteQuery(
                "SELECT * FROM portal_fieldgroup_attr WHERE fieldconfigid = ?", id);

            IEntityWriter writer = EntityWriterProvider.Default.CreateEntityWriter();
            EntityDataTools.Read(dataTable, writer, new EntityReaderInfo<FieldControlAttribute>());

            return writer.GetRootCollectionOrEmpty<FieldControlAttribute>();
        }

        public IEntityCollection<FieldAttribute> FindFieldAttributesById(int id)
        {
            DataTable dataTable = Connection.ExecuteQuery(
                "SELECT * FROM portal_fielddetails_new WHERE fieldconfigid = ?", id);

            IEntityWriter writer = EntityWriterProvider.Default.CreateEntityWriter();
            EntityDataTools.Read(dataTable, writer, new EntityReaderInfo<FieldAttribute>());

            return writer.GetRootCollectionOrEmpty<FieldAttribute>();
        }

        public IEntityCollection<FieldControlSortField> FindSortFieldsById(int id)
        {
            DataTable dataTable = Connection.ExecuteQuery(
                "SELECT * FROM portal_fieldgroup_sort WHERE fieldconfigid = ?", id);

            IEntityWriter writer = EntityWriterProvider.Default.CreateEntityWriter();
            EntityDataTools.Read(dataTable, writer, new EntityReaderInfo<FieldControlSortField>());

            return writer.GetRootCollectionOrEmpty<FieldControlSortField>();
        }

        public IEntityCollection<FieldControlPanelCustomization> FindPanelCustomizationsById(int id)
        {
            DataTable dataTable = Connection.ExecuteQuery(
                "SELECT * FROM PORTAL_TABS_CUSTOMIZE WHERE fieldconfigid = ?", id);

            IEntityWriter writer = EntityWriterProvider.Default.CreateEntityWriter();
            EntityDataTools.Read(dataTable, writer, new EntityReaderInfo<FieldControlPanelCustomization>());

            return writer.GetRootCollectionOrEmpty<FieldControlPanelCustomization>();
        }
        
        /// <summary>
        /// Deletes the field control identified by its id. If its field group extends its parent and contains
        /// only this field control, the field group is deleted instead.
        /// </summary>
        /// <param name="id">The id of the field control to be deleted.</param>
        public void Delete(int id, bool deleteGroupIfEmpty = true, UnitHistoryInfo history = null, bool showHistory = true)
        {
            // When the control is the only one in an extending group, the whole group is deleted
            // through FieldGroupDao and this method returns at once, running none of the steps
            // below and writing none of this method's history.
            if (deleteGroupIfEmpty && DeleteFieldGroupIfSingleFieldControl(id))
                return;

            // The control is read with all child entities inside the transaction, so the history
            // entry holds its full state before deletion.
            using (var tx = Connection.BeginTransaction())
            {
                // An unknown id does nothing: there is no exception, no delete and no commit.
                FieldControl fieldControl = this.ReadById(id);
                if (fieldControl != null)
                {
                    Permission.DemandDeleteAccess(fieldControl);
                    // id is an int, so the formatted WHERE clause holds only a number; DeleteWhere
                    // removes the child rows and then the control row.
                    this.DeleteWhere("WHERE fieldconfigid=" + id);
                    if (showHistory)
                    {
                        UnitHistory.AddDelete(Connection, fieldControl, history);

                        // Also present a log entry for the field group.
                        FieldGroup fieldGroup = DaoTools.CreateDao<FieldGroupDao>(Connection).ReadById(fieldControl.FieldGroupId);
                        if (fieldGroup != null)
                        {
                            // The group's ConfigId is set in memory only, so its log entry is
                            // filed under the deleted control's configuration.
                            fieldGroup.ConfigId = fieldControl.ConfigId;
                            UnitHistory.AddUpdate(Connection, fieldGroup, new UnitHistoryInfo { Text = string.Format(CultureInfo.InvariantCulture, "Deleted Control \"{0}\"", fieldControl.ControlType) });
                        }
                    }
                    tx.Commit();
                }
            }
        }

        /// <summary>
        /// Deletes all <see cref="FieldControl"/> instances for a specific configuration.
        /// </summary>
        /// <param name="configId">The configation for which all associated field controls and corresponding children will be deleted.</param>
        public void Delete(IConfigId configId)
        {
            // Deletes every control of one configuration, with all their child rows, across all
            // verticals. It writes no history and performs no per-control permission check beyond
            // these two demands.
            Permission.DemandDeleteAccess(typeof(FieldControl));
            Permission.DemandDeleteAccess(configId);

            this.DeleteWhere(string.Format(CultureInfo.CurrentCulture, " WHERE configid={0}", configId.ConfigId));
        }

        /// <summary>
        /// Deletes all panel customizations of one control and writes a history entry only when at
        /// least one row was removed. An unknown id does nothing.
        /// </summary>
        public void DeleteFieldControlCustomizations(int id)
        {
            FieldControl fieldControl = this.ReadById(id);

            if (fieldControl != null)
            {
                Permission.DemandUpdateAccess(fieldControl);
                Permission.DemandDeleteAccess(typeof(FieldControlPanelCustomization));

                var count = Connection.ExecuteStatement("DELETE FROM PORTAL_TABS_CUSTOMIZE WHERE fieldconfigid = ?", id);
                if (count > 0)
                {
                    UnitHistory.AddUpdate(Connection, fieldControl, new UnitHistoryInfo { Text = "Deleted customizations." });
                }
            }
        }

        /// <summary>
        /// Deletes the controls chosen by a WHERE clause on PORTAL_FIELDGROUP_CONTROL, together
        /// with all their child rows. The clause must start with "WHERE" and use only that table's
        /// columns, because it is reused both inside the subselect and in the final delete.
        /// </summary>
        private void DeleteWhere(string where)
        {
            IDatabaseConnection      connection = Connection;
            // Every child delete finds its control ids through this subselect, so the control rows
            // must still exist while the children are deleted.
            string             subSelectSql = @"SELECT fieldconfigid FROM PORTAL_FIELDGROUP_CONTROL " + where;

            // The control rows are removed last; deleting them first would leave the subselect
            // empty and keep every child row.
            using (var tx = connection.BeginTransaction())
            {
                // Delete field attributes.
                connection.ExecuteStatement(@"DELETE FROM PORTAL_FIELDGROUP_ENTRY WHERE fieldconfigid IN (" + Sql.InClause(subSelectSql) + ")");

                // Delete field attribute details.
                connection.ExecuteStatement(@"DELETE FROM PORTAL_FIELDDETAILS_NEW WHERE fieldconfigid IN (" + Sql.InClause(subSelectSql) + ")");

                // Delete customizations.
                connection.ExecuteStatement(@"DELETE FROM PORTAL_TABS_CUSTOMIZE WHERE fieldconfigid IN (" + Sql.InClause(subSelectSql) + ")");

                // Delete attributes.
                connection.ExecuteStatement(@"DELETE FROM PORTAL_TABS_ATTR WHERE fieldconfigid IN (" + Sql.InClause(subSelectSql) + ")");

                // Delete tabs / panels.
                connection.ExecuteStatement(@"DELETE FROM PORTAL_TABS WHERE fieldconfigid IN (" + Sql.InClause(subSelectSql) + ")");

                // Delete sort fields.
                connection.ExecuteStatement(@"DELETE FROM PORTAL_FIELDGROUP_SORT WHERE fieldconfigid IN (" + Sql.InClause(subSelectSql) + ")");

                // Delete attributes.
                connection.ExecuteStatement(@"DELETE FROM PORTAL_FIELDGROUP_ATTR WHERE fieldconfigid IN (" + Sql.InClause(subSelectSql) + ")");

                // Delete control.
                connection.ExecuteStatement(@"DELETE FROM PORTAL_FIELDGROUP_CONTROL " + where);

                tx.Commit();
            }
        }

        /// <summary>
        /// Replaces all field attribute rows of a control: every existing row is deleted, then the
        /// given attributes are inserted with entry numbers 0, 1, 2, and so on, in enumeration
        /// order. A null sequence leaves the control with none.
        /// </summary>
        public void UpdateFieldAttributes(int fieldControlId, IEnumerable<FieldAttribute> fieldAttributes)
        {
            // The per-control check runs only when the control exists; for an unknown id the
            // delete and inserts still run after the type-level demand.
            Permission.DemandUpdateAccess(typeof(FieldControlAttribute));

            using (var tx = Connection.BeginTransaction())
            {
                FieldControl fieldControl = this.ReadById(fieldControlId);
                if (fieldControl != null)
                {
                    Permission.DemandUpdateAccess(fieldControl);
                }

                Connection.ExecuteStatement(@"DELETE FROM portal_fielddetails_new WHERE fieldconfigid = ?", fieldControlId);

                if (fieldAttributes != null)
                {
                    // Each attribute's Id is overwritten with its position. Example: three
                    // attributes get entries 0, 1 and 2 whatever Ids they had before.
                    int attrId = 0;
                    foreach (FieldAttribute fieldAttribute in fieldAttributes)
                    {
                        fieldAttribute.Id = attrId++;
                        // Each inserted row takes its fieldconfigid from the attribute's own
                        // FieldControlId, while the delete above uses the fieldControlId argument,
                        // so the two must match for the rows to stay with this control.
                        Connection.ExecuteStatement(
                            @"INSERT INTO PORTAL_FIELDDETAILS_NEW (fieldconfigid, tableid, fieldid, entry, attrmode, attrid, addvalue, linkid) 
                              VALUES (?,?,?,?,?,?,?,?)",
                            fieldAttribute.FieldControlId,
                            fieldAttribute.TableId,
                            fieldAttribute.FieldId,
                            fieldAttribute.Id,
                            fieldAttribute.EditMode,
                            fieldAttribute.AttributeId,
                            Sql.NullIfEmpty(fieldAttribute.AdditionalValue),
                            fieldAttribute.LinkId);
                    }
                }

                tx.Commit();
            }
        }

        /// <summary>
        /// Replaces all name/value attributes of a control: the existing rows are deleted and the
        /// given ones inserted with their own FieldControlId. A null sequence leaves the control
        /// with no attributes.
        /// </summary>
        public void UpdateAttributes(int fieldControlId, IEnumerable<FieldControlAttribute> attributes)
        {
            Permission.DemandUpdateAccess(typeof(FieldControlAttribute));

            using (var tx = Connection.BeginTransaction())
            {
                FieldControl fieldControl = this.ReadById(fieldControlId);
                if (fieldControl != null)
                {
                    Permission.DemandUpdateAccess(fieldControl);
                }

                Connection.ExecuteQuery("DELETE FROM portal_fieldgroup_attr WHERE fieldconfigid = ?", fieldControlId);

                if (attributes != null)
                {
                    foreach (FieldControlAttribute fieldControlAttribute in attributes)
                    {
                        Connection.ExecuteStatement(
                            "INSERT INTO portal_fieldgroup_attr (fieldconfigid, attrname, attrvalue) VALUES (?,?,?)",
                            fieldControlAttribute.FieldControlId,
                            fieldControlAttribute.Name,
                            fieldControlAttribute.Value);
                    }
                }

                tx.Commit();
            }
        }

        /// <summary>
        /// Only groupid changes; the child rows stay keyed by fieldconfigid and so move with the
        /// control. Nothing here checks that the destination group exists, opens a transaction or
        /// writes history.
        /// </summary>
        public void MoveControlToGroup(int fieldControlId, int destinationFieldGroupId)
        {
            // Move fieldcontrol to another FieldGroup.
            //
            // Example:
            // MoveControlToGroup(4251310, 4347206)
            //
            // Before:
            // fieldconfigid  groupid  controlid  infoid   configid
            // 4251310        4247206  1          1        1
            // 
            // After:
            // fieldconfigid  groupid  controlid  infoid   configid
            // 4251310        4347206  1          1        1

            FieldControl fieldControl = this.ReadById(fieldControlId);
            // An unknown control id does nothing.
            if (fieldControl != null)
            {
                Permission.DemandUpdateAccess(fieldControl);
                Connection.ExecuteStatement(
                    "UPDATE PORTAL_FIELDGROUP_CONTROL SET groupid = ? WHERE fieldconfigid = ?",
                    destinationFieldGroupId,
                    fieldControlId);
            }
        }

        /// <summary>
        /// Moves a control from the hierarchy's own configuration to its parent configuration. A
        /// control of the same group name and type already at exactly the parent level is deleted
        /// and its group reused; otherwise a parent-level group is found or created. The child
        /// group is flagged extendsparent, unit history is moved and logged, and the reloaded
        /// control is returned. Everything runs in one transaction, but a failed history move is
        /// only logged and does not stop the publish.
        /// </summary>
        public FieldControl PublishToParent(IConfigAndVerticalIdHierarchy hierarchy, int childFieldControlId, UnitHistoryInfo history = null)
        {
            using (var tx = Connection.BeginTransaction())
            {
                // Demand publish access.
                Permission.DemandAccess(typeof(FieldControl), "Publish");

                // A control belongs to a hierarchy level only when both its ConfigId and its
                // VerticalId equal that level's.
                Func<FieldControl, IConfigAndVerticalId, bool> controlMatchesHiearchyLevel = (fc, cv) => fc.ConfigId == cv.ConfigId && fc.VerticalId == cv.VerticalId;

                FieldGroupDao fieldGroupDao = DaoTools.CreateDao<FieldGroupDao>(Connection);

                // publishId is the source of the publish operation
                int publishId = hierarchy.ConfigId;

                // parent targetConfigurationId
                IConfigAndVerticalIdHierarchy parent         = hierarchy.Parent;
                // parentConfigId is the target of the move; publishId, the child configuration, is
                // kept for messages and history.
                int                           parentConfigId = parent.ConfigId;

                // Read field control.
                FieldControl childControl = this.ReadById(childFieldControlId, readChildEntities: false);
                if (childControl == null)
                {
                    throw new ConfigurationUnitNotFoundException(string.Format(CultureInfo.InvariantCulture, 
                        "Field control with id \"{0}\" not found.", childFieldControlId));
                }

                // A control inherited from another level is refused, so only controls stored at
                // exactly this configuration and vertical can be published.
                if (!controlMatchesHiearchyLevel(childControl, hierarchy))
                {
                    throw new InvalidOperationException(string.Format(
                        CultureInfo.InvariantCulture,
                        "You are not allowed to publish the field control with id \"{0}\".",
                        childFieldControlId));
                }

                string controlGroupName = childControl.FieldGroupName;
                int    groupId          = childControl.FieldGroupId;
                FieldGroup childGroup = fieldGroupDao.ReadById(groupId);
                // childGroup's ConfigId is set in memory to the child configuration, so the later
                // history entry records the group's state before the publish.
                childGroup.ConfigId = publishId;

                // Delete children at parent level.
                FieldControl parentControl = this.ReadByGroupName(parent, controlGroupName, childControl.FieldControlTypeId);
                // ReadByGroupName may return a control from a configuration even higher than the
                // parent; that one is left alone, and only a control at exactly the parent level
                // is replaced.
                if (parentControl != null && controlMatchesHiearchyLevel(parentControl, parent))
                {
                    groupId = parentControl.FieldGroupId;
                    // The parent control and its child rows are deleted, and the child control row
                    // then moves into their place.
                    this.DeleteWhere("WHERE fieldconfigid=" + parentControl.Id);
                }
                else
                {
                    // The group name is looked up at the parent level with the child's table id;
                    // when none exists, a group is created there.
                    FieldGroup fieldGroup = fieldGroupDao.ReadByName(parent, controlGroupName, childControl.TableId);

                    if (fieldGroup == null)
                    {
                        fieldGroup = fieldGroupDao.Create(parent, controlGroupName, childControl.TableId, null, true);
                        // If Create returns null, groupId keeps the child's group id, and the
                        // control still moves with that group.
                        if (fieldGroup != null)
                        {
                            groupId = fieldGroup.Id;
                        }
                    }
                    else
                    {
                        groupId = fieldGroup.Id;
                    }
                }

                // If parent group extends parent, extend target control.
                groupId = this.ExtendFieldGroupIfNecessary(parent, groupId, true);

                // Field groups always extends parent at publish(!) if everything worked fin up to this point
                Connection.ExecuteStatement("UPDATE PORTAL_FIELDGROUP SET extendsparent = 1 WHERE groupid = ?", childGroup.Id);

                // Move the field control to the parent configuration and the target field group
                Connection.ExecuteStatement("UPDATE PORTAL_FIELDGROUP_CONTROL SET configid = ?, groupid = ? WHERE fieldconfigid = ?",
                    parentConfigId, 
                    groupId, 
                    childFieldControlId);

                // The history move is wrapped so that a failure is only logged as a warning and
                // the publish still reaches tx.Commit.
                try
                {
                    // try to move unit history to new location
                    Connection.ExecuteStatement("UPDATE PORTAL_UNITHISTORY SET configid = ? WHERE unittype = ? AND unitid = ?",
                        parentConfigId,
                        UnitType.FieldControl.ToString(),
                        childFieldControlId);
                }
                catch(Exception ex)
                {
                    Log.Current.Warning(LogFacilities.Database, string.Format(CultureInfo.InvariantCulture, 
                        "Moving unit history for field control \"{0}\" of field group \"{1}\" failed (ConfigId: {2}, VerticalId: {3}).",
                        childControl.ControlType,
                        controlGroupName,
                        publishId,
                        hierarchy.VerticalId), ex);
                }

                // Publish group text if existing text config won.
                DaoTools.CreateDao<TextGroupDao>(Connection).PublishToParent(hierarchy, "SelfAdmin_FieldControl");

                // The configuration names are read only for the history messages.
                ConfigurationInfoDao configurationInfoDao = new ConfigurationInfoDao { Connection = Connection };
                ConfigurationInfo fromConfigInfo = configurationInfoDao.ReadById(publishId);
                ConfigurationInfo toConfigInfo = configurationInfoDao.ReadById(parentConfigId);

                // Reload the child control due to changed configid
                childControl = this.ReadById(childFieldControlId, readChildEntities: true);

                string historyMessage = string.Format(CultureInfo.CurrentCulture, "Moved from \"{0}\" to \"{1}\".", fromConfigInfo.Name, toConfigInfo.Name);
                // The first entry logs the publish on the reloaded control, which now carries the
                // parent configuration id.
                UnitHistory.Add(Connection, "Publish", childControl, null, BuildHistory(historyMessage, history));
                // The group is read again from the control's new FieldGroupId, the group in the
                // parent configuration.
                FieldGroup fieldGroupChild = fieldGroupDao.ReadById(childControl.FieldGroupId);
                if (fieldGroupChild != null)
                {
                    // The target group is logged under the parent configuration with childGroup as
                    // its previous state, and childGroup is then logged on its own with the same
                    // message.
                    fieldGroupChild.ConfigId = parentConfigId;
                    historyMessage = string.Format(CultureInfo.InvariantCulture, "Moved control \"{0}\" from \"{1}\" to \"{2}\".", childControl.ControlType, fromConfigInfo.Name, toConfigInfo.Name);
                    var unitHistoryInfo = BuildHistory(historyMessage, history);
                    UnitHistory.Add(Connection, "Publish", fieldGroupChild, childGroup, unitHistoryInfo);
                    UnitHistory.Add(Connection, "Publish", childGroup, null, unitHistoryInfo);
                }

                tx.Commit();
                return childControl;
            }
        }

        /// <summary>
        /// Builds the history info for a publish. When the caller gave history, its text comes
        /// first, followed by two spaces, a CRLF, a space and the new text. Example: "Release" and
        /// "Moved ..." give "Release  \r\n Moved ...". A new object is always returned and the
        /// caller's object is left unchanged.
        /// </summary>
        private static UnitHistoryInfo BuildHistory(string text, UnitHistoryInfo history)
        {
            if (null != history)
            {
                return new UnitHistoryInfo
                {
                    Text = string.Format(CultureInfo.InvariantCulture, "{0}  \r\n {1}", history.Text, text)
                };
            }

            return new UnitHistoryInfo { Text = text };
        }

        /// <summary>
        /// Returns the id of the control of a group and type, or -1. With ThisOrParentConfiguration
        /// the whole hierarchy is searched and the highest configid wins; any other scope looks
        /// only at the hierarchy's own configuration.
        /// </summary>
        public int GetFieldControlIdOrDefault(IConfigAndVerticalIdHierarchy hierarchy, int fieldGroupId, FieldControlType controlType, EntityLookupScope scope)
        {
            if (scope == EntityLookupScope.ThisOrParentConfiguration)
            {
                // The scalar is the first row's fieldconfigid, or null when no row matches.
                var id = Connection.ExecuteQueryScalar(@"SELECT fieldconfigid FROM PORTAL_FIELDGROUP_CONTROL WHERE groupid = ? AND controlid = ? AND configid IN " + Sql.InClause(hierarchy) + " ORDER BY configid DESC", fieldGroupId, (int)controlType);

                if (id != null)
                {
                    return (int)id;
                }

                return -1;
            }

            return GetFieldControlIdOrDefault(hierarchy.ConfigId, fieldGroupId, (int) controlType);
        }

        /// <summary>
        /// Exact lookup in one configuration; if several rows match, the scalar takes whichever
        /// comes first, and -1 means none.
        /// </summary>
        public int GetFieldControlIdOrDefault(int configId, int fieldGroupId, int controlTypeId)
        {
            var id = this.Connection.ExecuteQueryScalar(@"SELECT fieldconfigid FROM PORTAL_FIELDGROUP_CONTROL WHERE groupid = ? AND controlid = ? AND configid = ?", fieldGroupId, controlTypeId, configId);

            if (id != null)
            {
                return (int)id;
            }

            return -1;
        }

        /// <summary>
        /// Deletes the field detail rows with the given attribute id from every control of the
        /// configuration whose group has the given vertical or vertical 0. It writes no history.
        /// </summary>
        public void BulkDeleteItemAttributes(IConfigAndVerticalId configAndVertical, FieldAttributeId fieldAttributeId)
        {
            Permission.DemandUpdateAccess(typeof(FieldControl));
            Permission.DemandUpdateAccess(configAndVertical);

            const string statement = "DELETE FROM portal_fielddetails_new " +
                                     "WHERE fieldconfigid IN " +
                                     FieldConfigsSql + 
                                     " AND attrid = ?";

            // The parameter order, configuration id then vertical id then attribute id, follows
            // the placeholders: two in FieldConfigsSql and the last in "attrid = ?".
            this.Connection.ExecuteStatement(
                statement, 
                configAndVertical.ConfigId, 
                configAndVertical.VerticalId, 
                (int)fieldAttributeId);
        }

        /// <summary>
        /// Returns the group id a control should use in the given configuration and vertical. The
        /// group is kept when it is unknown or when either its configid or its verticalid matches;
        /// otherwise FieldGroupDao.Extend supplies an extended group, and -1 is returned when that
        /// yields null. Create and Copy pass the control itself as the configuration and vertical;
        /// PublishToParent passes the parent level with publish true.
        /// </summary>
        private int ExtendFieldGroupIfNecessary(IConfigAndVerticalId configAndVerticalId, int fieldGroupId, bool publish = false)
        {
            DataTable fieldGroupTable = this.Connection.ExecuteQuery(
                @"SELECT name, verticalid, configid FROM portal_fieldgroup WHERE groupid = ?",
                fieldGroupId);

            // An unknown group id is passed back unchanged, so the caller's value survives.
            if (fieldGroupTable.IsEmpty())
            {
                return fieldGroupId;
            }

            int verticalId = fieldGroupTable.Rows[0].GetInt32("verticalid");
            int configId = fieldGroupTable.Rows[0].GetInt32("configid");
            string groupName = fieldGroupTable.Rows[0].GetString("name");

            // Either match is enough. Example: a group with config 1 and vertical 0, used in
            // config 5 with vertical 0, is kept because the verticals match; the same group used
            // in config 5 with vertical 2 is extended.
            if (configAndVerticalId.ConfigId == configId || configAndVerticalId.VerticalId == verticalId)
            {
                return fieldGroupId;
            }

            FieldGroup fieldGroupExtended = DaoTools.CreateDao<FieldGroupDao>(Connection).Extend(configAndVerticalId, fieldGroupId, groupName, publish);

            return fieldGroupExtended != null ? fieldGroupExtended.Id : -1;
        }

        /// <summary>
        /// Deletes the control's whole group, and returns true, only when the control exists, its
        /// group has extendsparent set, and the group holds exactly one control, which must be this
        /// one. Example: a group with two controls returns false and deletes nothing.
        /// </summary>
        private bool DeleteFieldGroupIfSingleFieldControl(int id)
        {
            FieldGroupDao fieldGroupDao = DaoTools.CreateDao<FieldGroupDao>(Connection);

            DataTable dataTable = this.Connection.ExecuteQuery(
                              @"SELECT portal_fieldgroup.groupid, portal_fieldgroup.extendsparent
                                FROM portal_fieldgroup_control, portal_fieldgroup
                                WHERE fieldconfigid = ? AND portal_fieldgroup.groupid = portal_fieldgroup_control.groupid",
                              id);

            if (dataTable.IsEmpty())
            {
                return false;
            }

            int groupId = dataTable.Rows[0].GetInt32("groupid");
            if (!dataTable.Rows[0].GetBoolean("extendsparent"))
            {
                return false;
            }

            // The count covers every configuration, so a group whose controls sit in different
            // configurations is not deleted here.
            if ((int) this.Connection.ExecuteQueryScalar("SELECT COUNT(*) FROM portal_fieldgroup_control WHERE groupid = ?", groupId) != 1)
            {
                return false;
            }

            fieldGroupDao.Delete(groupId, null);

            return true;
        }

        /// <summary>
        /// Fills the writer with root collections for one configuration and vertical: controls,
        /// fields, sort fields, field attributes, attributes, panels, panel attributes and panel
        /// customizations. Every child query uses FieldConfigsSql with the same two parameters, so
        /// the children cover the same set of controls as the first query. The public Find then
        /// links them.
        /// </summary>
        private void Find(IConfigAndVerticalId configAndVertical, IEntityWriter writer)
        {
            DataTable dataTable = Connection.ExecuteQuery(
				@"SELECT 
				         fg.name, 
				         fg.groupid, 
				         fgi.infoid, 
				         fgc.controlid, 
				         fgc.fieldconfigid, 
				         fgc.configid, 
				         fgi.tableid, 
				         fgc.extendsparent, 
 				         fgc.description
				  FROM 
				         portal_fieldgroup_control fgc, 
				         portal_fieldgroup_info fgi, 
				         portal_fieldgroup fg
				  WHERE 
				         fgc.groupid=fgi.groupid AND 
				         fgi.groupid=fg.groupid AND 
				         fgc.infoid=fgi.infoid AND 
				         fgc.configid = ? AND 
					    (fg.verticalid = ? OR fg.verticalid = 0)
				  ORDER BY fg.name, fg.configid DESC, fgi.infoid, fgc.controlid",
                configAndVertical.ConfigId,
                configAndVertical.VerticalId);

            // With no controls, nothing at all is written, which the public Find sees as null
            // child collections.
            if (dataTable.Rows.Count <= 0)
            {
                return;
            }

            EntityDataTools.Read<FieldControl>(dataTable, writer);

            // Correlated subqueries supply tableog and fieldtextid in place of the joins used in
            // ReadById, giving one row per entry.
            dataTable = Connection.ExecuteQuery(
                "SELECT fge.nr, fge.fieldid, fge.width, fge.tab, fge.labeltextgroupid, " +
                "fge.labeltextid, fge.writeable, fge.tableid, fge.func, fge.webconfigname, fge.fieldconfigid, fge.linkid, fge.tooltiptextgroupid, fge.tooltiptextid, fge.token, " +
                "(select og from portal_table where tableid = fge.tableid) as tableog," +
                "(select fieldtextid from portal_field where fieldid = fge.fieldid AND tableid = fge.tableid) as fieldtextid " +
                "FROM portal_fieldgroup_entry fge WHERE fge.fieldconfigid IN " +
                FieldConfigsSql +
                " ORDER BY fieldconfigid, nr",
                configAndVertical.ConfigId, configAndVertical.VerticalId);

            // Unlike ReadById, no key column or null filter is set, because every row here is a
            // real entry.
            EntityDataTools.Read(
                dataTable,
                writer,
                new EntityReaderInfo<FieldControlField>
                    {
                        Action = (row, reader, w) =>
                                 {
                                     writer.WriteStartEntity("FieldControlField");
                                     reader.ReadBodyToEntityWriter(row, writer);
                                     var entity = (FieldControlField)w.CurrentEntity;
                                     entity.InfoAreaId = row.GetString("tableog");
                                     entity.FieldTextId = row.GetString("fieldtextid");
                                     writer.WriteEnd();
                                 }
                    });

            dataTable = Connection.ExecuteQuery(
                "SELECT * FROM portal_fieldgroup_sort WHERE fieldconfigid IN " +
                FieldConfigsSql +
                "ORDER BY fieldconfigid, nr",
                configAndVertical.ConfigId, configAndVertical.VerticalId);

            EntityDataTools.Read<FieldControlSortField>(dataTable, writer);

            dataTable = Connection.ExecuteQuery(
                "SELECT fieldconfigid, tableid, fieldid, entry, attrmode, attrid, addvalue, linkid FROM portal_fielddetails_new WHERE fieldconfigid IN " +
                FieldConfigsSql +
                "ORDER BY fieldconfigid, tableid, fieldid, entry",
                configAndVertical.ConfigId, configAndVertical.VerticalId);

            EntityDataTools.Read<FieldAttribute>(dataTable, writer);

            dataTable = Connection.ExecuteQuery(
                "SELECT fieldconfigid, attrname, attrvalue FROM portal_fieldgroup_attr WHERE fieldconfigid IN " +
                FieldConfigsSql +
                "ORDER BY fieldconfigid, attrname",
                configAndVertical.ConfigId, configAndVertical.VerticalId);

            EntityDataTools.Read<FieldControlAttribute>(dataTable, writer);

            // Panels, panel attributes and customizations are each read as flat root collections;
            // the public Find nests panel attributes under panels afterwards.
            dataTable = Connection.ExecuteQuery(
                "SELECT * FROM portal_tabs WHERE fieldconfigid IN " +
                FieldConfigsSql +
                "ORDER BY fieldconfigid, tab",
                configAndVertical.ConfigId, configAndVertical.VerticalId);

            EntityDataTools.Read<FieldControlPanel>(dataTable, writer);

            dataTable = Connection.ExecuteQuery(
                "SELECT * FROM portal_tabs_attr WHERE fieldconfigid IN " +
                FieldConfigsSql +
                " ORDER BY fieldconfigid, tab, entry",
                configAndVertical.ConfigId, configAndVertical.VerticalId);

            EntityDataTools.Read<FieldControlPanelAttribute>(dataTable, writer);

            dataTable = Connection.ExecuteQuery(
                "SELECT * FROM portal_tabs_customize WHERE fieldconfigid IN " +
                FieldConfigsSql + 
                " ORDER BY fieldconfigid, name",
                configAndVertical.ConfigId, configAndVertical.VerticalId);

            EntityDataTools.Read<FieldControlPanelCustomization>(dataTable, writer);
        }

        /// <summary>
        /// Each attach helper adds a child to the control whose id equals the child's
        /// FieldControlId; a child whose control is not in the collection, for example because the
        /// filter removed it, is silently dropped.
        /// </summary>
        private static void AttachFields(IEntityCollection<FieldControl> fieldControls, IEnumerable<FieldControlField> fields)
        {
            foreach (var field in fields)
            {
                FieldControl fieldControl;
                if (fieldControls.TryGetById(field.FieldControlId, out fieldControl))
                {
                    fieldControl.Fields.Add(field);
                }
            }
        }

        private static void AttachFieldAttributes(IEntityCollection<FieldControl> fieldControls, IEnumerable<FieldAttribute> fieldAttributes)
        {
            foreach (var fieldAttribute in fieldAttributes)
            {
                FieldControl fieldControl;
                if (fieldControls.TryGetById(fieldAttribute.FieldControlId, out fieldControl))
                {
                    fieldControl.FieldAttributes.Add(fieldAttribute);
                }
            }
        }

        private static void AttachSortFields(IEntityCollection<FieldControl> fieldControls, IEnumerable<FieldControlSortField> sortFields)
        {
            foreach (var sortField in sortFields)
            {
                FieldControl fieldControl;
                if (fieldControls.TryGetById(sortField.FieldControlId, out fieldControl))
                {
                    fieldControl.SortFields.Add(sortField);
                }
            }
        }

        private static void AttachAttributes(IEntityCollection<FieldControl> fieldControls, IEnumerable<FieldControlAttribute> attributes)
        {
            foreach (var attribute in attributes)
            {
                FieldControl fieldControl;
                if (fieldControls.TryGetById(attribute.FieldControlId, out fieldControl))
                {
                    fieldControl.Attributes.Add(attribute);
                }
            }
        }

        private static void AttachPanels(IEntityCollection<FieldControl> fieldControls, IEnumerable<FieldControlPanel> tabs)
        {
            foreach (var tab in tabs)
            {
                FieldControl fieldControl;
                if (fieldControls.TryGetById(tab.FieldControlId, out fieldControl))
                {
                    fieldControl.Panels.Add(tab);
                }
            }
        }

        /// <summary>
        /// Panel attributes need two lookups, the control by FieldControlId and then the panel on
        /// it by PanelId; an attribute whose panel is missing is dropped, so panels must already be
        /// attached.
        /// </summary>
        private static void AttachPanelAttributes(IEntityCollection<FieldControl> fieldControls, IEnumerable<FieldControlPanelAttribute> panelAttributes)
        {
            foreach (var tabAttribute in panelAttributes)
            {
                FieldControl fieldControl;
                if (fieldControls.TryGetById(tabAttribute.FieldControlId, out fieldControl))
                {
                    FieldControlPanel tab;
                    fieldControl.Panels.TryGetById(tabAttribute.PanelId, out tab);
                    if (tab != null)
                    {
                        tab.Attributes.Add(tabAttribute);
                    }
                }
            }
        }

        /// <summary>
        /// Customizations hang on the control itself, not on a panel, so no panel lookup is needed.
        /// </summary>
        private static void AttachPanelCustomizations(IEntityCollection<FieldControl> fieldControls, IEnumerable<FieldControlPanelCustomization> panelCustomizations)
        {
            foreach (var tabCustomization in panelCustomizations)
            {
                FieldControl fieldControl;
                if (fieldControls.TryGetById(tabCustomization.FieldControlId, out fieldControl))
                {
                    fieldControl.PanelCustomizations.Add(tabCustomization);
                }
            }
        }
    }
}
