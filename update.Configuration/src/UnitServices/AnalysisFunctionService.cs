/*
 * Builds analysis-function units from configuration entities. GetUnitUids lists the names found in
 * the requested scope, and GetUnit resolves one name through EntityHierarchy, then copies the
 * entity's function name and name into a new unit.
 */
namespace update.Configuration.UnitServices
{
	using System.Collections.Generic;
	using System.Linq;
	using update.Configuration.Contracts;
	using update.Configuration.Contracts.Services;
	using update.Configuration.Entities;
	using update.Configuration.Lib;
	using update.Configuration.Units;
	using AnalysisFunction = update.Configuration.Contracts.AnalysisFunction;

	[UnitService(typeof(IAnalysisFunctionService), typeof(AnalysisFunction), UnitType.AnalysisFunction)]
	internal sealed class AnalysisFunctionService : UnitServiceBase<AnalysisFunction>, IAnalysisFunctionService
	{
		public AnalysisFunctionService()
			: base(UnitType.AnalysisFunction)
		{
		}

		public override IEnumerable<IUnitUid> GetUnitUids(UnitLookupOptions lookupOptions)
		{
			EntityLookupOptions<Entities.AnalysisFunction> entityLookupOptions = lookupOptions.ToEntityLookupOptions<Entities.AnalysisFunction>();
			IEnumerable<Entities.AnalysisFunction> entities = EntityHierarchy.GetEntities<Entities.AnalysisFunction>(this.Configuration, entityLookupOptions);
			return this.NamesToUids(entities.Select(e => e.Name));
		}

		public override AnalysisFunction GetUnit(IUnitName unitName, UnitLookupOptions scope)
		{
			return AnalysisFunctionService.BuildAnalysisFunction(this.Configuration, unitName.UnitName, scope);
		}

		internal static AnalysisFunction BuildAnalysisFunction(IConfiguration config, string functionName, UnitLookupOptions scope)
		{
			EntityLookupOptions<Entities.AnalysisFunction> entityLookupOptions = scope.ToEntityLookupOptions<Entities.AnalysisFunction>();
			Entities.AnalysisFunction entity;
			// An unknown name returns null instead of throwing, so callers of GetUnit must check
			// for null.
			if (!EntityHierarchy.TryGetByName(config, functionName, entityLookupOptions, out entity))
			{
				return null;
			}
			return AnalysisFunctionService.BuildAnalysisFunction(config, entity);
		}

		internal static AnalysisFunction BuildAnalysisFunction(IConfiguration config, Entities.AnalysisFunction entity)
		{
			AnalysisFunction result = new AnalysisFunction
			{
				FunctionName = entity.FunctionName,
				Name = entity.Name
			};

			// Unlike the chart-type builder, this one takes any IConfiguration without casting it
			// to Configuration.
			result.Init(config, UnitType.AnalysisFunction, entity.Id, entity.Name, string.Empty, entity.ConfigId);

			return result;
		}
	}
}
