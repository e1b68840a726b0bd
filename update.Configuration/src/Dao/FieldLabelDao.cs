/*
 * Loads the field labels of one configuration and vertical, keeping one label per table and field,
 * and deletes a single label row after a delete-permission check.
 */
using System.Data;
using update.Configuration.Contracts;
using update.Configuration.Data;
using update.Lib.Contracts;

namespace update.Configuration.Dao
{
    [Export(typeof (Contracts.IFindDao<Entities.FieldLabel>), Scope = ExportScope.Transient)]
    internal class FieldLabelDao : SimpleDaoBase<Entities.FieldLabel>
    {
        /// <summary>
        /// Rows are sorted by tableid, fieldid, then verticalid descending. So when the requested
        /// vertical id is above 0, a vertical-specific row comes before the vertical 0 row of the
        /// same pair. The predicate is true only for the first row of each (tableid, fieldid) pair.
        /// For example, rows (3, 7, vertical 4) and (3, 7, vertical 0) give true, then false.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<Entities.FieldLabel> Find(IConfigAndVerticalId configAndVertical)
        {
            Entities.IEntityWriter writer = Entities.EntityWriterProvider.Default.CreateEntityWriter();
            Entities.EntityDataTools.Read<Entities.FieldLabel>(
                Connection.ExecuteQuery(
                    "SELECT portal_field_label.tableid, fieldid, textgroupid, textid FROM portal_field_label WHERE portal_field_label.configid = ? AND (portal_field_label.verticalid = ? OR portal_field_label.verticalid = 0) ORDER BY portal_field_label.tableid, fieldid, verticalid DESC",
                    configAndVertical.ConfigId, configAndVertical.VerticalId), writer,
                (DataRow row, DataRow previousRow) => previousRow == null || !Equals(previousRow[0], row[0]) ||
                                                      !Equals(previousRow[1], row[1]));

            return writer.GetRootCollectionOrEmpty<Entities.FieldLabel>();
        }

        public void Delete(int tableId, int fieldId, int configId, int verticalId)
        {
            Security.Permission.DemandDeleteAccess(typeof(Entities.FieldLabel));

            Data.DbParameter[] parameters = Data.DbParameters.Create(tableId, fieldId, configId, verticalId);
            Connection.ExecuteStatement(
                "DELETE FROM portal_field_label WHERE tableid = ? AND fieldid = ? AND configid = ? AND verticalid = ?",
                parameters);
        }
    }
}
