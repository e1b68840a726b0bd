/*
 * Maintains designer logins. On POST, Save applies the creations, updates and deletions listed in
 * the form through LoginDao inside one transaction. WriteScripts emits a JSON "model" variable
 * holding the config-mode and user-group choices and the existing logins for the client-side
 * editor. Each login's fields share the prefix "login_<id>", and each id list is separated by
 * semicolons. An invalid password throws before Commit, so none of the batch's changes are
 * committed.
 */
using System;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using update.Configuration.Contracts.Services;
using update.Configuration.Dao;
using update.Configuration.Entities;
using update.Web.Base.Channels;
using update.Web.Base.Contracts.Channels;
using update.Lib;
using update.Web.Base.Extensions;
using update.Configuration.Data;
using update.Configuration.Designer.Data;
using update.Web.Base.Channels.FeedWriters;

namespace update.Configuration.Designer.Pages {
	public class Logins : DesignerPage {
		protected override void OnLoad(EventArgs e) {
			base.OnLoad(e);
			// Only a POST saves; other requests just render.
			if(Request.ServerVariables["REQUEST_METHOD"] == "POST") {
				Save();
			}
		}

		private void Save() {
			var loginDao = CreateDao<LoginDao>();

			using(IDatabaseTransaction transaction = BeginTransaction()) {
				NameValueCollection form = Request.Form;

				// Ids of new logins only locate their prefixed form fields. They are not assigned
				// to the created Login.
				string ids = form["new_login_ids"];
				if(String.IsNullOrEmpty(ids) == false) {
					foreach(string id in ids.Split(';')) {
						string prefix = "login_" + id;
						string password = form.GetString(prefix + "_password", null);
						// The password is checked in plain text, and only the hash from
						// GenerateHash is stored on the entity.
						if(Passwords.IsValidPassword(password) == false) {
							throw new InvalidOperationException("Invalid password!");
						}
						password = Passwords.GenerateHash(password);
						update.Configuration.Entities.Login login = new update.Configuration.Entities.Login {
							Name = form[prefix + "_name"],
							Password = password,
							AllowConfigId = form.GetInt32(prefix + "_config", -1),
							AllowVerticalId = form.GetInt32(prefix + "_vertical", -1),
							ConfigMode = form.GetString(prefix + "_mode", null),
							UserGroup = form.GetString(prefix + "_ug", null)
						};
						loginDao.Create(login, BuildUnitHistoryInfo("unitHistoryInfo"));
					}
				}

				// For updates, the id is parsed as the login's database id. When "_nopwdchange" is
				// set, Password stays null and the flag is passed to Update together with it.
				ids = form["update_login_ids"];
				if(String.IsNullOrEmpty(ids) == false) {
					foreach(string id in ids.Split(';')) {
						string prefix = "login_" + id;
						string password = null;
						bool noPasswordChange = form.GetBool(prefix + "_nopwdchange");
						if(noPasswordChange == false) {
							password = form.GetString(prefix + "_password", null);
							if(Passwords.IsValidPassword(password) == false) {
								throw new InvalidOperationException("Invalid password!");
							}
							password = Passwords.GenerateHash(password);
						}
						update.Configuration.Entities.Login login = new update.Configuration.Entities.Login {
							Id = Convert.ToInt32(id, CultureInfo.CurrentCulture),
							Password = password,
							AllowConfigId = form.GetInt32(prefix + "_config", -1),
							AllowVerticalId = form.GetInt32(prefix + "_vertical", -1),
							ConfigMode = form.GetString(prefix + "_mode", null),
							UserGroup = form.GetString(prefix + "_ug", null)
						};
						loginDao.Update(login, noPasswordChange, BuildUnitHistoryInfo("unitHistoryInfo"));
					}
				}

				// Deletions run after creations and updates, on the same DAO and transaction.
				ids = form.GetString("delete_login_ids");
				if(String.IsNullOrEmpty(ids) == false) {
					foreach(string id in ids.Split(';')) {
						loginDao.Delete(Convert.ToInt32(id, CultureInfo.CurrentCulture), BuildUnitHistoryInfo("unitHistoryInfo"));
					}
				}

				// Commit is reached only when every create, update and delete succeeded; any
				// exception skips it.
				transaction.Commit();
			}
		}

		public void WriteScripts() {
			using(JsonWriter writer = new JsonWriter(Response.Output)) {
				writer.EmitRootAsVar = true;
				writer.WriteElementStart("model");

				WriteConfigModes(writer);
				WriteUserGroups(writer);
				WriteLogins(writer);

				writer.WriteElementEnd();
			}
		}

		private static void WriteConfigModes(IChannelWriter writer) {
			writer.WriteElementStart("configModes");
			// Each key is the enum's name and each value is its display label; Current is also
			// written as the default.
			writer.Write(DesignerConfigMode.Current.ToString(), "this configuration");
			writer.Write(DesignerConfigMode.Children.ToString(), "children only");
			writer.Write(DesignerConfigMode.CurrentWithChildren.ToString(), "with children");
			writer.WriteElementEnd();
			writer.Write("defaultConfigMode", DesignerConfigMode.Current.ToString());
		}

		private static void WriteUserGroups(IChannelWriter writer) {
			writer.WriteElementStart("userGroups");
			writer.Write("customer", "Customer");
			writer.Write("simple", "User");
			writer.Write("full", "Power User");
			writer.Write("SU", "Administrator");
			writer.WriteElementEnd();
			writer.Write("defaultUserGroup", "full");
		}

		private void WriteLogins(IChannelWriter writer) {
			writer.WriteElementStart("logins");

			LoginDao loginDao = CreateDao<LoginDao>();

			// nextUserId is the highest existing id plus one, so the client can number new entries
			// without colliding. For ids 3, 8 and 5 it is 9; with no logins it is 1.
			var logins = loginDao.Find().OrderBy(l => l.Name);

			int nextId = 0;

			foreach(update.Configuration.Entities.Login login in logins) {
				int id = login.Id;
				if(id > nextId) {
					nextId = id;
				}

				writer.WriteElementStart(id.ToString(CultureInfo.InvariantCulture));
				writer.Write("userName", login.Name);
				// The stored hash is never sent. "***" only signals that a password is set, and
				// null signals that it is not.
				writer.Write("password", !String.IsNullOrEmpty(login.Password) ? "***" : null);
				writer.Write("allowConfigId", login.AllowConfigId);
				writer.Write("allowVerticalId", login.AllowVerticalId);
				writer.Write("configMode", login.ConfigMode);
				writer.Write("userGroup", login.UserGroup);
				writer.WriteElementEnd();
			}

			writer.WriteElementEnd();

			writer.Write("nextUserId", nextId + 1);
		}
	}
}
