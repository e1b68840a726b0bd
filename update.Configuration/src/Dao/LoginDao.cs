/*
 * Reads and writes rows of the portal_login table. Each read runs a query, turns the table into
 * Login entities through an entity writer, and passes them through Migrate. Create, Update and
 * Delete each check permission first, then run their SQL and a UnitHistory entry inside one
 * transaction that is committed only after both have run. Update and Delete call ReadById inside
 * that transaction, so the history entry gets the row as read from the database.
 */
namespace update.Configuration.Dao {
	using System.Collections.Generic;
	using System.Linq;
	using update.Configuration.Contracts;
	using update.Configuration.Contracts.Services;
	using update.Configuration.Data;
	using update.Configuration.Entities;
	using update.Configuration.Lib;
	using update.Configuration.Security;
	using update.Lib.Contracts.Annotations;

    /// <summary>
    /// Encapsulates access to all Login related data.
    /// </summary>
    internal class LoginDao : SimpleDaoBase<Login> {
		#region Read
	    public IEnumerable<Login> Find() {
			// The overload taking an argument runs a query with no WHERE clause, so every login
			// row comes back.
			return Find(null);
	    }

	    public override IEnumerable<Login> Find(IConfigAndVerticalId configAndVertical) {
			var writer = EntityWriterProvider.Default.CreateEntityWriter();

			var table = Connection.ExecuteQuery("SELECT * FROM portal_login");
			EntityDataTools.Read<Login>(table, writer);

			return Migrate(writer.GetRootCollectionOrEmpty<Login>());
	    }

		/// <summary>
		/// Reads a login by name.
		/// </summary>
		/// <param name="name">The name.</param>
		public Login ReadByName(string name) {
			var writer = EntityWriterProvider.Default.CreateEntityWriter();
			// The name is bound as a parameter; FirstOrDefault yields null when no row has this
			// username.
			var table = Connection.ExecuteQuery("SELECT * FROM portal_login WHERE username = ?", name);
			EntityDataTools.Read<Login>(table, writer);

			return Migrate(writer.GetRootCollectionOrEmpty<Login>()).FirstOrDefault();
		}

		/// <summary>
		/// Reads a login by id.
		/// </summary>
		/// <param name="id">The id.</param>
		public Login ReadById(int id) {
			var writer = EntityWriterProvider.Default.CreateEntityWriter();
			// Returns null when no row has this id; Update and Delete rely on that lookup.
			var table = Connection.ExecuteQuery("SELECT * FROM portal_login WHERE userid = ?", id);
			EntityDataTools.Read<Login>(table, writer);

			return Migrate(writer.GetRootCollectionOrEmpty<Login>()).FirstOrDefault();
		}

		private static IEnumerable<Login> Migrate(IEnumerable<Login> logins) {
			return logins;
    	}
		#endregion

		#region Create
		/// <summary>
		/// Permission is checked before the transaction opens, so a denied call starts no
		/// transaction.
		/// </summary>
		public Login Create([NotNull] Login entity, UnitHistoryInfo historyInfo = null) {
			if (entity == null) {
				throw new System.ArgumentNullException("entity");
			}

			Permission.DemandCreateAccess(typeof(Login));
    	  	using (var trans = Connection.BeginTransaction()) {
				int id = Connection.ExecuteIdentityInsert(
				 		"portal_login",
						"userid",
						"username, password, configid, verticalid, configmode, designermode",
						"VALUES (",
						"?,?,?,?,?,?)",
					  	entity.Name,
						entity.Password,
						Sql.NullIfNegative(entity.AllowConfigId),
						Sql.NullIfNegative(entity.AllowVerticalId),
						Sql.NullIfEmpty(entity.ConfigMode),
						Sql.NullIfEmpty(entity.UserGroup)
						);
				entity.Id = id;

				// The history entry is written after Id is set, so it refers to the new row;
				// Commit is reached only if both the insert and this call succeed.
				UnitHistory.AddCreate(Connection, entity, historyInfo);

				trans.Commit();
				return entity;
			}
		}
		#endregion
		#region Update
		public Login Update([NotNull] Login entity, bool keepPassword, UnitHistoryInfo historyInfo = null) {
			if (entity == null) {
				throw new System.ArgumentNullException("entity");
			}

			Permission.DemandUpdateAccess(typeof(Login));
			using (var trans = Connection.BeginTransaction()) {
	      		// With keepPassword set, the statement leaves out the password column, so the
	      		// stored password stays as it is.
	      		if (keepPassword) {
	      	  		Connection.ExecuteStatement(
	      			  	"UPDATE portal_login SET configid = ?, verticalid = ?, configmode = ?, designermode = ? WHERE userid = ?",
	      			  	Sql.NullIfNegative(entity.AllowConfigId),
	      			  	Sql.NullIfNegative(entity.AllowVerticalId),
	      			  	Sql.NullIfEmpty(entity.ConfigMode),
	      			  	Sql.NullIfEmpty(entity.UserGroup),
						entity.Id
						);
	      		}
	      		else {
		      		// Here the password is written too, passed through Sql.NullIfEmpty.
		      		Connection.ExecuteStatement(
		      			"UPDATE portal_login SET password = ?, configid = ?, verticalid = ?, configmode = ?, designermode = ? WHERE userid = ?",
		      			Sql.NullIfEmpty(entity.Password),
		      			Sql.NullIfNegative(entity.AllowConfigId),
		      			Sql.NullIfNegative(entity.AllowVerticalId),
		      			Sql.NullIfEmpty(entity.ConfigMode),
		      			Sql.NullIfEmpty(entity.UserGroup),
						entity.Id
						);
	      		}
	      		// The entity is re-read after the update, so both the history entry and the return
	      		// value show the row as stored rather than the caller's object.
	      		entity = ReadById(entity.Id);
				UnitHistory.AddUpdate(Connection, entity, historyInfo);

			  	trans.Commit();
			  	return entity;
			}
		}
		#endregion
		#region Delete
		public void Delete(int id, UnitHistoryInfo historyInfo = null) {
			Permission.DemandDeleteAccess(typeof(Login));

			using (var trans = Connection.BeginTransaction()) {
				// The row is read before deleting it, so the history entry can record the deleted
				// values.
				var login = ReadById(id);
				// When no row has this id nothing is deleted, no history is written and the
				// transaction is not committed.
				if (login != null) {
					Connection.ExecuteStatement("DELETE FROM PORTAL_LOGIN WHERE userid = ?", id);
					UnitHistory.AddDelete(Connection, login, historyInfo);
					trans.Commit();
				}
			}
		}
		#endregion
	}
}
