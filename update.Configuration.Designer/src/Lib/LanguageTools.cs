/*
 * Resolves language settings per configuration and turns them into id lists or SQL IN clauses.
 * GetLanguages reads every portal_language row plus its portal_config_language override across the
 * configuration hierarchy. It caches the list in the current designer session under
 * "languageinfo_" plus the config id, so later calls skip the database until that entry is
 * invalidated. GetLanguage and GetLanguageList filter that cached list. GetAllLanguages queries
 * portal_language itself and only uses the list to restrict it by mode.
 */
using System.Collections.Generic;
using System.Linq;
using update.Configuration.Data;
using update.Configuration.Designer.Data;

namespace update.Configuration.Designer.Lib
{
	public class LanguageInfo
	{
		public int Id { get; set; }
		public string Name { get; set; }
		public bool IsEditable { get; set; }
		public bool IsVisible { get; set; }
		public bool IsExportable { get; set; }
	}

	public static class LanguageTools
	{
		public static LanguageInfo GetLanguage(int langId, int configId)
		{
			IEnumerable<LanguageInfo> languages = GetLanguages(configId);
			// Returns null when no language has the requested id.
			return languages == null ? null : languages.FirstOrDefault(li => li.Id == langId);
		}

		public static string GetLanguageInClause(int configId, string mode)
		{
			return Sql.InClause(GetLanguageList(configId, mode));
		}

		public static RecordSet GetAllLanguages(int configId, string mode)
		{
			string sql = "select portal_language.langid, portal_language.name, export2file, mmlangid, mmsublanguage from portal_language ";

			// Any other mode, null included, returns all languages unfiltered.
			if (mode == "Edit" || mode == "Export" || mode == "Visible")
			{
				sql += "WHERE langid IN " + GetLanguageInClause(configId, mode);
			}

			sql += " ORDER BY portal_language.langid";

			using (IDatabaseConnection connection = Database.OpenConnection())
			{
				return connection.ExecuteQueryStatement(sql);
			}
		}

		private static IEnumerable<LanguageInfo> GetLanguages(int configId)
		{
			IDesignerSession session = DesignerSession.Current;
			string cacheName = "languageinfo_" + configId;
			List<LanguageInfo> languages;

			if (!session.Cache.TryGet(cacheName, out languages))
			{
				// The hierarchy depends on the session's vertical and offline-design flag, but the
				// cache key holds only the config id.
				string configIds = Sql.InClause(ConfigurationTools.GetHierarchy(configId, session.VerticalId, session.DesignOfflineConfiguration));

				languages = new List<LanguageInfo>();

				using (IDatabaseConnection connection = Database.OpenConnection())
				{
					RecordSet languagesRs = connection.ExecuteQueryStatement("SELECT langid, name, export2file FROM portal_language ORDER BY langid");

					while (!languagesRs.EOF)
					{
						int langId = languagesRs.GetInt("langid");

						// Sorting by configid DESC makes the first row the setting of the highest
						// configuration id in the hierarchy. Only that row is read.
						RecordSet configLangRs = connection.ExecuteQueryStatement(
							"SELECT visible, editable, exportable FROM portal_config_language WHERE langid = ? AND configid IN " + configIds + " ORDER BY configid DESC", langId);

						bool exportable;
						bool editable;
						bool visible;

						// With no configuration row, exportable falls back to export2file, and
						// editable and visible default to true.
						if (configLangRs.EOF)
						{
							exportable = languagesRs.GetInt("export2file") > 0;
							editable = true;
							visible = true;
						}
						else
						{
							exportable = configLangRs.GetInt("exportable") > 0;
							editable = configLangRs.GetInt("editable") > 0;
							visible = configLangRs.GetInt("visible") > 0;
						}

						languages.Add(new LanguageInfo()
						{
							Id = langId,
							Name = languagesRs.GetString("name"),
							IsVisible = visible,
							IsEditable = editable,
							IsExportable = exportable
						});

						languagesRs.MoveNext();
					}
				}

				session.Cache.Put(cacheName, languages);
			}

			return languages;
		}

		private static IEnumerable<int> GetLanguageList(int configId, string mode)
		{
			IEnumerable<LanguageInfo> languages = GetLanguages(configId);

			if (mode == "Export") return languages.Where(li => li.IsExportable).Select(li => li.Id);
			if (mode == "Edit") return languages.Where(li => li.IsEditable).Select(li => li.Id);
			// Every mode other than Export or Edit, including Visible and null, filters by
			// IsVisible.
			return languages.Where(li => li.IsVisible).Select(li => li.Id);
		}
	}
}
