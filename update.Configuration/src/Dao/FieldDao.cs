/*
 * Reads field definitions from portal_field joined to portal_table and builds Field entities
 * through an entity writer, setting each one's InfoAreaId from the table's og column.
 * FindByTableId and Find share the same columns and row handling and differ only in table filter
 * and ordering. ReadFieldByTableId builds on FindByTableId, and GetTableIDbyInfoArea maps an
 * info-area id back to a table id.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using update.Configuration.Contracts;
using update.Configuration.Dao.Contracts;
using update.Configuration.Data;
using update.Configuration.Entities;
using update.Configuration.Lib;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;
using Field = update.Configuration.Entities.Field;

namespace update.Configuration.Dao
{
	[Export(typeof(IFindDao<Field>), Scope = "$transient")]
	internal class FieldDao : SimpleDaoBase<Field>
	{
		public IEntityCollection<Field> FindByTableId(int tableId, int verticalId, bool includeDeleted=false)
		{
			// The braced names {CatalogNr} and {FieldId} are placeholders handed to
			// Sql.VerticalSql with the vertical id. Rows of vertical 0 are read together with the
			// requested vertical. The string ends in AND, so a fragment appended below must
			// complete the WHERE clause.
			var sql = "SELECT f.verticalid, f.tableid, f.fieldid, f.fieldtextid, f.fieldname, f.type, f.ucat, f.sortable, f.Deleted, f.CatalogNr as BaseCatalogNo, f.{CatalogNr} as CatalogNo, f.UniqueFieldId as CrmBaseFieldId, {FieldId} as CrmFieldId, t.og tableog FROM portal_field f, portal_table t WHERE f.tableid = ? AND t.tableid = f.tableid AND (f.verticalid = ? OR f.verticalid = 0) AND ";

			if (!includeDeleted)
			{
				// This fragment keeps its own trailing AND so the field-id condition appended next
				// still joins. With includeDeleted, that condition follows the base string's AND
				// directly.
				sql += " (f.Deleted Is Null OR f.Deleted = 0) AND";
			}
			
			sql += " NOT f.{FieldId} IS NULL ORDER BY f.{FieldId}";

			DataTable table = Connection.ExecuteQuery(Sql.VerticalSql(verticalId, sql), tableId, verticalId);

			IEntityWriter entityWriter = EntityWriterProvider.Default.CreateEntityWriter();

			EntityDataTools.Read(table, entityWriter, new EntityReaderInfo<Field>
			{
				Action = (row, reader, w) =>
				{
					entityWriter.WriteStartEntity("Field");

					reader.ReadBodyToEntityWriter(row, entityWriter);

					((Field)w.CurrentEntity).InfoAreaId = row.GetString("tableog");

					entityWriter.WriteEnd();
				}
			});

			return entityWriter.GetRootCollectionOrEmpty<Field>().Filter();
		}

		/// <summary>
		/// Fields belong to the data model, not to a configuration: returns the fields of every table
		/// for the vertical, read like FindByTableId (deleted fields and fields without a field id left out).
		/// </summary>
		public override IEnumerable<Field> Find(IConfigAndVerticalId configAndVertical)
		{
			// Same columns as FindByTableId, but fields of every table are read and deleted fields
			// are always left out. Ordering by tableid first keeps each table's fields together.
			var sql = "SELECT f.verticalid, f.tableid, f.fieldid, f.fieldtextid, f.fieldname, f.type, f.ucat, f.sortable, f.Deleted, f.CatalogNr as BaseCatalogNo, f.{CatalogNr} as CatalogNo, f.UniqueFieldId as CrmBaseFieldId, {FieldId} as CrmFieldId, t.og tableog FROM portal_field f, portal_table t WHERE t.tableid = f.tableid AND (f.verticalid = ? OR f.verticalid = 0) AND (f.Deleted Is Null OR f.Deleted = 0) AND NOT f.{FieldId} IS NULL ORDER BY f.tableid, f.{FieldId}";
			DataTable table = Connection.ExecuteQuery(Sql.VerticalSql(configAndVertical.VerticalId, sql), configAndVertical.VerticalId);
			IEntityWriter entityWriter = EntityWriterProvider.Default.CreateEntityWriter();
			EntityDataTools.Read(table, entityWriter, new EntityReaderInfo<Field>
			{
				Action = (row, reader, w) =>
				{
					entityWriter.WriteStartEntity("Field");
					reader.ReadBodyToEntityWriter(row, entityWriter);
					((Field)w.CurrentEntity).InfoAreaId = row.GetString("tableog");
					entityWriter.WriteEnd();
				}
			});
			return entityWriter.GetRootCollectionOrEmpty<Field>().Filter();
		}

		public int GetTableIDbyInfoArea(string infoAreaId, int verticalId)
		{
			string sql = "select top 1 tableid from portal_table where ";

			// Picks the info-area column for the vertical: 1 uses BBInfoAreaID, 2 uses
			// FSInfoAreaID and 3 uses OTCInfoAreaID. Any other value, including 0, falls back to
			// BBInfoAreaID. For example, verticalId 2 yields "select top 1 tableid from
			// portal_table where FSInfoAreaID = ?".
			switch (verticalId)
			{ 
				case 1:
					sql += "BBInfoAreaID = ?"; break;
				case 2:
					sql += "FSInfoAreaID = ?"; break;
				case 3:
					sql += "OTCInfoAreaID = ?"; break;
				default:
					sql += "BBInfoAreaID = ?"; break;
			}

			return Convert.ToInt32(Connection.ExecuteQueryScalar(Sql.VerticalSql(verticalId, sql),infoAreaId));
		}

		public Field ReadFieldByTableId(int tableId, int fieldId, int verticalId)
		{
			// Deleted fields are included so that a field already marked deleted can still be read
			// by its id.
			var fields = FindByTableId(tableId, verticalId, true);

			// First throws when no field of the table has this id, rather than returning null.
			return fields.First(f => f.Id == fieldId);
		}
	}
}
