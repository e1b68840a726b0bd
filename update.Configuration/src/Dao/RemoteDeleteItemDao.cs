/*
 * Stores and reads deletion requests in portal_childitemstodelete, keyed by the identity column
 * deleteid. Find lists the requests for one configuration and vertical, plus those with verticalid
 * 0, ordered by their CurrentDate stamp, and ReadById loads a single row. Create checks create
 * permission, inserts inside a transaction and returns the new id. Delete by id re-reads the row
 * inside its own transaction, so delete permission is checked against the stored item. Delete by
 * entity finds the first row matching its five key columns and passes that row's id to Delete by
 * id.
 */
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using update.Configuration.Contracts;
using update.Configuration.Dao.Contracts;
using update.Configuration.Data;
using update.Configuration.Entities;
using update.Configuration.Security;
using update.Lib.Contracts;

namespace update.Configuration.Dao
{
	/// <summary>
	/// Dao-Implementierung zur Verwaltung von RemoteDeleteItems
	/// </summary>
	[Export(typeof(IFindDao<RemoteDeleteItem>),Scope="$transient")]
	internal class RemoteDeleteItemDao : SimpleDaoBase<RemoteDeleteItem>
	{
		/// <summary>
		/// Liest alle Löschanforderungen für eine bestimmte Konfiguration/Sprache aus.
		/// </summary>
		public override System.Collections.Generic.IEnumerable<RemoteDeleteItem> Find(IConfigAndVerticalId configAndVertical)
		{
			IEntityWriter writer = EntityWriterProvider.Default.CreateEntityWriter();

			IList<EntityReaderInfo> readerInfos = EntityDataTools.PrepareRead(new[] {
				new EntityReaderInfo<RemoteDeleteItem> { Alias = "ri" }
			});

			// The returned list replaces the prepared one, so both the SQL column list and the
			// Read call below use the same reader infos and stay aligned.
			readerInfos = readerInfos.TryBuildVerticalFilter("name");

			string sql = string.Format(CultureInfo.InvariantCulture, @"SELECT {0} FROM portal_childitemstodelete ri 
					WHERE ri.configid = ? AND (ri.verticalid = ? OR ri.verticalid = 0)
					ORDER BY {1}",
				readerInfos.SqlOutputColumns(),
				"ri.CurrentDate");

			EntityDataTools.Read(Connection.ExecuteQuery(sql, configAndVertical.ConfigId, configAndVertical.VerticalId), writer, readerInfos);

			return writer.GetRootCollectionOrEmpty<RemoteDeleteItem>();
		}

		/// <summary>
		/// Löschanforderung mit einem bestimmten Primarykey auslesen.
		/// </summary>
		public RemoteDeleteItem ReadById(int id)
		{
			// The DataTable is disposed when the block ends, which happens only after the entity
			// has been built from it.
			using (DataTable result = Connection.ExecuteQuery("SELECT * FROM portal_childitemstodelete WHERE deleteid = ?", id))
			{
				// A missing row yields null rather than an exception, and Delete(int) relies on
				// this to skip both the permission check and the delete.
				if (result.IsEmpty())
				{
					return null;
				}

				// Because the query uses SELECT *, the key column position is looked up by name
				// instead of being assumed.
				var keyColumn = result.ToColumnIndex("deleteid");
				IEntityWriter writer = EntityWriterProvider.Default.CreateEntityWriter();

				EntityDataTools.Read(result, writer, new EntityReaderInfo<RemoteDeleteItem> { KeyColumn = keyColumn });

				return writer.GetRootCollectionOrEmpty<RemoteDeleteItem>().First();
			}
		}

		/// <summary>
		/// Speichert eine Löschanforderung.
		/// </summary>
		public int Create(RemoteDeleteItem entity)
		{
			// The permission check runs before the transaction opens, so a refused caller never
			// starts one.
			Permission.DemandCreateAccess(entity);

			using (IDatabaseTransaction transaction = Connection.BeginTransaction())
			{
				// The seven placeholders match the seven listed columns. CurrentDate comes from
				// the local clock, with milliseconds removed by StripMillis.
				const string parameterFormat = " ?,?,?,?,?,?,?)";
				int newid =Connection.ExecuteIdentityInsert(
					"portal_childitemstodelete", "deleteid",
					"verticalid, configid, UnitType, UnitName, UnitParameter, CurrentDate, flag",
					" VALUES (", parameterFormat,
					entity.VerticalId, entity.ConfigId, 
					entity.UnitType, entity.Unit, entity.SubUnit, Data.DatabaseTools.StripMillis(System.DateTime.Now),
					entity.Flag);

				transaction.Commit();

				return newid;
			}
		}

		/// <summary>
		/// Löscht die Löschanforderung mit dem zugehörigen Primarykey.
		/// </summary>
		public void Delete(int id)
		{
			IDatabaseConnection conn = Connection;
			using (IDatabaseTransaction transaction = conn.BeginTransaction())
			{
				// Reading inside the transaction ties the permission check to the row that is then
				// deleted. An unknown id commits without deleting anything.
				var item = ReadById(id);
				if (item != null)
				{
					Permission.DemandDeleteAccess(item);
					conn.ExecuteStatement("DELETE FROM portal_childitemstodelete WHERE deleteid = ?", id);
				}
				transaction.Commit();
			}
		}

		/// <summary>
		/// Löscht den ersten gefundenen passenden Eintrag aus der Tabelle portal_childitemstodelete(entsprechend der KeyColumns: verticalid   configid   Typ   Name   Unterobjekt).
		/// </summary>
		public void Delete(RemoteDeleteItem entity)
		{
			// Every key column is compared with =, so a null value in any of them matches no row,
			// and the call then returns without deleting.
			using (DataTable result =Connection
				.ExecuteQuery(@"SELECT TOP 1 deleteid FROM portal_childitemstodelete
				WHERE verticalid = ? AND configid = ? AND UnitType = ? AND UnitName = ? AND UnitParameter = ?",
				entity.VerticalId, entity.ConfigId, entity.UnitType, entity.Unit, entity.SubUnit))
			{
				if (result.IsEmpty())
				{
					return;
				}
				// The deletion goes through Delete(int), which re-reads the row and checks delete
				// permission in its own transaction.
				Delete(result.Rows[0].GetInt32("deleteid"));
			}
		}
	}
}
