/*
 * Reads and writes default user settings in PORTAL_DEFAULTUSERSETTINGS for one config and
 * vertical. Find merges the vertical's own rows with the shared vertical 0 rows so that each type
 * and item pair appears once. Update changes the value of an existing row for the exact vertical,
 * or inserts a new one, and demands update or create permission to match.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using update.Configuration.Contracts;
using update.Configuration.Dao.Contracts;
using update.Configuration.Data;
using update.Configuration.Entities;
using update.Configuration.Security;
using update.Lib.Contracts;
using DefaultUserSetting = update.Configuration.Entities.DefaultUserSetting;

namespace update.Configuration.Dao
{
	[Export(typeof (IFindDao<DefaultUserSetting>), Scope = "$transient")]
	internal class DefaultUserSettingDao : SimpleDaoBase<DefaultUserSetting>
	{
		public override IEnumerable<DefaultUserSetting> Find(IConfigAndVerticalId configAndVertical)
		{
			var writer = EntityWriterProvider.Default.CreateEntityWriter();

			// Columns 2 and 3 are type and item, so the predicate is true only for the first row
			// of each type/item pair. Because of verticalid DESC, a vertical's own row (for
			// example 7) comes before the vertical 0 row, so the override wins.
			EntityDataTools.Read<DefaultUserSetting>(
				Connection.ExecuteQuery(
					"SELECT configid, defaultid, type, item, val FROM PORTAL_DEFAULTUSERSETTINGS " +
					"WHERE configid = ? AND (verticalid = ? OR verticalid = 0) " +
					"ORDER BY type, item, verticalid DESC",
					configAndVertical.ConfigId, configAndVertical.VerticalId), writer,
				(row, previousRow) => previousRow == null || !Equals(previousRow[2], row[2]) || !Equals(previousRow[3], row[3]));

			return writer.GetRootCollectionOrEmpty<DefaultUserSetting>();
		}

		public void Update(IConfigAndVerticalId target, global::update.Configuration.Contracts.DefaultUserSetting unit)
		{
			var item = unit.Item;
			var type = unit.Type;
			var value = unit.Value;

			object idObject;
			// A null item needs IS NULL, because item = NULL never matches in SQL.
			if (item != null)
			{
				// Only the exact vertical is searched, so a vertical 0 row is never changed from
				// here; a vertical-specific row is inserted instead.
				idObject = Connection.ExecuteQueryScalar(
					"SELECT defaultid FROM portal_defaultusersettings WHERE verticalid = ? AND configid = ? AND type = ? AND item = ?",
					target.VerticalId, target.ConfigId, type, item);
			}
			else
			{
				idObject = Connection.ExecuteQueryScalar(
					"SELECT defaultid FROM portal_defaultusersettings WHERE verticalid = ? AND configid = ? AND type = ? AND item IS Null",
					target.VerticalId, target.ConfigId, type);
			}

			// If there is no row, or the defaultid is NULL, control falls through to the insert
			// below.
			if (idObject != null && DBNull.Value != idObject)
			{
				Permission.DemandUpdateAccess(typeof (DefaultUserSetting));
				Permission.DemandUpdateAccess(target);

				unit.UnitId = Convert.ToInt32(idObject, CultureInfo.CurrentCulture);
				Connection.ExecuteStatement(
					"UPDATE portal_defaultusersettings SET val = ? WHERE defaultid = ?",
					value,
					unit.UnitId);
				return;
			}

			Permission.DemandCreateAccess(typeof(DefaultUserSetting));
			Permission.DemandCreateAccess(target);

			unit.UnitId = Connection.ExecuteIdentityInsert("portal_defaultusersettings", "defaultid",
				"verticalid, configid, type, item, val", "VALUES (", "?,?,?,?,?)",
				target.VerticalId, target.ConfigId, type, item, value);
		}
	}
}
