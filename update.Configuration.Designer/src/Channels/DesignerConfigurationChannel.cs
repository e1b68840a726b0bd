/*
 * Exposes the designer's configuration records to clients: reading them all or one by id, changing
 * configuration ids in bulk, and creating a pair of self-admin configurations under an existing
 * one. Each call opens its own connection and creates a ConfigurationInfoDao on it. Writes run
 * inside a transaction that is committed only after every step has finished.
 */
using update.Configuration;
using update.Configuration.Dao;
using update.Configuration.Data;
using update.Configuration.Designer.Security;
using update.Configuration.Entities;
using update.Configuration.Lib;
using update.Configuration.Schema;
using update.Web.Base.Contracts.Channels;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;

namespace update.Configuration.Designer.Channels
{
	/// <summary>
	/// Channel for the designer configurations.
	/// </summary>
	[Channel]
	[DemandAccess(typeof(ConfigurationInfo))]
	public class DesignerConfigurationChannel : Channel
	{
		/// <summary>
		/// Returns all existing config data as dictionary, keyed by id.
		/// </summary>
		[ChannelMethod]
		[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate", Justification = "Channel methods cannot be used as properties")]
		internal IDictionary<int, ConfigurationInfo> GetById()
		{
			using (var connection = Database.OpenConnection())
			{
				// The result is keyed by each entity's Id, so two entities with the same Id make
				// ToDictionary throw.
				return this.CreateDao<ConfigurationInfoDao>(connection).Find().ToDictionary(entity => entity.Id);
			}
		}

		[ChannelMethod]
		internal ConfigurationInfo ReadById(int id)
		{
			using (var connection = Database.OpenConnection())
			{
				return this.CreateDao<ConfigurationInfoDao>(connection).ReadById(id);
			}
		}

		
		[ChannelMethod]
		internal void ChangeConfigurationIds(ConfigurationInfoDao.DorteLorRequest[] updates, Contracts.Services.UnitHistoryInfo unitHistoryInfo)
		{
			using (var connection = Database.OpenConnection())
			{
				var configDao = this.CreateDao<ConfigurationInfoDao>(connection);
				using (var transaction = connection.BeginTransaction())
				{
					// All updates go through one DAO call inside a single transaction, committed
					// together.
					configDao.UpdateConfigIds(updates, unitHistoryInfo);
					transaction.Commit();
				}
			}
		}

		[ChannelMethod]
		internal IEnumerable<ConfigurationInfo> InsertSelfAdminConfigurations(ConfigurationInfo config, bool updateChildren, Contracts.Services.UnitHistoryInfo unitHistory)
		{
			using (var connection = Database.OpenConnection())
			{
				var configurationDao = this.CreateDao<ConfigurationInfoDao>(connection);
				var result = new List<ConfigurationInfo>();
				using (var transaction = connection.BeginTransaction())
				{
					// The new ids are derived from the parent's id, e.g. config.Id 100 gives
					// self-admin 101 (parent 100) and self-admin-dev 102 (parent 101), forming a
					// chain below config.
					var selfAdminConfig = new ConfigurationInfo
					{
						Id = config.Id + 1,
						Name = config.Name + "_SelfAdmin",
						ParentId = config.Id,
						Description = "Self-Admin-Configuration of " + config.Name,
						ProcessId = config.ProcessId,
						Updateable = true,
						Pda = config.Pda
					};
					configurationDao.Create(selfAdminConfig, null, true);

					var selfAdminDevConfig = new ConfigurationInfo
					{
						Id = config.Id + 2,
						Name = config.Name + "_SelfAdminDev",
						ParentId = selfAdminConfig.Id,
						Description = "Self-Admin-Dev-Configuration of " + config.Name,
						ProcessId = config.ProcessId,
						Updateable = true,
						Pda = config.Pda
					};
					configurationDao.Create(selfAdminDevConfig, null, true);

					// Both new records are read back so that the caller receives them as stored.
					result.Add(configurationDao.ReadById(selfAdminConfig.Id));
					result.Add(configurationDao.ReadById(selfAdminDevConfig.Id));

					if (updateChildren)
					{
						var childIds = new List<int>();
						childIds.AddRange(configurationDao.ReadChildConfigIds(config.Id));
						childIds.ForEach((c) =>
						{
							// The new self-admin configuration is itself a child of config, so it
							// is skipped; otherwise UpdateParentId would make it its own parent.
							if (c == selfAdminConfig.Id)
								return;

							// Every other child is moved under the self-admin configuration, and
							// the re-read record is added after the two new ones in the result.
							configurationDao.UpdateParentId(c, selfAdminConfig.Id);
							result.Add(configurationDao.ReadById(c));
						});
					}
					
					// Without a caller-supplied history, a default text naming both new ids is
					// recorded, e.g. "Created SelfAdmin (101) and SelfAdminDev (102)
					// configurations.", before Commit.
					UnitHistory.AddUpdate(connection, config, unitHistory ?? new Contracts.Services.UnitHistoryInfo { Text = string.Format(CultureInfo.InvariantCulture, "Created SelfAdmin ({0}) and SelfAdminDev ({1}) configurations.", selfAdminConfig.Id, selfAdminDevConfig.Id) });
					
					transaction.Commit();
					return result;
				}
			}
		}
	}
}
