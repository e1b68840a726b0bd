/*
 * Writes one default user setting to the session's target configuration and then refreshes the
 * caches that hold it. Execute updates the row through DefaultUserSettingDao. It then attaches a
 * handler to the context's UpdateEnds event. Unless the update was canceled, that handler sets the
 * new value in the configuration's DefaultUserSettingCache and invalidates the application cache
 * entry keyed by the setting type and the configuration. Unit must be set before Execute.
 */
using System;
using Entities= update.Configuration.Entities;
using update.Configuration.Contracts;
using update.Configuration.Data;
using update.Configuration.Dao;
using update.Configuration.Caches;

namespace update.Configuration.UnitServices.Commands
{
	/// <summary>
	/// Command for default user setting updates.
	/// </summary>
	internal sealed class DefaultUserSettingUpdateCommand:
		IUpdateUnitCommand<DefaultUserSetting>
	{
		#region Fields
		private readonly IConfigurationSession _session;
		#endregion Fields


		/// <summary>
		/// Creates a new instance and assigns the owning session.
		/// </summary>
		/// <param name="session"></param>
		public DefaultUserSettingUpdateCommand(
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

		public DefaultUserSetting Unit
		{
			get; set;
		}

		public void Execute()
		{
			DbAccessorContext ctx=
				new DbAccessorContext(_session);

			ctx.InvalidationFlags= InvalidationFlags.None;

			using (ctx.BeginUpdate())
			{
				// Captured before the update so that the handler works on the same configuration
				// the row was written to.
				Configuration target =
					(Configuration) ctx.TargetConfiguration;

				DefaultUserSettingDao dao=
					new DefaultUserSettingDao();

				dao.Connection=
					ctx.Connection;

				dao.Update(
					ctx.TargetConfiguration,
					Unit);

				// The handler is attached before EndUpdate so that it is in place when the update
				// ends.
				ctx.UpdateEnds +=
					delegate(object sender, DbContextUpdateEndsEventArgs args)
					{
						// A canceled update leaves both caches unchanged.
						if (args.Canceled)
						{
							return;
						}

						target.GetEntityCache<
							Entities.DefaultUserSetting,
							DefaultUserSettingCache>().SetValue(
								Unit.UnitId,
								Unit.Type,
								Unit.Item,
								Unit.Value);

						string cacheKey=
							Cache.CreateCacheKey(
								typeof(DefaultUserSetting),
								target);

						target.Application.
							InvalidateCache(cacheKey);
					};

				ctx.EndUpdate(false);
			}
		}
	}
}
