/*
 * Deletes one web configuration parameter value by name from the session's target configuration,
 * inside one update scope.
 */
using System;
using update.Configuration.Exceptions;
using update.Configuration.Dao;
using update.Configuration.Data;
using update.Configuration.Contracts;

namespace update.Configuration.UnitServices.Commands
{
	/// <summary>
	/// Command for web configuration parameter deletion.
	/// </summary>
	internal sealed class WebConfigValueDeleteCommand: IDeleteUnitCommand
	{
		private readonly IConfigurationSession _session;

		public WebConfigValueDeleteCommand(
			IConfigurationSession session)
		{
			_session=
				session;
		}

		public void Dispose()
		{
			GC.SuppressFinalize(this);
		}

		public IUnitName UnitName
		{
			get; set;
		}

		public UnitLookupScope UnitLookupScope
		{
			get; set;
		}

		public long DeletedRecordId
		{
			get; set;
		}

		public void Execute()
		{
			DbAccessorContext ctx=
				new DbAccessorContext(_session);

			using (ctx.BeginUpdate())
			{
				WebConfigParameterValueDao dao=
					new WebConfigParameterValueDao();
				dao.Connection=
					ctx.Connection;

				// TryDelete reports a missing value with false instead of throwing.
				bool deleted=
					dao.TryDelete(
						ctx.TargetConfiguration,
						UnitName);

				// When nothing was deleted, ConfigurationUnitNotFoundException is thrown and
				// EndUpdate is not reached.
				if (!deleted)
				{
					throw new
						ConfigurationUnitNotFoundException();
				}

				ctx.EndUpdate(false);
			}
		}
	}
}
