/*
 * Copies one field control row, and on request its sort fields, panels, field entries, field
 * details and attributes, to a new control in the configuration and vertical given by a hierarchy.
 * The target field group is found by name through that hierarchy. A group owned by the same
 * configuration but another vertical is copied, and a group owned by another configuration and
 * another vertical is extended. The row inserts run in one transaction, and Entity ends with the
 * id of the resulting control.
 */
namespace update.Configuration.Dao.Commands
{
    using System.Diagnostics.CodeAnalysis;
    using update.Lib;
    using update.Configuration.Data;
    using update.Configuration.Dao;
    using update.Configuration.Entities;
    using update.Lib.Contracts;
    using update.Lib.Contracts.Annotations;

    internal class FieldControlCopyCommand : ICommand
    {
        private readonly FieldControlDao _dao;
        private readonly FieldGroupDao _fieldGroupDao;
        private readonly update.Configuration.Contracts.IConfigAndVerticalIdHierarchy _hierarchy;

        /// <summary>
        /// Both arguments are required. The field group DAO is created on the same connection as
        /// dao, so group reads, copies and extensions use that connection too.
        /// </summary>
        public FieldControlCopyCommand(
            [NotNull] FieldControlDao dao,
            [NotNull] update.Configuration.Contracts.IConfigAndVerticalIdHierarchy hierarchy)
        {
            if (dao == null)
            {
                throw new System.ArgumentNullException("dao");
            }

            if (hierarchy == null)
            {
                throw new System.ArgumentNullException("hierarchy");
            }

            _dao = dao;
            _fieldGroupDao = DaoTools.CreateDao<FieldGroupDao>(_dao.Connection);
            _hierarchy = hierarchy;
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
        /// When true, the new row's extendsparent is written after the insert; the insert itself
        /// does not copy that column, so otherwise the row keeps the column's default.
        /// </summary>
        public bool ExtendsParent
        {
            get;
            set;
        }

        public bool CopySortFields
        {
            get;
            set;
        }

        public bool CopyFields
        {
            get;
            set;
        }

        public bool CopyFieldDetails
        {
            get;
            set;
        }

        public bool CopyAttributes
        {
            get;
            set;
        }

        /// <summary>
        /// Requires Entity with a non-negative Id and ConfigId. The source rows are the ones keyed
        /// by Entity.Id, and Entity.Id is replaced by the id of the copy.
        /// </summary>
        public void Execute()
        {
            FieldControl fc = Entity;
            Assumes.NotNull(fc);
            int fcId = fc.Id;
            Assumes.IsTrue(fcId >= 0);
            int configId = fc.ConfigId;
            Assumes.IsTrue(configId >= 0);
            // The group is resolved by name through the hierarchy; the result is dereferenced
            // right away in CopyGroupIfNecessary.
            FieldGroup targetFG = _fieldGroupDao.ReadByName(_hierarchy, Entity.FieldGroupName, -1);
            int targetFGId = CopyGroupIfNecessary(targetFG);
            // A different id means the group was copied for this vertical. The control is then
            // looked up in the copied group by configuration and control type, Entity takes that
            // id, and no rows are inserted.
            if (targetFGId != targetFG.Id)
            {
                int fieldControlId = _dao.GetFieldControlIdOrDefault(configId, targetFGId, Entity.FieldControlTypeId);
                Assumes.IsTrue(fieldControlId >= 0);
                fc.SetId(fieldControlId);
                return;
            }

            // A group owned by another configuration and another vertical is extended into the
            // hierarchy first; in all other cases the original group id is kept.
            targetFGId = ExtendGroupIfNecessary(targetFG);
            IDatabaseConnection conn = _dao.Connection;
            using (IDatabaseTransaction trans = conn.BeginTransaction())
            {
                // Copies the source row with groupid and configid replaced. The parameters bind in
                // order to the target group id, Entity.ConfigId and the source id in the WHERE
                // clause, and the returned identity keys every copy below.
                int newId = conn.ExecuteIdentityInsert(
                    "portal_fieldgroup_control",
                    "fieldconfigid",
                    "groupid, controlid, infoid, configid, detailsformat, description",
                    "SELECT",
                    "?, controlid, infoid, ?, detailsformat, description FROM portal_fieldgroup_control WHERE fieldconfigid = ?",
                    targetFGId,
                    configId,
                    fcId);
                if (ExtendsParent)
                {
                    conn.ExecuteStatement("UPDATE portal_fieldgroup_control SET extendsparent = ? WHERE fieldconfigid = ?", Sql.Value(ExtendsParent), newId);
                }

                // Each optional copy reads the rows of the source control (fcId) and writes them
                // under newId, with every other column taken over unchanged.
                if (CopySortFields)
                {
                    conn.ExecuteStatement(
                        "INSERT INTO portal_fieldgroup_sort (fieldconfigid, nr, fieldid, direction, tableid, linkid) SELECT ?, nr, fieldid, direction, tableid, linkid FROM portal_fieldgroup_sort WHERE fieldconfigid = ?",
                        newId,
                        fcId);
                }

                if (CopyFields)
                {
                    // Panels in portal_tabs and field entries in portal_fieldgroup_entry are
                    // copied together under the single CopyFields flag.
                    conn.ExecuteStatement(
                        "INSERT INTO portal_tabs (fieldconfigid, textgroupid, textid, tab, type, processid, addtab, parent_id, ord, name, extend_action, display_as) SELECT ?, textgroupid, textid, tab, type, processid, addtab, parent_id, ord, name, extend_action, display_as FROM portal_tabs WHERE fieldconfigid = ?",
                        newId,
                        fcId);

                    conn.ExecuteStatement(
                        "INSERT INTO portal_fieldgroup_entry (fieldconfigid, nr, tab, width, fieldid, writeable, tableid, labeltextgroupid, labeltextid, func, webconfigname, linkid, tooltiptextgroupid, tooltiptextid, token) SELECT ?, nr, tab, width, fieldid, writeable, tableid, labeltextgroupid, labeltextid, func, webconfigname, linkid, tooltiptextgroupid, tooltiptextid, token FROM portal_fieldgroup_entry WHERE fieldconfigid = ?",
                        newId,
                        fcId);
                }

                if (CopyFieldDetails)
                {
                    conn.ExecuteStatement(
                        "INSERT INTO portal_fielddetails_new (fieldconfigid, tableid, fieldid, entry, attrmode, attrid, addvalue, linkid) SELECT ?, tableid, fieldid, entry, attrmode, attrid, addvalue, linkid FROM portal_fielddetails_new WHERE fieldconfigid = ?",
                        newId,
                        fcId);
                }

                if (CopyAttributes)
                {
                    conn.ExecuteStatement(
                        "INSERT INTO portal_fieldgroup_attr (fieldconfigid, attrname, attrvalue) SELECT ?, attrname, attrvalue FROM portal_fieldgroup_attr WHERE fieldconfigid = ?",
                        newId,
                        fcId);
                }

                // Entity.Id switches to the copy just before the transaction commits.
                fc.SetId(newId);
                trans.Commit();
            }
        }

        /// <summary>
        /// Copies the group only when the hierarchy's configuration already owns it under a
        /// different vertical. Returns the group's id, or -1 when the copy returned null.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
        private int CopyGroupIfNecessary(FieldGroup targetFieldGroup)
        {
            if (targetFieldGroup.ConfigId == _hierarchy.ConfigId && targetFieldGroup.VerticalId != _hierarchy.VerticalId)
            {
                targetFieldGroup = _fieldGroupDao.Copy(_hierarchy, targetFieldGroup.Id, targetFieldGroup.Name);
            }

            return targetFieldGroup != null ? targetFieldGroup.Id : -1;
        }

        /// <summary>
        /// Extends only when neither the configuration nor the vertical matches the hierarchy; a
        /// group with another configuration but the same vertical is used as it is.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
        private int ExtendGroupIfNecessary(FieldGroup targetFieldGroup)
        {
            if (targetFieldGroup.ConfigId != _hierarchy.ConfigId && targetFieldGroup.VerticalId != _hierarchy.VerticalId)
            {
                targetFieldGroup = _fieldGroupDao.Extend(_hierarchy, targetFieldGroup.Id, targetFieldGroup.Name, false);
            }

            return targetFieldGroup != null ? targetFieldGroup.Id : -1;
        }

        #endregion
    }
}
