/*
 * Creates or updates one process step and writes the stored id back to Unit.UnitId. The contract
 * is converted to an entity and passed, with the session's configuration, to
 * ProcessStepDao.UpdateOrCreate inside one update scope.
 */
using System;
using update.Configuration.Contracts;
using update.Configuration.Dao;
using update.Configuration.Data;
using Entities = update.Configuration.Entities;

namespace update.Configuration.UnitServices.Commands
{
	/// <summary>
	/// Command for vertical process stepupdates.
	/// </summary>
	internal sealed class ProcessStepUpdateCommand:
		IUpdateUnitCommand<ProcessStep>
	{
		private readonly IConfigurationSession _session;


		/// <summary>
		/// Creates a new instance and assigns the owning session.
		/// </summary>
		/// <param name="session"></param>
		public ProcessStepUpdateCommand(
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

		public ProcessStep Unit
		{
			get; set;
		}

		public void Execute()
		{
			DbAccessorContext ctx= new DbAccessorContext (_session);

			using (ctx.BeginUpdate())
			{
				IConfiguration configuration= _session.Configuration;

				EntityBuilder builder= new EntityBuilder(ctx);
				Entities.ProcessStep entity= builder.ToEntity(Unit);

				ProcessStepDao dao= new ProcessStepDao();
				dao.Connection= ctx.Connection;
				// The returned entity replaces the local one, so its Id is the stored row's id
				// even for a new step.
				entity= dao.UpdateOrCreate(configuration, entity);

				ctx.EndUpdate(false);
				// Assigned after EndUpdate, so an exception while ending the update leaves
				// Unit.UnitId unchanged.
				Unit.UnitId= entity.Id;
			}
		}
	}
}
