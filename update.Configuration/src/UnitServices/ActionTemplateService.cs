/*
 * Serves action template units. Listing turns the names of the action template entities visible in
 * a lookup scope into unit ids. A single unit is built by looking its entity up by name. Target,
 * name, help id and the fixed arguments built by the entity are copied into a new unit, which is
 * then initialised with the entity's id and configuration id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using update.Configuration.Caches;
using update.Configuration.Contracts;
using update.Configuration.Contracts.Services;
using update.Configuration.Entities;
using update.Configuration.Units;
using ActionTemplate = update.Configuration.Contracts.ActionTemplate;

namespace update.Configuration.UnitServices
{
	[UnitService(typeof(IActionTemplateService), typeof(ActionTemplate), UnitType.ActionTemplate)]
	internal sealed class ActionTemplateService : UnitServiceBase<ActionTemplate>, IActionTemplateService
	{
		public ActionTemplateService()
			: base(UnitType.ActionTemplate) { }


		public override IEnumerable<IUnitUid> GetUnitUids(UnitLookupOptions lookupOptions)
		{
			EntityLookupOptions<Entities.ActionTemplate> options = lookupOptions.ToEntityLookupOptions<Entities.ActionTemplate>();
			IEnumerable<Entities.ActionTemplate> entities = EntityHierarchy.GetEntities<Entities.ActionTemplate>(Configuration, options);
			return NamesToUids(entities.Select(e => e.Name));
		}

		public override ActionTemplate GetUnit(IUnitName unitName, UnitLookupOptions scope)
		{
			return BuildUnit(Configuration, unitName.UnitName, scope);
		}

		private static ActionTemplate BuildUnit(IConfiguration config, String name, UnitLookupOptions scope)
		{
			// The cast requires the passed configuration to be a Configuration instance; any other
			// IConfiguration implementation throws InvalidCastException here.
			var configuration = (Configuration)config;
			EntityLookupOptions<Entities.ActionTemplate> options = scope.ToEntityLookupOptions<Entities.ActionTemplate>();
			Entities.ActionTemplate entity;
			// An unknown name yields null rather than an exception, so callers must check the
			// result.
			if (EntityHierarchy.TryGetByName(configuration, name, options, out entity) == false)
				return null;
			return BuildUnit(configuration, entity);
		}

		private static ActionTemplate BuildUnit(IConfiguration config, Entities.ActionTemplate entity)
		{
			var result = new ActionTemplate
			             {
			             	Target = entity.Target,
			             	Name = entity.Name,
			             	FixedParameters = entity.BuildFixedArgumentsUri(),
			             	HelpId = entity.HelpId,
			             };
			// Init runs after the properties are set and receives the configuration the unit was
			// requested from, along with the entity's id, name and configuration id.
			result.Init(config, UnitType.ActionTemplate, entity.Id, entity.Name, string.Empty, entity.ConfigId);
			return result;
		}
	}
}
