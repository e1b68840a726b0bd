/*
 * Helpers for page reference rows and for per-user sub-configurations. UpdateOrInsertAction and
 * DeleteAction run on the connection the caller passes in. GetOrCreateSubConfiguration opens its
 * own connection and transaction and uses the user and configuration DAOs on it. It either returns
 * a user's existing sub-configuration or creates one and links it to the user.
 */
namespace update.Configuration.Data {
	using System;
	using System.Globalization;
	using update.Configuration.Contracts;
	using update.Configuration.Dao;
	using update.Configuration.Entities;
	using update.Configuration.Extensions;
	using ConfigurationInfo = update.Configuration.Entities.ConfigurationInfo;
	using User = update.Configuration.Entities.User;

	internal static class DbAccessorTools {
		public static int UpdateOrInsertAction(IDatabaseConnection con, Entities.Action action) {
			if (action == null) {
				throw new ArgumentNullException("action");
			}
			// A positive Id means the row exists: it is updated and its argument rows are deleted,
			// so the loop below rewrites the full argument set.
			if (action.Id > 0) {
				con.ExecuteStatement("UPDATE portal_pageref SET pagename = ?, flags = ?, datetime = ? WHERE refid = ?",
				                     action.TemplateName, 0, Sql.Value(DateTime.Now), action.Id);
				con.ExecuteStatement("DELETE FROM portal_pageref_arguments WHERE refid = ?",
				                     action.Id);
			}
			else {
				// Otherwise a new row is inserted and its identity is stored in action.Id, which
				// the argument rows then use.
				action.Id = con.ExecuteIdentityInsert("portal_pageref", "refid",
				                                      "pagename, flags, datetime", "VALUES (", "?,?,?)",
				                                      action.TemplateName, 0, Sql.Value(DateTime.Now));
			}
			if (action.Arguments != null && action.Arguments.Count > 0) {
				foreach (var arg in action.Arguments) {
					// Arguments with null or empty values are skipped, so they have no row; e.g.
					// arguments a="1", b="" give a single row for a.
					if (!string.IsNullOrEmpty(arg.ArgumentValue)) {
						con.ExecuteStatement("INSERT INTO portal_pageref_arguments (refid, argname, argvalue) VALUES (?,?,?)",
						                     action.Id, arg.ArgumentName, arg.ArgumentValue);
					}
				}
			}
			return action.Id;
		}

		public static void DeleteAction(IDatabaseConnection con, int refId) {
			// Argument rows are deleted before the page reference row, so none are left pointing
			// at a refid that no longer exists.
			con.ExecuteStatement("DELETE FROM portal_pageref_arguments WHERE refid = ?", refId);
			con.ExecuteStatement("DELETE FROM portal_pageref WHERE refid = ?", refId);
		}

		public static int GetOrCreateSubConfiguration(int parentConfigId, string userName, ApplicationType applicationType, bool hasDynamicParent) {
			using (var design = Database.OpenConnection()) {
				using (var trans = design.BeginTransaction()) {
					int id = -1;
					// check if sub configuration already exists:
					var userDao = new UserDao(design);
					var existingUser = userDao.Read(userName, applicationType);
					if (existingUser != null) {
						// Returning here leaves the transaction uncommitted, but only reads have
						// run on it.
						if (ConfigurationIds.IsUserConfigurationId(existingUser.ConfigId)) {
							// this is a _real existing sub config_...
							return existingUser.ConfigId;
						}
						// The user row exists but has no sub-configuration, so its id is kept and
						// the row is updated later instead of a new one being created.
						id = existingUser.Id;
					}
					// create a new sub configuration
					var configInfoDao = new ConfigurationInfoDao {
						Connection = design
					};
					var parentConfigInfo = configInfoDao.ReadById(parentConfigId);
					// e.g. user "u1" under parent "Base" gives "User_u1_ChildOf_Base"; if parent 7
					// is not found, its id is used: "User_u1_ChildOf_7".
					var parentName = parentConfigInfo != null ? parentConfigInfo.Name : parentConfigId.ToString(CultureInfo.CurrentCulture);
					var subConfigInfo = new ConfigurationInfo{
						Updateable = true,
						ParentId = parentConfigId,
						Name = string.Format(CultureInfo.InvariantCulture, "User_{0}_ChildOf_{1}", userName, parentName),
						Description = string.Format(CultureInfo.InvariantCulture, "Configuration of {0} (Child of {1})", userName, parentName)
					};
					// subConfigInfo.Id is read after this call, both to link the user and as the
					// return value.
					configInfoDao.Create(subConfigInfo, null, true);

					// hook configuration to user
					if (id >= 0) {
						userDao.UpdateConfigId(id, subConfigInfo.Id, hasDynamicParent);
					}
					else {
						existingUser = new User {
							UserName = userName,
							ConfigId = subConfigInfo.Id,
							Application = applicationType.ToApplicationName(),
							HasDynamicParent = hasDynamicParent,
							NewOnChange = 0
						};
						userDao.Create(existingUser);
					}
					trans.Commit();
					return subConfigInfo.Id;
				}
			}
		}
	}
}
