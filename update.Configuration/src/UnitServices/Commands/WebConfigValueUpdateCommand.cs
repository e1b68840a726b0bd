/*
 * Stores one web configuration parameter value in the session's target configuration and links it
 * to a catalog value when the parameter has a catalog type. Execute looks the parameter up by name
 * in the source configuration and its parents and resolves the catalog value for catalog-typed
 * parameters. It then builds a parameter value entity stamped with the target's config and
 * vertical ids and saves it with UpdateOrCreate. The stored id is written back to Unit.UnitId.
 */
using System;
using update.Configuration.Data;
using update.Configuration.Dao;
using System.Data.Common;
using update.Configuration.Entities;
using update.Configuration.Contracts;
using update.Configuration.Caches;
using WebConfigParameter = update.Configuration.Entities.WebConfigParameter;

namespace update.Configuration.UnitServices.Commands
{
	/// <summary>
	/// Command for web configuration parameter updates.
	/// </summary>
	internal sealed class
		WebConfigValueUpdateCommand:
		IUpdateUnitCommand<WebConfigValue>
	{
		#region Fields
		private readonly IConfigurationSession _session;

		/// <summary>
		/// Shared by all instances; each lookup searches the given configuration first and then its
		/// parents.
		/// </summary>
		private static readonly
		update.Configuration.Entities.EntityLookupOptions<update.Configuration.Entities.WebConfigParameter>
			_defaultParameterLookupOptions=
			new update.Configuration.Entities.EntityLookupOptions<update.Configuration.Entities.WebConfigParameter>(
				update.Configuration.Entities.EntityLookupScope.ThisOrParentConfiguration);
		#endregion Fields


		/// <summary>
		/// Creates a new instance and assigns the owning session.
		/// </summary>
		/// <param name="session"></param>
		public WebConfigValueUpdateCommand(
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

		public WebConfigValue Unit
		{
			get; set;
		}

		public void Execute()
		{
			DbAccessorContext ctx=
				new DbAccessorContext(_session);

			using (ctx.BeginUpdate())
			{
				Configuration configuration=
					(Configuration)ctx.SourceConfiguration;

				WebConfigParameterValueDao dao=
					new WebConfigParameterValueDao();
				dao.Connection=
					ctx.Connection;

				TableCache tableCache=
					TableCache.Current;

				// UnitName wins when it is set and Name is the fallback, e.g. a null UnitName with
				// Name set uses Name.
				string unitName=
					Unit.UnitName??
					Unit.Name;

				string value=
					Unit.Value;

				// -1 is kept unless every step below succeeds: the parameter is found, its type is
				// a catalog, its field is known with a CatalogNo of at least 0, and a catalog
				// value is returned.
				int catalogValueId=
					-1;

				#region Find catalog value id

				WebConfigParameter wcp;

				EntityHierarchy.TryGetByName(
					configuration,
					unitName,
					_defaultParameterLookupOptions,
					out wcp);

				if (wcp!=null)
				{
					WebConfigType wct=
						wcp.GetParameterType(configuration);

					if (wct!=null && wct.IsCatalog)
					{
						update.Configuration.Entities.Field fld=
							tableCache.GetField(
								wcp.TableId, wcp.FieldId);

						if (fld!=null && fld.CatalogNo>=0)
						{
							// The value is parsed as an integer code here, so for catalog
							// parameters a non-numeric value throws FormatException from
							// Convert.ToInt32 before anything is saved.
							CatalogValue cv=
								CatalogCache.Current.AssertValueByCrmCode(
									fld, Convert.ToInt32(value));

							if (cv!=null)
							{
								catalogValueId=
									cv.Id;
							}
						}
					}
				}

				#endregion

				update.Configuration.Entities.WebConfigParameterValue wcpv=
					new update.Configuration.Entities.WebConfigParameterValue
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

				wcpv=
					dao.UpdateOrCreate(ctx.SourceConfiguration, wcpv);

				// UpdateOrCreate returns the stored entity, so a newly created value also yields
				// its id here.
				Unit.UnitId=
					wcpv.Id;

				ctx.EndUpdate(false);
			}
		}

	}
}
