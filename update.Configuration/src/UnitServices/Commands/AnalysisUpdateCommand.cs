/*
 * Saves an analysis into the configuration chosen by the lookup scope, either creating a new row
 * or updating the existing one. Execute resolves the target configuration and looks the name up in
 * that configuration and its parents. The key it finds decides whether the analysis is new. It
 * then optionally stamps times and the user, converts the contract to an entity and writes it
 * through AnalysisDao inside one update scope. The stored id is written back to Unit.UnitId, and
 * the analysis entity cache is invalidated after EndUpdate.
 */
using System;
using update.Configuration.Entities;
using update.Configuration.Data;
using update.Configuration.Dao;
using update.Configuration.Exceptions;
using System.Globalization;
using update.Configuration.Contracts;

namespace update.Configuration.UnitServices.Commands
{
	/// <summary>
	/// Command for analysis updates.
	/// </summary>
	public sealed class
		AnalysisUpdateCommand:
		IUpdateUnitCommand<Contracts.Analysis>
	{
		#region Fields
		private readonly IConfigurationSession _session;
		#endregion Fields


		#region Ctors
		/// <summary>
		/// Creates a new instance and assigns the owning session.
		/// </summary>
		/// <param name="session"></param>
		internal AnalysisUpdateCommand(
			IConfigurationSession session)
		{
			AutoUpdateTimestamps=
				true;

			_session=
				session;
		}
		#endregion Ctors

		/// <summary>
		/// Defaults to true in the constructor; when false, the caller's CreationTime,
		/// LastWriteTime and UserName are stored as they arrive.
		/// </summary>
		public bool AutoUpdateTimestamps
		{
			get; set;
		}

		public void Dispose()
		{
			GC.SuppressFinalize(this);
		}

		public UnitLookupScope UnitLookupScope
		{
			get; set;
		}

		public Contracts.Analysis Unit
		{
			get; set;
		}

		public void Execute()
		{
			Contracts.Analysis analysis=
				Unit;

			#region Check analysis

			string analysisName=
				analysis.UnitName;

			if (analysisName==null)
			{
				const string
				errorMessage=
					"Failed to update analysis! Missing name.";

				throw new ArgumentException(errorMessage);
			}
			#endregion Check analysis

			#region Resolve target configuration

			// Self is mapped to Internal and every other scope is used as given, e.g. Self gives
			// Internal and Internal stays Internal.
			UnitLookupScope unitScope=
				UnitLookupScope!=UnitLookupScope.Self?
					UnitLookupScope: UnitLookupScope.Internal;

			UnitConfigurationAccessInfo cai=
				((Configuration) _session.
					Configuration).GetAccessInfo(unitScope);

			if (cai.Configuration==null)
			{
				const string
				errorMessage=
					"Failed to update analysis!"+
					" No configuration can be found"+
					" to save your analysis to.";

				throw new ConfigurationDatabaseException(errorMessage);
			}
			#endregion Resolve target configuration

			DbAccessorContext ctx=
				new DbAccessorContext(_session, cai.Configuration);

			ctx.InvalidationFlags= InvalidationFlags.None;

			using (ctx.BeginUpdate())
			{
				AnalysisDao dao=
					new AnalysisDao();
				dao.Connection=
					ctx.Connection;

				bool analysisIsNew=
					false;

				AnalysisKey
					analysisKey=
						dao.NameToKey(
							ctx.TargetConfiguration,
							analysisName,
							EntityLookupScope.ThisOrParentConfiguration);

				if (analysisKey!=null)
				{
					// A match found only in a parent configuration is not overwritten; the
					// analysis is created as a new row in the target, e.g. key ConfigId 3 with
					// target Id 7 makes a new row in 7. The read-only flag is checked only for a
					// match in the target itself.
					if (analysisKey.ConfigId!=
						ctx.TargetConfiguration.Id)
					{
						analysisIsNew=
							true;
					}
					else if (0!=
								(AnalysisOptions.ReadOnly&
									analysisKey.Options))
					{
						string
						errorMessage=String.Format(
							CultureInfo.InvariantCulture,
							"Analysis '{0}'"+
							" cannot be saved because"+
							" it has been marked read only.",
							analysisName);

						throw new
							ConfigurationItemIsReadOnlyException(
								errorMessage);
					}

					// The found UnitId is taken in both cases; for a new analysis it is replaced
					// below by the id of the created row.
					analysis.UnitId=
						analysisKey.UnitId;
				}
				else
				{
					//
					// Unknown analysis is new,
					// unless it is shared via Q5
					//
					if (!analysis.IsPrivateAnalysisSharedViaQ5)
					{
						// A name found nowhere that is flagged IsPrivateAnalysisSharedViaQ5 is not
						// treated as new, so it goes to dao.Update instead of dao.Create.
						analysisIsNew=
							true;
					}
				}

				#region Update timestamps (if desired)
				if (AutoUpdateTimestamps)
				{
					if (analysisIsNew)
					{
						// New analyses get a creation time without milliseconds and LastWriteTime
						// set to DateTime.MinValue; existing ones only get a fresh LastWriteTime.
						analysis.CreationTime=
							DatabaseTools.StripMillis(DateTime.UtcNow);

						analysis.LastWriteTime=
							DateTime.MinValue;
					}
					else
					{
						analysis.LastWriteTime=
							DatabaseTools.StripMillis(DateTime.UtcNow);
					}

					if (!analysis.IsPrivateAnalysisSharedViaQ5)
					{
						// Analyses flagged IsPrivateAnalysisSharedViaQ5 keep the user name they
						// arrived with.
						analysis.UserName=
							_session.User.Name;
					}
				}
				#endregion Update timestamps (if desired)

				EntityBuilder builder=
					new EntityBuilder(ctx);
				Entities.Analysis entity=
					builder.ToEntity(analysis);

				//
				// Create new entry in target configuration
				//
				if (analysisIsNew)
				{
					// Config and vertical ids come from the target, so an analysis copied from a
					// parent is stored under the target configuration.
					entity.ConfigId=
						ctx.TargetConfiguration.ConfigId;

					entity.VerticalId=
						ctx.TargetConfiguration.Vertical;

					dao.Create(entity);
					analysis.UnitId=entity.Id;
				}
				else
				{
					dao.Update(entity, null);
					analysis.UnitId=entity.Id;
				}

				// The cache is invalidated only after EndUpdate, so an exception before this point
				// leaves it as it was.
				ctx.EndUpdate(false);

				((Configuration) ctx.TargetConfiguration).
					InvalidateEntityCache<Entities.Analysis>();
			}
		}
	}
}
