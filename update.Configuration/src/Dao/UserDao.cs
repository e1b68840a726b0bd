namespace update.Configuration.Dao
{
	using System.Collections.Generic;
	using System.Diagnostics.CodeAnalysis;
	using System.Linq;
	using update.Configuration.Contracts;
	using update.Configuration.Dao.Contracts;
	using update.Configuration.Data;
	using update.Configuration.Entities;
	using update.Configuration.Extensions;
	using update.Configuration.Lib;
	using update.Configuration.Security;
	using update.Configuration.Contracts.Services;
	using update.Lib.Contracts;
	using User = update.Configuration.Entities.User;

	/// <summary>
	/// Represents a Create-Read-Update-Delete class for users stored in a database.
	/// </summary>
	[Export(typeof(IFindDao<User>), Scope = "$transient")]
	internal class UserDao : SimpleDaoBase<User>
	{
		/// <summary>
		/// The connection is injected here instead of being resolved elsewhere.
		/// </summary>
		public UserDao(IDatabaseConnection connection)
		{
			this.Connection = connection;
		}

		/// <summary>
		/// Reads an user by its name within the enterprise database.
		/// </summary>
		/// <param name="userName">The name of the user to find.</param>
		/// <param name="applicationType">The application type</param>
		/// <returns>The user found; otherwise, <c>null</c>.</returns>
		public User Read(string userName, ApplicationType applicationType)
		{
			// Login names are looked up per application, so the same login can exist once for each
			// application.
			var application = applicationType.ToApplicationName();
			var usersTable = Connection.ExecuteQuery("SELECT * FROM portal_user WHERE loginname = ? AND application = ?", userName, application);
		
			var writer = EntityWriterProvider.Default.CreateEntityWriter();
			EntityDataTools.Read<User>(usersTable, writer);

			// Only the first match is returned; no match gives null.
			return writer.GetRootCollectionOrEmpty<User>().FirstOrDefault();
		}
		
		/// <summary>
		/// Finds all users of all applications in the current database.
		/// </summary>
		/// <param name="configAndVertical">Not used, since users is a config independent concept.</param>
		/// <returns>
		/// An enumerable collection of user found.
		/// </returns>
		public override IEnumerable<User> Find(IConfigAndVerticalId configAndVertical)
		{
			// Users do not depend on a configuration, so the argument is ignored and all users are
			// returned.
			return Find();
		}

		/// <summary>
		/// Finds all users of all applications in the current database.
		/// </summary>
		/// <returns>
		/// An enumerable collection of user found.
		/// </returns>
		public IEnumerable<User> Find()
		{
			IEntityWriter writer = EntityWriterProvider.Default.CreateEntityWriter();
			EntityDataTools.Read<User>(Connection.ExecuteQuery("SELECT * FROM portal_user ORDER BY loginname"), writer);

			return writer.GetRootCollectionOrEmpty<User>();
		}

		/// <summary>
		/// Updates the user that is represented by the specified entity.
		/// </summary>
		/// <param name="entity">The entity to update.</param>
		/// <param name="unitHistoryInfo">The unit history info.</param>
		/// <exception cref="SecurityException">The user does not have permissions to update the specific entity.</exception>
		public void Update(User entity, UnitHistoryInfo unitHistoryInfo = null)
		{
			Permission.DemandUpdateAccess(entity);
			
			// The flags are passed as raw booleans, whereas UpdateConfigId and Create convert the
			// dynamic parent flag with Sql.Value first.
			Connection.ExecuteStatement("UPDATE portal_user SET configid = ?, createnewgrouponchange = ?, dynamicparent = ? WHERE userid = ?", entity.ConfigId, entity.NewOnChange, entity.HasDynamicParent, entity.Id);

			// The history entry is written after the update and outside any transaction.
			Connection.AddUpdate(entity, unitHistoryInfo);
		}

		/// <summary>
		/// Updates the ConfigId for a User.
		/// It is a separate method since it should be possible to change this ID
		/// without touching other rights (which in turn can be done only by Administrators, which might not have rights to delete/change a User they can't see).
		/// </summary>
		/// <param name="userId">The user whose config ID should be changed.</param>
		/// <param name="configId">The ID of the config that the user should be changed to.</param>
		/// <param name="hasDynamicParent">If <c>true</c>, arrows should be visible in the navigation menu.</param>
		/// <exception cref="SecurityException">The user does not have permissions to edit users.</exception>
		public void UpdateConfigId(int userId, int configId, bool hasDynamicParent)
		{
			// Only the type-level update right is demanded, not a check against the individual
			// user row.
			Permission.DemandUpdateAccess(typeof(User));
			// Changing the config always resets createnewgrouponchange to 0.
			Connection.ExecuteStatement("UPDATE portal_user SET configid = ?, createnewgrouponchange = 0, dynamicparent = ? WHERE userid = ?", configId, Sql.Value(hasDynamicParent), userId);
		}

		/// <summary>
		/// Creates the specified entity in the database.
		/// </summary>
		/// <param name="entity">The item to create.</param>
		/// <exception cref="SecurityException">The user does not have permissions to create the specific entity.</exception>
		public void Create(User entity)
		{
			Permission.DemandCreateAccess(typeof(User));

			// The generated user id is discarded and not written back to the entity, and no
			// history entry is recorded.
			Connection.ExecuteIdentityInsert(
				"portal_user",
				"userid",
				"loginname, configid, createnewgrouponchange, application, dynamicparent",
				"VALUES (",
				"?,?,?,?,?)",
				entity.UserName,
				entity.ConfigId,
				entity.NewOnChange,
				entity.Application,
				Sql.Value(entity.HasDynamicParent)
				);
		}
	}
}
