/*
 * Edits the portal settings. A POST runs Save, which applies creates, then updates, then deletes
 * from the form fields inside one transaction. WriteScripts emits the current settings as a script
 * array for the page. Each setting in the form is keyed by a client id, and its name, string value
 * and integer value are posted as settings_<id>_n, _s and _i. The three id lists say which ids
 * fall into each group.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using System.Data.SqlClient;

using update.Configuration.Dao;
using update.Configuration.Designer.Data;
using update.Lib;
using update.Lib.Web;
using update.Lib.Web.Json;

namespace update.Configuration.Designer.Pages
{
	public partial class SettingsEdit : DesignerPage
	{
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			if (Request.ServerVariables["REQUEST_METHOD"] == "POST")
			{
				Save();
			}
		}

		private void Save()
		{
			var settingsDao = CreateDao<SettingsDao>();

			using (var tx = BeginTransaction())
			{
				NameValueCollection formValues = Request.Form;

				// Semicolon-separated client ids. For example, "3;7" reads settings_3_n,
				// settings_3_s and settings_3_i, then the same fields for 7.
				string newIds = formValues["new_settings_ids"];

				if (!string.IsNullOrEmpty(newIds))
				{
					foreach (string settingsId in newIds.Split(';'))
					{
						string name = formValues["settings_" + settingsId + "_n"];
						string sVal = formValues["settings_" + settingsId + "_s"].Trim();
						string iValue = formValues["settings_" + settingsId + "_i"];
						// An empty or absent integer field stores 0. Otherwise the text is parsed
						// with the current culture, and a non-number throws, which abandons the
						// save before Commit.
						int iVal = string.IsNullOrEmpty(iValue) ? 0 : Convert.ToInt32(iValue, System.Globalization.CultureInfo.CurrentCulture);

						// A blank or whitespace-only string value is stored as null rather than as
						// an empty string.
						if (string.IsNullOrEmpty(sVal))
							sVal = null;

						settingsDao.Create(new Entities.Setting
						                   	{
						                   		Name = name,
						                   		StringValue = sVal,
						                   		IntValue = iVal
						                   	}, BuildUnitHistoryInfo("unitHistoryInfo"));
					}
				}

				string updateIds = formValues["update_settings_ids"];

				if (!string.IsNullOrEmpty(updateIds))
				{
					foreach (string settingsId in updateIds.Split(';'))
					{
						string name = formValues["settings_" + settingsId + "_n"];
						string sVal = formValues["settings_" + settingsId + "_s"].Trim();
						string iValue = formValues["settings_" + settingsId + "_i"];
						int iVal = string.IsNullOrEmpty(iValue) ? 0 : Convert.ToInt32(iValue, System.Globalization.CultureInfo.CurrentCulture);

						if (string.IsNullOrEmpty(sVal))
							sVal = null;

						settingsDao.Update(new Entities.Setting
						                   	{
						                   		Name = name,
												StringValue = sVal,
												IntValue = iVal
						                   	}, BuildUnitHistoryInfo("unitHistoryInfo"));

					}
				}

				string deleteIds = formValues["delete_settings_ids"];

				if (!string.IsNullOrEmpty(deleteIds))
				{
					// Deletion uses only the posted name; the _s and _i fields for these ids are
					// not read.
					foreach (string settingsId in deleteIds.Split(';'))
					{
						string name = formValues["settings_" + settingsId + "_n"];

						settingsDao.Delete(name, BuildUnitHistoryInfo("unitHistoryInfo"));
					}
				}

				// Commit is reached only when all three passes succeed; an exception leaves it
				// uncalled when the using block disposes the transaction.
				tx.Commit();
			}
		}

		public void WriteScripts()
		{
			WriteSettings();
		}

		private void WriteSettings()
		{
			using (RecordSet recordSet = DatabaseConnectionProviderExtensions.ExecuteQuery(this, 
                                "SELECT SettingName, str_value, int_value FROM PORTAL_SETTINGS ORDER BY SettingName",
                                Array()))
			{
				Response.Write("var aSettings = [];\n");

				// index numbers the entries from 0, and its final value is the row count, written
				// as nNextSettingsIndex. With two rows the script holds aSettings[0] and
				// aSettings[1] and sets nNextSettingsIndex = 2.
				int index = 0;
				while (!recordSet.EOF)
				{
					// Null columns fall back to 0 and an empty string, so every entry has both
					// ival and sval.
					int iVal = recordSet.GetInt("int_value", 0);
					string sVal = recordSet.GetString("str_value", string.Empty);

					Response.Write(
						"aSettings[" + JsonConvert.ToString(index) + "]={name: " +
						JsonConvert.ToQuotedString(recordSet.GetString("SettingName")) + ", ival:" +
						JsonConvert.ToString(iVal) + ", sval:" + JsonConvert.ToQuotedString(sVal) + "};\n");

					recordSet.MoveNext();
					index += 1;
				}

				Response.Write("var nNextSettingsIndex = " + Convert.ToString(index, System.Globalization.CultureInfo.CurrentCulture) + ";\n");
			}
		}
	}
}
