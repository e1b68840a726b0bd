/*
 * Applies a batch of web configuration parameter values to the session's target configuration in a
 * single update scope. A null value deletes the entry. Any other value is handled like a single
 * update: the parameter is looked up by name in the source configuration and its parents, and a
 * catalog value id is found for catalog-typed parameters. The value is then saved with
 * UpdateOrCreate under the target's config and vertical ids. Unlike the single update, stored ids
 * are not written back to the units.
 */
using System;
using Entities= update.Configuration.Entities;
using update.Configuration.Contracts;
using update.Configuration.Data;
using update.Configuration.Dao;
using System.Collections.Generic;

using update.Configuration.Units;
using update.Configuration.Caches;

namespace update.Configuration.UnitServices.Commands
{
	/// <summary>
	/// Command for web configuration parameter updates.
	/// </summary>
	internal sealed class
		WebConfigValueUpdateMultipleCommand:
		IUpdateUnitsCommand<WebConfigValue>
	{
		#region Fields
		private readonly IConfigurationSession _session;

		private static readonly
		Entities.EntityLookupOptions<Entities.WebConfigParameter>
			_defaultParameterLookupOptions=
			new Entities.EntityLookupOptions<Entities.WebConfigParameter>(
				Entities.EntityLookupScope.ThisOrParentConfiguration);
		#endregion Fields


		/// <summary>
		/// Creates a new instance and assigns the owning session.
		/// </summary>
		/// <param name="session"></param>
		public WebConfigValueUpdateMultipleCommand(
			IConfigurationSession session)
		{
			_session=
				session;
		}

		public UnitLookupScope UnitLookupScope
		{
			get; set;
		}

		public ICollection<WebConfigValue> Units
		{
			get; set;
		}

		public void Dispose()
		{
			GC.SuppressFinalize(this);
		}

		public void Execute()
		{
			// Fetched once for the whole batch, before the update scope opens.
			TableCache tableCache=
				TableCache.Current;

			DbAccessorContext ctx=
				new DbAccessorContext(_session);

			using (ctx.BeginUpdate())
			{
				Configuration configuration=
					(Configuration) ctx.SourceConfiguration;

				WebConfigParameterValueDao dao=
					new WebConfigParameterValueDao();
				dao.Connection=
					ctx.Connection;

				// An empty collection still begins and ends an update.
				foreach (WebConfigValue wcv in Units)
				{
					string unitName=
						wcv.UnitName??wcv.Name;

					string value=
						wcv.Value;

					int catalogValueId=
						-1;

					//
					// Delete if NULL
					//
					if (value==null)
					{
						// The delete result is ignored, so a null Value for a name with no stored
						// value simply moves on to the next entry.
						dao.TryDelete(
							ctx.TargetConfiguration,
							UnitName.Create(unitName));

						continue;
					}

					#region Find catalog value id

					Entities.WebConfigParameter wcp;

					Entities.EntityHierarchy.TryGetByName(
						configuration,
						unitName,
						_defaultParameterLookupOptions,
						out wcp);

					if (wcp!=null)
					{
						Entities.WebConfigType wct=
							wcp.GetParameterType(configuration);

						if (wct!=null && wct.IsCatalog)
						{
							Entities.Field fld=
								tableCache.GetField(
									wcp.TableId, wcp.FieldId);

							if (fld!=null && fld.CatalogNo>=0)
							{
								// A non-numeric value for a catalog parameter throws here and ends
								// the whole batch before EndUpdate is reached.
								Entities.CatalogValue cv=
									CatalogCache.Current.AssertValueByCrmCode(
										fld,
										Convert.ToInt32(value));

								if (cv!=null)
								{
									catalogValueId=
										cv.Id;
								}
							}
						}
					}

					#endregion

					Entities.WebConfigParameterValue wcpv=
						new Entities.WebConfigParameterValue
							{
								ConfigId=
									ctx.TargetConfiguration.ConfigId,
								VerticalId=
									ctx.TargetConfiguration.VerticalId,
								Name=
									unitName,
								Value=
									value,
								CatalogValueId=
									catalogValueId
							};

					// The returned entity is assigned but not passed back, so wcv.UnitId stays as
					// the caller set it.
					wcpv=
						dao.UpdateOrCreate(ctx.SourceConfiguration, wcpv);
				}

				ctx.EndUpdate(false);
			}
		}
	}
}
