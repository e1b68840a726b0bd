/*
 * Stages a data model in temporary portal tables inside one database transaction, then runs a
 * stored procedure that applies it. Initialize must come first: it sets the vertical, opens a
 * connection if needed, starts the transaction, drops the previous upgrade tables and builds the
 * vertical-aware insert statements. The Insert methods, UpgradeDatabase and LogUpgrade all run on
 * that connection. The caller then calls Commit or Rollback and finally Cleanup.
 */
using System;

using update.Configuration.Contracts.Maintenance;
using update.Configuration.Data;

namespace update.Configuration.Services.Maintenance.DatabaseSchemaUpdate
{
    public sealed class DatabaseSchemaUpdateDao : IDatabaseSchemaUpdateDao
    {
        private IDatabaseConnection _connection;
        private IDatabaseTransaction _transaction;

        private string _insertFieldSql;
        private string _insertTableSql;

        private int _verticalId;

        public void Initialize(int verticalId)
        {
            _verticalId = verticalId;

            // An already open connection is reused; a closed or missing one is replaced.
            if (_connection == null || !_connection.IsOpen)
                _connection = Database.OpenConnection();

            _transaction = _connection.BeginTransaction();

            _connection.ExecuteStoredProcedure("portal_drop_upgradetables");

            // The braced column names are handed to Sql.VerticalSql with the vertical id, so the
            // final column list comes from that helper. The twelve placeholders must match the
            // twelve arguments passed in InsertField.
            _insertFieldSql = Sql.VerticalSql(verticalId,
                "INSERT INTO tmp_portal_field (tableid, fieldid, fieldtextid, fieldname, type, ucat, sortable, UniqueFieldId, CatalogNr, {FieldId}, {CatalogNr}, verticalid) "
                        + "VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)");
            _insertTableSql = Sql.VerticalSql(verticalId,
                "INSERT INTO tmp_portal_table (tableid, og, {InfoAreaId}, tablename, verticalid) "
                        + "VALUES (?,?,?,?,?)");
        }

        public void Commit()
        {
            _transaction.Commit();
        }

        public void Rollback()
        {
            if (_transaction != null)
                _transaction.Rollback();
        }

        /// <summary>
        /// Each field is set to null after disposal, so repeated calls do nothing, and the next
        /// Initialize opens a new connection.
        /// </summary>
        public void Cleanup()
        {
            if (_transaction != null)
            {
                _transaction.Dispose();
                _transaction = null;
            }

            if (_connection != null)
            {
                _connection.Dispose();
                _connection = null;
            }
        }

        public void InsertTable(string infoAreaId, int tableVerticalId, InfoAreaSchema infoArea)
        {
            _connection.ExecuteVerticalInsert(_insertTableSql,
                infoArea.InfoAreaIndex, infoAreaId, infoArea.InfoAreaId, infoArea.InfoAreaLabel, tableVerticalId);
        }

        /// <summary>
        /// The relation type is stored one higher than LinkType, so LinkType 0 is written as 1.
        /// Both table ids must already be assigned before this is called.
        /// </summary>
        public void InsertRelation(LinkSchema relation, InfoAreaSchema targetInfoArea, InfoAreaSchema infoArea)
        {
            _connection.ExecuteStatement("INSERT INTO tmp_portal_relations (tableid, relatedtableid, relationtype, linkid, linkname, verticalid) "
                        + "VALUES (?, ?, ?, ?, ?, ?)",
                infoArea.TableId, targetInfoArea.TableId, relation.LinkType + 1,
                relation.LinkId, relation.LinkName, _verticalId);
        }

        public void InsertField(int fieldId, FieldSchema field, InfoAreaSchema infoArea, int parentCatalogFieldId, int fieldVerticalId)
        {
            _connection.ExecuteVerticalInsert(_insertFieldSql,
                infoArea.TableId, fieldId, field.Id, field.Label, field.DataType, parentCatalogFieldId, field.Sortable ? 1 : 0,
                field.FieldIdBase, field.CatalogNoBase, field.FieldId, field.CatalogNo, fieldVerticalId);
        }

        /// <summary>
        /// A timeout below 120 is raised to 300 for the stored procedure, then restored in finally
        /// even if the procedure fails; for example 30 becomes 300 and then 30 again. A timeout of
        /// 120 or more is left as it is.
        /// </summary>
        public void UpgradeDatabase()
        {
            bool changeTimeout = false;
            int oldTimeout = _connection.CommandTimeout;

            if (oldTimeout < 120)
            {
                changeTimeout = true;
                _connection.CommandTimeout = 300;
            }

            try
            {
                _connection.ExecuteStoredProcedure("portal_upgrade_mminfo", _verticalId);
            }
            finally
            {
                if (changeTimeout)
                {
                    _connection.CommandTimeout = oldTimeout;
                }
            }
        }

        public void LogUpgrade(string information)
        {
            // The log row uses fixed values for the config, language, operation and status
            // columns, and a local timestamp.
            _connection.ExecuteStatement("INSERT INTO PORTAL_BULKLOAD (configid, verticalid, languageid, operation, status, information, startdate) "
                        + "VALUES (?, ?, ?, ?, ?, ?, ?)",
                -1, _verticalId, -1, 1, 0, information, Sql.Value(DateTime.Now));
        }
    }
}
