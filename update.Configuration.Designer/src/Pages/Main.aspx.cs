/*
 * Emits the JSON "model" variable for the designer's main page. It includes the application
 * settings adjusted for the user's group, the session's fixed and current ids, the selectable
 * verticals, the configurations and users, the latest version per configuration and vertical, and
 * the icon font's named icons. WriteScripts gathers all data before writing. FindConfigs throws a
 * BusinessLogicException when the DAO returns null. OnUnauthorized logs the session out before the
 * base handling.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using update.Configuration.Dao;
using update.Configuration.Designer.Security;
using update.Configuration.Entities;
using update.Configuration.Contracts;
using update.Configuration.Data;
using update.Configuration.Designer.Data;
using update.Lib;
using update.Lib.Extensions;
using update.Lib.Contracts.Exceptions;
using update.Web.Base.Channels;
using update.Configuration.Designer.Lib;
using update.Web.Base.Channels.FeedWriters;
using update.Web.Base.Extensions;
using update.Web.Base.Fonts;
using ConfigurationInfo = update.Configuration.Entities.ConfigurationInfo;
using Image = update.Configuration.Contracts.Image;
using User = update.Configuration.Entities.User;

namespace update.Configuration.Designer.Pages {
	public class Main : DesignerPage {
		protected void WriteScripts() {
			// Group overrides below replace entries in this new local dictionary, not in the
			// application's settings collection. ToDictionary throws if two settings share a name.
			Dictionary<SettingName, SettingValue> settings = DesignerApplication.Current.Settings.Values.ToDictionary(i => i.Name);

			IDesignerSession session = Session;
			int fixedConfigId = session.FixedConfigId;
			int fixedVerticalId = session.FixedVerticalId;
			DesignerConfigMode configMode = session.ConfigMode;
			string userGroup = session.UserGroup;

			// Customers get AdminLevel "None" and packages switched off, users get "Level1", and
			// every other group keeps the application's values.
			if(UserGroups.IsCustomer(userGroup)) {
				settings[SettingName.AdminLevel] = new SettingValue(SettingName.AdminLevel){StringValue = "None"};
				settings[SettingName.EnablePackages] = new SettingValue(SettingName.EnablePackages){IntValue = 0};
			} else if(UserGroups.IsUser(userGroup)) {
				settings[SettingName.AdminLevel] = new SettingValue(SettingName.AdminLevel){
					StringValue = "Level1"
				};
			}

			var verticalDao = new VerticalDao {Connection = Connection};
			bool enableVerticalBase = Settings.EnableVerticalBase;

			// A vertical is listed when its Disabled value is 0 or less. Vertical 0 is also listed
			// while disabled, but only when EnableVerticalBase is on.
			IEnumerable<Vertical> verticals = verticalDao.FindUsed().Where(v => (v.VerticalId == 0 && enableVerticalBase) || v.Disabled <= 0);
			IEnumerable<User> users = null;
			int configId = ConfigId;
			int verticalId = VerticalId;
			bool offline = session.DesignOfflineConfiguration;
			// Users are loaded only when no config is fixed (-1) or the user is an administrator.
			// Otherwise users stays null and is not written.
			if(fixedConfigId == -1 || UserGroups.IsAdministrator(userGroup)) {
				// fix the user dropdown for sys admins. (not customer or field)
				var userDao = new UserDao(Connection);
				users = userDao.Find();
			}

			string defaultApplicationName;
			string fixedApplicationName = Settings.FixedApplicationName;
			if(String.IsNullOrEmpty(fixedApplicationName)) {
				// The following line makes sure the target application used will be the same as originally defined in the session.
				// This way config specific settings will still be available on save, even after the config has been changed to one
				// targeted at another application. (use default target application when this is a new session and none where present in the querystring)
				defaultApplicationName = Request.QueryString.GetString("application", session.TargetApplication ?? Settings.DefaultApplicationName);
			} else {
				defaultApplicationName = fixedApplicationName;
			}

			IList<ConfigurationInfo> configs = FindConfigs();

			var editUser = session.User;

			using(JsonWriter writer = new JsonWriter(Response.Output)) {
				writer.EmitRootAsVar = true;
				writer.WriteElementStart("model");

				writer.WriteElementStart("settings");
				// Each setting is written under its camel-cased name. A string value takes
				// precedence; otherwise an int is written unless it equals Int32.MinValue. A
				// setting with neither value is omitted.
				foreach(KeyValuePair<SettingName, SettingValue> entry in settings) {
					String jsonName = entry.Key.ToString().ToCamelCase();
					SettingValue settingValue = entry.Value;
					if(settingValue.StringValue != null) {
						writer.Write(jsonName, settingValue.StringValue);
					} else if(settingValue.IntValue != Int32.MinValue) {
						writer.Write(jsonName, settingValue.IntValue);
					}
				}
				writer.WriteElementEnd();

				writer.Write("authenticatedUserName", editUser != null ? editUser.Name : null);
				writer.Write("configMode", configMode.ToString());
				writer.Write("userGroup", userGroup);
				writer.Write("title", Settings.Title);
				writer.Write("displayVersion", Settings.DisplayVersion);
				writer.Write("caption", Settings.Title + " " + Settings.DisplayVersion);
				writer.Write("defaultVerticalId", verticalId);
				writer.Write("defaultConfigId", configId);
				writer.Write("defaultOffline", offline);
				writer.Write("defaultApplicationName", defaultApplicationName);
				writer.Write("fixedConfigId", fixedConfigId);
				writer.Write("fixedVerticalId", fixedVerticalId);
				writer.Write("fixedApplicationName", fixedApplicationName);
				// The default* entries come from the page's ConfigId and VerticalId, and the
				// server* entries straight from the session, so the client receives both sets.
				writer.Write("serverVerticalId", session.VerticalId);
				writer.Write("serverConfigId", session.ConfigId);
				writer.Write("serverOffline", session.DesignOfflineConfiguration);
				writer.Write("serverApplicationName", session.TargetApplication);

				writer.WriteArrayStart("verticals");
				foreach(Vertical vertical in verticals) {
					writer.WriteElementStart("vertical");
					writer.Write("id", vertical.VerticalId);
					writer.Write("name", vertical.Name);
					writer.Write("description", vertical.Description);
					writer.WriteElementEnd();
				}
				writer.WriteArrayEnd();

				// The configurations, the reason-for-change exemption list and the users are
				// written only when at least one configuration exists.
				if(configs.Count > 0) {
					ChannelTools.Serialize(writer, "configs", configs);
					writer.WriteArray("configNamesWithoutReasonForChange", Settings.ConfigNamesWithoutReasonForChange);
					if(users != null) {
						ChannelTools.Serialize(writer, "users", users);
					}
				}

				// The NOT EXISTS keeps, for each config name and vertical, only the row with no
				// higher version, which is the latest one.
				string sql = @"SELECT verticalid, portal_config.configid, version
	FROM portal_config, portal_configversion s
	WHERE
		portal_config.name = s.ConfigName
		AND NOT EXISTS (SELECT * FROM PORTAL_CONFIGVERSION d WHERE s.ConfigName = d.ConfigName AND s.verticalid = d.verticalid AND s.version < d.version)
	ORDER BY ConfigName, verticalid";
				using(RecordSet rs = this.ExecuteQuery(sql, Array())) {
					writer.WriteArrayStart("configVersions");
					while(!rs.EOF) {
						writer.WriteElementStart("element");
						// The key joins the two ids, as in "2;1001" for vertical 2 and
						// configuration 1001.
						writer.Write("key", rs.GetInt("verticalid") + ";" + rs.GetInt("configid"));
						writer.Write("version", rs.GetString("version"));
						writer.WriteElementEnd();

						rs.MoveNext();
					}
					writer.WriteArrayEnd();
				}

				// Each named icon becomes an Image whose name and filename carry the "font:"
				// prefix, serialized as a map keyed by Name.
				IEnumerable<Image> icons = IconFont.NamedIcons.Select(pair => new Image {Name = "font:" + pair.Key, Filename = "font:" + pair.Value});
				ChannelTools.Serialize(writer, "images", icons.ToDictionaryFirstKeyWins(k => k.Name));

				writer.WriteElementEnd();
			}
		}

		protected override void OnNewSession() {
		}

		protected override void OnUnauthorized() {
			// The session is logged out before the base class handles the unauthorized request.
			Session.Logout();
			base.OnUnauthorized();
		}

		private IList<ConfigurationInfo> FindConfigs() {
			ConfigurationInfoDao configurationInfoDao = CreateDao<ConfigurationInfoDao>();
			IEntityCollection<ConfigurationInfo> configurationInfos = configurationInfoDao.Find();
			if(configurationInfos == null) {
				throw new BusinessLogicException(ErrorUids.Default.NoConfiguration, "The designer database contains no configuration!" + Environment.NewLine + "Use CRM.bulkloader to upload a configuration before using CRM.designer.");
			}
			return configurationInfos;
		}
	}
}
