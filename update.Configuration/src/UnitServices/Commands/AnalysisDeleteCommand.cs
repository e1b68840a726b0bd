/*
 * Deletes one analysis by name from the configuration that the lookup scope resolves to. Execute
 * first checks that the name is of unit type Analysis and that the resolved configuration exists
 * and can be updated. It then deletes the row inside an update scope, stores the deleted row id in
 * DeletedRecordId and invalidates the analysis entity cache. UnitName and UnitLookupScope must be
 * set before Execute is called.
 */
using System;
using update.Configuration.Entities;
using update.Configuration.Exceptions;
using update.Configuration.Dao;
using update.Configuration.Data;
using update.Configuration.Contracts;

namespace update.Configuration.UnitServices.Commands
{
	/// <summary>
	/// Command for analysis deletion.
	/// </summary>
	internal sealed class AnalysisDeleteCommand: IDeleteUnitCommand
	{
		private readonly IConfigurationSession _session;

		public AnalysisDeleteCommand(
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
			#region Check inputs
			IUnitName unitName= UnitName;

			// Any other unit type is rejected before any configuration or database access.
			if (unitName.UnitType!=
				UnitType.Analysis)
			{
				const string
				errorMessage=
					"This delete command only supports unit type 'Analysis'!";

				throw new NotSupportedException(errorMessage);
			}

			#endregion Check inputs

			#region Check configuration

			UnitLookupScope unitScope=
				UnitLookupScope;

			UnitConfigurationAccessInfo cai=
				((Configuration) _session.Configuration).
					GetAccessInfo(unitScope);

			// A scope that resolves to no configuration is reported with the same read-only
			// exception as a configuration that cannot be updated.
			if (cai.Configuration==null ||
				!cai.Configuration.IsUpdateable)
			{
				throw new ConfigurationItemIsReadOnlyException(
					ErrorUids.Default.AnalysisReadOnly);
			}
			#endregion Check configuration

			DbAccessorContext ctx=
				new DbAccessorContext(_session, cai.Configuration);

			ctx.InvalidationFlags= InvalidationFlags.None;

			using (ctx.BeginUpdate())
			{
				AnalysisDao dao=
					new AnalysisDao();
				dao.Connection=
					ctx.Connection;

				DeletedRecordId=
					dao.Delete(
						ctx.TargetConfiguration,
						unitName.UnitName);

				// The analysis entity cache is invalidated only after EndUpdate, so an exception
				// from the delete leaves the cache untouched.
				ctx.EndUpdate(false);

				((Configuration) ctx.TargetConfiguration).
					InvalidateEntityCache<Entities.Analysis>();
			}
		}
	}
}
