/*
 * Saves a form unit into the session's target configuration together with history information.
 * Execute converts Unit to an entity and fills missing configuration and vertical ids on entities
 * that are not yet stored. It then passes the entity with HistoryInfo to FormDao.Update inside one
 * update scope.
 */
using System;
using update.Configuration.Caches;
using update.Configuration.Contracts;
using update.Configuration.Contracts.Services;
using update.Configuration.Dao;
using update.Configuration.Data;


namespace update.Configuration.UnitServices.Commands
{
	/// <summary>
	/// Command for form updates.
	/// </summary>
	internal sealed class FormUpdateCommand:
		IUpdateUnitCommand<Form>
	{
		private readonly IConfigurationSession _session;


		/// <summary>
		/// Creates a new instance and assigns the owning session.
		/// </summary>
		/// <param name="session"></param>
		public FormUpdateCommand(
			IConfigurationSession session)
		{
			_session=
				session;
		}

		public void Dispose()
		{
			GC.SuppressFinalize(this);
		}

		public UnitLookupScope UnitLookupScope
		{
			get; set;
		}

		public Form Unit
		{
			get; set;
		}

		public UnitHistoryInfo HistoryInfo
		{
			get; set;
		}

		public void Execute()
		{
			DbAccessorContext ctx= new DbAccessorContext (_session);

			using (ctx.BeginUpdate())
			{
				EntityBuilder builder= new EntityBuilder(ctx);
				Entities.Form entity= builder.ToEntity(Unit);

				// Only a negative Id triggers the defaults, and each id is filled only if it is
				// negative itself, e.g. Id -1, ConfigId -1 and VerticalId 4 give the target's
				// ConfigId and keep vertical 4.
				if (entity.Id<0)
				{
					if (entity.ConfigId<0)
					{
						entity.ConfigId=
							ctx.TargetConfiguration.ConfigId;
					}

					if (entity.VerticalId<0)
					{
						entity.VerticalId=
							ctx.TargetConfiguration.VerticalId;
					}
				}

				FormDao dao=
					DaoTools.CreateDao<FormDao>(ctx.Connection);
                
				// HistoryInfo is passed as set by the caller.
				dao.Update(entity, HistoryInfo);
				ctx.EndUpdate(false);
			}
		}
	}
}
