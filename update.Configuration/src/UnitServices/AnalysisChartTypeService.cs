/*
 * Builds analysis-chart-type units from configuration entities, either one by name in a scope the
 * caller gives or all of them in this or the parent configuration. GetUnitUids returns names
 * sorted by DisplayOrder through the nested comparer. BuildAnalysisChartTypes keeps hierarchy
 * order and builds units lazily as its sequence is enumerated.
 */
namespace update.Configuration.UnitServices
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using update.Configuration.Contracts;
	using update.Configuration.Contracts.Services;
	using update.Configuration.Entities;
	using update.Configuration.Lib;
	using update.Configuration.Units;
	using AnalysisChartType = update.Configuration.Contracts.AnalysisChartType;

	[UnitService(typeof(IAnalysisChartTypeService), typeof(AnalysisChartType), UnitType.AnalysisChartType)]
	internal sealed class AnalysisChartTypeService : UnitServiceBase<AnalysisChartType>, IAnalysisChartTypeService
	{
		private static readonly EntityLookupOptions<Entities.AnalysisChartType> _defaultChartTypeLookupScope = new EntityLookupOptions<Entities.AnalysisChartType>(EntityLookupScope.ThisOrParentConfiguration, default(CachePolicy));
		/// <summary>
		/// Shared comparer instance used by GetUnitUids to sort entities by display order.
		/// </summary>
		private static readonly IComparer<Entities.AnalysisChartType> _sortByDisplayOrder = new ChartTypeComparer();

		public AnalysisChartTypeService()
			: base(UnitType.AnalysisChartType)
		{
		}

		public override IEnumerable<IUnitUid> GetUnitUids(UnitLookupOptions lookupOptions)
		{
			EntityLookupOptions<Entities.AnalysisChartType> entityLookupOptions = lookupOptions.ToEntityLookupOptions<Entities.AnalysisChartType>();
			IEnumerable<Entities.AnalysisChartType> entities = EntityHierarchy.GetEntities<Entities.AnalysisChartType>(this.Configuration, entityLookupOptions);
			// OrderBy is a stable sort, so entities with equal DisplayOrder keep the order the
			// hierarchy returned them in.
			return this.NamesToUids(entities.OrderBy(e1 => e1, _sortByDisplayOrder).Select(e => e.Name));
		}

		public override AnalysisChartType GetUnit(IUnitName unitName, UnitLookupOptions scope)
		{
			return AnalysisChartTypeService.BuildAnalysisChartType(this.Configuration, unitName.UnitName, scope);
		}

		internal static AnalysisChartType BuildAnalysisChartType(IConfiguration config, string name, UnitLookupOptions scope)
		{
			// The cast requires the concrete Configuration type; any other IConfiguration
			// implementation throws InvalidCastException here.
			Configuration configuration = (Configuration)config;

			EntityLookupOptions<Entities.AnalysisChartType> entityLookupOptions = scope.ToEntityLookupOptions<Entities.AnalysisChartType>();
			Entities.AnalysisChartType entity;
			// An unknown name returns null rather than throwing, so GetUnit callers must check for
			// null.
			if (!EntityHierarchy.TryGetByName(configuration, name, entityLookupOptions, out entity))
			{
				return null;
			}
			return AnalysisChartTypeService.BuildAnalysisChartType(configuration, entity);
		}

		internal static IEnumerable<AnalysisChartType> BuildAnalysisChartTypes(IConfiguration config)
		{
			Configuration configuration = (Configuration)config;

			// The query is deferred: entities are fetched and units built only when the result is
			// enumerated, and again on each enumeration.
			return from e in EntityHierarchy.GetEntities<Entities.AnalysisChartType>(configuration, _defaultChartTypeLookupScope)
				   select AnalysisChartTypeService.BuildAnalysisChartType(configuration, e);
		}

		private static AnalysisChartType BuildAnalysisChartType(IConfiguration config, Entities.AnalysisChartType entity)
		{
			AnalysisChartType result = new AnalysisChartType
			{
				DisplayOrder = entity.DisplayOrder,
				Flags = entity.Flags,
				Label = config.BuildTextEntry(entity.TextGroupId, entity.TextId),
				Renderer = entity.DisplayType,
				RendererOptions = entity.DisplayTypeParameter,
				Options = entity.Options
			};

			// Label, renderer and options come straight from the entity; Init then records the
			// unit's id, name and owning configuration id.
			result.Init(config, UnitType.AnalysisChartType, entity.Id, entity.Name, string.Empty, entity.ConfigId);

			return result;
		}

		private class ChartTypeComparer : IComparer<Entities.AnalysisChartType>
		{
			int IComparer<Entities.AnalysisChartType>.Compare(Entities.AnalysisChartType x, Entities.AnalysisChartType y)
			{
				// Subtracting display orders gives the sign: 3 against 7 yields -4, so the entity
				// with order 3 sorts first.
				return x.DisplayOrder - y.DisplayOrder;
			}
		}
	}
}
