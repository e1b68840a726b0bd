using System.Collections.Generic;
using System.Data;
using System.Linq;
using update.Configuration.Contracts;
using update.Configuration.Dao.Contracts;
using update.Configuration.Entities;
using update.Configuration.Data;
using update.Lib.Contracts;
using Field = update.Configuration.Entities.Field;

namespace update.Configuration.Dao
{
    [Export(typeof(IFindDao<Table>), Scope = "$transient")]
    internal class TableDao : SimpleDaoBase<Table>
    {
        public override IEnumerable<Table> Find(IConfigAndVerticalId configAndVertical)
        {
			// Sql.VerticalSql fills the {InfoAreaId}, {FieldId} and {CatalogNr} placeholders for
			// the given vertical. The SQL must be passed through it before it is run.
			string sql = Sql.VerticalSql(
				configAndVertical.VerticalId,
				@"SELECT portal_table.tableid, {InfoAreaId} as InfoAreaId, tablename, fieldid, {FieldId} as CrmFieldId, UniqueFieldId as CrmBaseFieldId, portal_field.FieldName, {CatalogNr} as CatalogNo, CatalogNr as BaseCatalogNo, ucat, portal_field.type, portal_table.deleted, portal_field.deleted as FieldDeleted, sortable, fieldtextid, portal_field.uniquefieldid, portal_field.catalognr, portal_table.verticalid FROM portal_table LEFT OUTER JOIN portal_field ON portal_table.tableid = portal_field.tableid AND NOT {FieldId} IS NULL WHERE (portal_table.verticalid = ? OR portal_table.verticalid = 0) AND NOT {InfoAreaId} IS NULL ORDER BY portal_table.tableid, portal_field.fieldid");
			
			// The timeout is raised because this query reads every table together with all its
			// fields. The setting stays on the shared Connection after this call returns.
			Connection.CommandTimeout = 60;

			DataTable table = Connection.ExecuteQuery(
				sql,
				configAndVertical.VerticalId);
			
            int fieldIdColumnIndex = table.ToColumnIndex("fieldid");

			IEntityWriter writer = EntityWriterProvider.Default.CreateEntityWriter();

	        // The left join gives a table with no fields one row where fieldid is NULL. The DBNull
	        // filter stops that row from creating an empty Field.
	        EntityDataTools.Read(table, writer,
								 new EntityReaderInfo<Table> { KeyColumn = 0 },
								 new EntityReaderInfo<Field>
								 {
									 Filter = EntityDataTools.DBNullFilter(fieldIdColumnIndex)
								 });


			return writer.GetRootCollectionOrEmpty<Table>();
		}

        public IEntityCollection<Table> FindInVertical(int verticalId, bool includeDeleted = false)
        {
            string sql = @"SELECT verticalid, og, tablename, deleted, tableid, {InfoAreaId} as InfoAreaId FROM portal_table WHERE (verticalid = ? OR verticalid = 0) AND ";
            
            if(!includeDeleted)
            {
                // By default, NULL and 0 both count as not deleted.
                sql += @"(Deleted is Null OR Deleted = 0) AND ";
            }

			sql += @"NOT {InfoAreaId} IS NULL ORDER BY {InfoAreaId}";

	        DataTable table = Connection.ExecuteQuery(
				Sql.VerticalSql(verticalId, sql),
		        verticalId);

            IEntityWriter writer = EntityWriterProvider.Default.CreateEntityWriter();

				EntityDataTools.Read(table, writer,
								 new EntityReaderInfo<Table>());

            return writer.GetRootCollectionOrEmpty<Table>();
        }

		public IEntityCollection<Table> FindAllWithRelations(string where, int verticalId)
		{
			// The where argument is pasted into the SQL as raw text. It must supply any joins and
			// end with WHERE or an AND, because the vertical condition is added right after it.
			string sql = @"SELECT DISTINCT portal_table.tableid, {InfoAreaId} as InfoAreaId, tablename FROM portal_table";

			sql += where;

			// This is the only ? placeholder, so any values inside the where text must be
			// literals.
			sql += @" (portal_table.verticalid = ? OR portal_table.verticalid = 0) AND ";

			sql += @" (portal_table.Deleted is null OR portal_table.deleted<>1) AND NOT {InfoAreaId} IS NULL ORDER BY portal_table.tablename";

			sql = Sql.VerticalSql(verticalId, sql);

			DataTable table = Connection.ExecuteQuery(sql,
			                                         verticalId);
			
			IEntityWriter writer = EntityWriterProvider.Default.CreateEntityWriter();

			EntityDataTools.Read(table, writer,
			                     new EntityReaderInfo<Table>());
			
			return writer.GetRootCollectionOrEmpty<Table>();
		}

		public Table ReadById(int tableId, int verticalId)
		{
            // Returns null when no row matches.
            var sql = Sql.VerticalSql(verticalId, @"SELECT verticalid, tableid, og, tablename, Deleted, {InfoAreaId} as InfoAreaId FROM portal_table WHERE tableid = ?");

			DataTable table = Connection.ExecuteQuery(sql,
														 tableId);

			IEntityWriter writer = EntityWriterProvider.Default.CreateEntityWriter();

			EntityDataTools.Read(table, writer, new EntityReaderInfo<Table>());

			return writer.GetRootCollectionOrEmpty<Table>().FirstOrDefault();
		}
    }
}
