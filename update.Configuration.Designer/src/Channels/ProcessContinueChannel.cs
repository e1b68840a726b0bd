/*
 * Provides designer channel operations to create, copy, delete and save process continues in the
 * channel's current configuration. Each operation opens its own connection and gets its DAO
 * through GetDao, so every read is ordered by id. Save first stores any attached actions and links
 * each one to the option at its index. Only then does it create the continue row if it is new, and
 * update the row with the current configuration and vertical. Delete and Save refuse records owned
 * by another configuration, but a record that cannot be read passes that check.
 */
using System;
using update.Configuration.Entities;
using update.Configuration.Designer.Security;
using update.Web.Base.Contracts.Channels;
using update.Configuration.Data;
using update.Configuration.Dao;
using update.Configuration.Contracts;
using Action = update.Configuration.Entities.Action;
using ProcessContinue = update.Configuration.Entities.ProcessContinue;
using ProcessContinueOption = update.Configuration.Entities.ProcessContinueOption;

namespace update.Configuration.Designer.Channels
{
	[Channel]
	[DemandAccess(typeof(ProcessContinue))]
	class ProcessContinueChannel : Channel
	{
		#region Methods

		/// <summary>
		/// Creates a new <see cref="ProcessContinue"/> and returns its id.
		/// </summary>
		/// <param name="name">The name of the <see cref="ProcessContinue"/> to create.</param>
		/// <returns>The newly generated <see cref="ProcessContinue"/> id.</returns>
		[ChannelMethod]
		[DemandAccess(typeof(ProcessContinue), EntityAccessType.Create)]
		public int Create(string name)
		{
			using (IDatabaseConnection con = Database.OpenConnection())
			{
				return this.GetDao(con).Create(name, Configuration);
			}
		}

		/// <summary>
		/// Copies the <see cref="ProcessContinue"/> with the specified id.
		/// </summary>
		/// <param name="id">The id of the <see cref="ProcessContinue"/> to copy.</param>
		/// <returns>A <see cref="ProcessContinue"/> representing the copy.</returns>
		[ChannelMethod]
		[DemandAccess(typeof(ProcessContinue), EntityAccessType.Create)]
		public ProcessContinue Copy(int id)
		{
			using (IDatabaseConnection con = Database.OpenConnection())
			{
				ProcessContinueDao dao = this.GetDao(con);
				// The DAO returns the id of the copy, which replaces the parameter, so the read
				// below returns the new copy and not the source.
				id = dao.Copy(id, this.Configuration);

				return dao.ReadById(id);
			}
		}

		public class SaveOptions
		{
			public SaveAction[] Actions
			{
				get;
				set;
			}
		}

		public class SaveAction
		{
			public int OptionIndex
			{
				get;
				set;
			}

			public Action Action
			{
				get;
				set;
			}
		}

		/// <summary>
		/// Deletes a <see cref="ProcessContinue"/>.
		/// </summary>
		/// <param name="id">The id of the <see cref="ProcessContinue"/> to remove.</param>
		[ChannelMethod]
		[DemandAccess(typeof(ProcessContinue), EntityAccessType.Delete)]
		public void Delete(int id)
		{
			using (IDatabaseConnection con = Database.OpenConnection())
			{
				ProcessContinueDao dao = this.GetDao(con);
				ProcessContinue existing = dao.ReadById(id);
				// A null read, meaning no such row, skips the ownership check and still goes on to
				// dao.Delete.
				if (existing != null && existing.ConfigId != this.Configuration.ConfigId)
				{
					throw new InvalidOperationException("Failed to delete process continue! " +
						"Only process continues from the current configuration can be deleted.");
				}
				dao.Delete(id);
			}
		}

		/// <summary>
		/// Saves a new or an existing <see cref="ProcessContinue"/>.
		/// </summary>
		/// <param name="processContinue">The <see cref="ProcessContinue"/> to create or update.</param>
		/// <returns>The created or updated <see cref="ProcessContinue"/>.</returns>
		[ChannelMethod]
		[DemandAccess(typeof(ProcessContinue), EntityAccessType.Update)]
		public ProcessContinue Save(ProcessContinue processContinue, SaveOptions options)
		{
			using (IDatabaseConnection con = Database.OpenConnection())
			{
				// Only positive ids are checked against the configuration; new continues, with an
				// id of zero or less, skip the read.
				if (processContinue.Id > 0)
				{
					ProcessContinue existing = this.GetDao(con).ReadById(processContinue.Id);
					if (existing != null && existing.ConfigId != this.Configuration.ConfigId)
					{
						throw new InvalidOperationException("Failed to save process continue! " +
							"Only process continues from the current configuration can be updated.");
					}
				}

				if (options != null && options.Actions != null && options.Actions.Length > 0)
				{
					ActionDao actionDao = this.CreateDao<ActionDao>(con);

					foreach (SaveAction saveAction in options.Actions)
					{
						Action action = saveAction.Action;
						// Every saved action is tagged with this owner type before it is created
						// or updated, whatever the client sent.
						action.OwnerType = "wizard-continue";

						// A negative id marks a new action, and the id returned by Create is
						// written back so the option below links to the stored row.
						if (action.Id < 0)
						{
							action.Id = actionDao.Create(action);
						}
						else
						{
							actionDao.Update(action);
						}

						// OptionIndex picks the option by its position in processContinue.Options,
						// so it must match the order the client sent the options in.
						ProcessContinueOption option = processContinue.Options[saveAction.OptionIndex];

						// When the option already pointed at a different action, the old one is
						// deleted before relinking; for example, ActionId 7 with a saved action of
						// id 9 deletes action 7 and sets the option to 9.
						if (option.ActionId > 0 && option.ActionId != action.Id)
						{
							actionDao.Delete(option.ActionId);
						}

						option.ActionId = action.Id;
					}
				}

				ProcessContinueDao dao = this.GetDao(con);

				// new? Its row is created first and then stored as an existing one.
				if (processContinue.Id <= 0)
				{
					processContinue.Id = dao.Create(processContinue.Name, this.Configuration);
				}

				// Configuration and vertical are always taken from the channel, not from the
				// incoming entity, before the update is written.
				processContinue.ConfigId = this.Configuration.ConfigId;
				processContinue.VerticalId = this.Configuration.VerticalId;
				dao.Update(processContinue);

				return processContinue;
			}
		}

		/// <summary>
		/// Returns a dao that is configured to get ProcessContinues sorted by ID.
		/// </summary>
		/// <param name="con">The database connection.</param>
		/// <returns>The dao.</returns>
		private ProcessContinueDao GetDao(IDatabaseConnection con)
		{
			ProcessContinueDao dao = this.CreateDao<ProcessContinueDao>(con);
			// This flag is set on every DAO that the methods here use.
			dao.OrderById = true;

			return dao;
		}

		#endregion
	}
}
