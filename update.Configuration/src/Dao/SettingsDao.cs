using System.Collections.Generic;
using System.Linq;
using update.Configuration.Contracts;
using update.Configuration.Data;
using update.Configuration.Contracts.Services;
using update.Configuration.Entities;
using update.Configuration.Security;
using update.Configuration.Lib;

namespace update.Configuration.Dao
{
	/// <summary>
	/// Dao Implementierung zur Verwaltung von Settings
	/// </summary>
	internal class SettingsDao : SimpleDaoBase<Setting>
	{
		/// <summary>
		/// Liest alle Settings aus.
		/// </summary>
		public IEnumerable<Setting> Find()
		{
			// A null where clause returns all settings.
			return Find(null);
		}

		/// <summary>
		/// Liest alle Settings einer bestimmten Konfiguration/Sprache aus.
		/// </summary>
		public override IEnumerable<Setting> Find(IConfigAndVerticalId configAndVertical)
		{
			// Settings können dzt. nur global (konfigurationsübergreifend) eingesehen/editiert werden.
			return this.FindWhere(null);
		}

		/// <summary>
		/// Speichert ein Setting.
		/// </summary>
		/// <param name="historyInfo">Wenn null wird die Chronik nicht geschrieben.</param>
		public void Create(Setting entity, UnitHistoryInfo historyInfo = null)
		{
			// Permission is checked against the Setting type, not the instance. The history entry
			// is written only after the insert succeeds.
			Permission.DemandCreateAccess(typeof(Setting));

			Connection.ExecuteStatement(
				"INSERT INTO PORTAL_SETTINGS (settingname, str_value, int_value) VALUES (?,?,?)",
				entity.Name, Sql.NullIfEmpty(entity.StringValue), entity.IntValue);

			UnitHistory.AddCreate(Connection, entity, historyInfo);
		}

		/// <summary>
		/// Liest ein Setting aus.
		/// Via SettingName
		/// </summary>
		public Setting ReadByName(string name)
		{
			return FindWhere("settingname=?", name).FirstOrDefault();
		}

		/// <summary>
		/// Liest alle Settings aus deren Namen mit einem bestimmten Prefix beginnen.
		/// Via NamePrefix
		/// </summary>
		public IEnumerable<Setting> FindByName(string name)
		{
			// The prefix is not escaped, so % or _ inside the name still act as wildcards.
			return FindWhere("settingname like ?", name + "%");
		}

		/// <summary>
		/// Aktualisiert die Settings in der DB.
		/// </summary>
		/// <param name="historyInfo">Wenn null wird die Chronik nicht geschrieben.</param>
		public void Update(Setting setting, UnitHistoryInfo historyInfo = null)
		{
			Permission.DemandUpdateAccess(typeof(Setting));

			// Updates are matched by name; an unknown name changes no rows and still writes
			// history.
			this.Connection.ExecuteStatement(
				"UPDATE PORTAL_SETTINGS SET str_value = ?, int_value = ? WHERE settingname = ?",
				Sql.NullIfEmpty(setting.StringValue), setting.IntValue, setting.Name);

			UnitHistory.AddUpdate(Connection, setting, historyInfo);
		}

		/// <summary>
		/// Löscht bestimmte Settings aus der DB.
		/// </summary>
		/// <param name="historyInfo">Wenn null wird die Chronik nicht geschrieben.</param>
		public void Delete(string name, UnitHistoryInfo historyInfo = null)
		{
			Permission.DemandDeleteAccess(typeof(Setting));

			Connection.ExecuteStatement("DELETE FROM PORTAL_SETTINGS WHERE settingname = ?", name);

			// Only the name is known after deletion, so history records a stub Setting holding
			// just the name.
			UnitHistory.AddDelete(Connection, new Setting { Name = name }, historyInfo);
		}

		/// <summary>
		/// Liest Settings anhand einer where-Bedingung aus.
		/// </summary>
		private IEnumerable<Setting> FindWhere(string whereClause, params object[] parameterValues)
		{
			IEntityWriter writer = EntityWriterProvider.Default.CreateEntityWriter();

			// parameterValues must match the "?" placeholders in whereClause by position.
			string sql = "SELECT * FROM portal_settings" +
				(string.IsNullOrEmpty(whereClause) ? string.Empty : " WHERE " + whereClause) +
				" ORDER BY settingname";

			EntityDataTools.Read<Setting>(Connection.ExecuteQuery(sql, parameterValues), writer);

			return writer.GetRootCollectionOrEmpty<Setting>();
		}
	}
}
