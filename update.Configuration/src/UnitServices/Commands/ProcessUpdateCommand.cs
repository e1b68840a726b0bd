/*
 * Creates or updates one process by converting Unit to an entity and passing it, with the
 * session's configuration, to ProcessDao.UpdateOrCreate within one update scope.
 */
using System;
using update.Configuration.Contracts;
using update.Configuration.Dao;
using update.Configuration.Data;
using Entities = update.Configuration.Entities;

namespace update.Configuration.UnitServices.Commands
{
	/// <summary>
	/// Command for vertical process updates.
	/// </summary>
	internal sealed class ProcessUpdateCommand:
		IUpdateUnitCommand<Process>
	{
		private readonly IConfigurationSession _session;


		/// <summary>
		/// Creates a new instance and assigns the owning session.
		/// </summary>
		/// <param name="session"></param>
		public ProcessUpdateCommand(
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

		public Process Unit
		{
			get; set;
		}

		public void Execute()
		{
			DbAccessorContext ctx= new DbAccessorContext (_session);

			using (ctx.BeginUpdate())
			{
				// The DAO receives the session's configuration, not the context's target
				// configuration.
				IConfiguration configuration= _session.Configuration;

				EntityBuilder builder= new EntityBuilder(ctx);
				Entities.Process entity= builder.ToEntity(Unit);

				ProcessDao dao= new ProcessDao();
				dao.Connection= ctx.Connection;
				// The returned entity is not read, so Unit.UnitId is not refreshed here, unlike in
				// the process step command.
				dao.UpdateOrCreate(configuration, entity);

				ctx.EndUpdate(false);
			}
		}
	}
}
