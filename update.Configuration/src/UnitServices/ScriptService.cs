/*
 * Builds script units from script entities and lists script names in display order. GetUnitUids
 * sorts the entities with ScriptComparer before turning their names into uids, HasUnit and GetUnit
 * resolve names in the requested lookup scope, and BuildScript copies the entity's fields onto a
 * new Script unit. FindFirstParentConfigurationContainingScripts looks through the configuration
 * chain for one that actually holds cached scripts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using update.Configuration.Contracts;
using update.Configuration.Contracts.Services;
using update.Configuration.Entities;
using update.Configuration.Services;
using update.Configuration.Units;
using Script = update.Configuration.Contracts.Script;

namespace update.Configuration.UnitServices
{
	[UnitService(typeof(IScriptService), typeof(Script), UnitType.Script)]
	internal sealed class ScriptService : UnitServiceBase<Script>, IScriptService
	{
		public ScriptService()
			: base(UnitType.Script)
		{
		}

		/// <summary>
		/// Orders scripts by ascending DisplayOrder and breaks ties by name in the current culture;
		/// for example orders 1 and 3 give -2, so the first script sorts first.
		/// </summary>
		class ScriptComparer : IComparer<Entities.Script>
		{
			public static readonly ScriptComparer Default = new ScriptComparer();

			int IComparer<Entities.Script>.Compare(Entities.Script x, Entities.Script y)
			{
				int orderDifference = x.DisplayOrder - y.DisplayOrder;
				if (orderDifference != 0)
				{
					return orderDifference;
				}

				return String.Compare(x.Name, y.Name, StringComparison.CurrentCulture);
			}
		}

		/// <summary>
		/// Walks the chain from ChainToRoot, skipping dummy configurations, and returns the first
		/// one with cached scripts; if none has any, the service's own configuration is returned.
		/// </summary>
		public IConfiguration FindFirstParentConfigurationContainingScripts()
		{
			foreach (var c in update.Configuration.Configuration.ChainToRoot(this.Configuration).OfType<Configuration>())
			{
				if (!c.IsDummyConfiguration && c.GetCachedEntities<Entities.Script>().Count > 0)
				{
					return c;
				}
			}
			return Configuration;
		}

		public override IEnumerable<IUnitUid> GetUnitUids(UnitLookupOptions lookupOptions)
		{
			// A dummy configuration has nothing of its own, so a configuration-only lookup returns
			// no uids.
			if (Configuration.IsDummyConfiguration && lookupOptions.Scope == UnitLookupScope.ConfigurationOnly)
			{
				return Enumerable.Empty<IUnitUid>();
			}

			var options = lookupOptions.ToEntityLookupOptions<Entities.Script>();
			IEnumerable<Entities.Script> entities = EntityHierarchy.GetEntities<Entities.Script>(Configuration, options);

			var comparer = ScriptComparer.Default;
			var names = new SortedList<Entities.Script, String>(comparer);
			foreach (var entity in entities)
			{
				// SortedList.Add throws when two entities compare equal, that is, when they share
				// both display order and name.
				names.Add(entity, entity.Name);
			}

			return this.NamesToUids(names.Values);
		}

		public override bool HasUnit(IUnitName unitName, UnitLookupOptions scope)
		{
			var config = Configuration;
			var options = scope.ToEntityLookupOptions<Entities.Script>();
			// Without a name, the check is whether any script exists in the scope.
			if (unitName.UnitName == null)
			{
				return EntityHierarchy.GetEntities<Entities.Script>(Configuration, options).Any();
			}
			else
			{
				Entities.Script entity;
				return EntityHierarchy.TryGetByName(config, unitName.UnitName, options, out entity);
			}
		}

		public override Script GetUnit(IUnitName unitName, UnitLookupOptions scope)
		{
			return BuildScript(Configuration, unitName.UnitName, scope);
		}

		private static Script BuildScript(IConfiguration config, String name, UnitLookupOptions scope)
		{
			var options = scope.ToEntityLookupOptions<Entities.Script>();
			Entities.Script entity;
			if (!EntityHierarchy.TryGetByName(config, name, options, out entity))
			{
				return null;
			}
			return BuildScript(config, entity);
		}

		private static Script BuildScript(IConfiguration config, Entities.Script entity)
		{
			var unit = UnitTools.CreateUnit<Script>(config, UnitType.Script, entity);
			unit.Name = entity.Name;
			unit.DisplayOrder = entity.DisplayOrder;
			unit.FileName = entity.FileName;
			// The entity's flag value is cast directly to ScriptLoadType.
			unit.LoadType = (ScriptLoadType)entity.Flags;
			return unit;
		}
	}
}
