/*
 * Serves info area label units, built from info area entities found by name in the configuration
 * hierarchy. Each unit carries the info area id mapped from the entity's table id, plus singular
 * and plural label text entries. GetDependentUnits reports the info area and those texts. Listing
 * creates one unit id per entity name in scope.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using update.Configuration.Contracts;
using update.Configuration.Contracts.Services;
using update.Configuration.Entities;
using update.Configuration.Lib;
using update.Configuration.Units;

namespace update.Configuration.UnitServices
{
	[UnitService(typeof(IInfoAreaLabelService), typeof(InfoAreaLabel), UnitType.InfoAreaLabel)]
	internal sealed class InfoAreaLabelService : UnitServiceBase<InfoAreaLabel>, IInfoAreaLabelService
	{
		public InfoAreaLabelService()
			: base(UnitType.InfoAreaLabel) { }

		public override IEnumerable<IUnitUid> GetUnitUids(UnitLookupOptions lookupOptions)
		{
			EntityLookupOptions<InfoArea> options = lookupOptions.ToEntityLookupOptions<InfoArea>();
			IEnumerable<InfoArea> entities = EntityHierarchy.GetEntities<InfoArea>(Configuration, options);
			// The projection is deferred; the entities are enumerated only when the caller
			// iterates the result.
			return entities.Select(entity => CreateUnitUid(entity.Name));
		}

		public override InfoAreaLabel GetUnit(IUnitName unitName, UnitLookupOptions scope)
		{
			return BuildInfoAreaLabel(Configuration, unitName.UnitName, scope);
		}

		public override IEnumerable<IUnitName> GetDependentUnits(UnitBase unit)
		{
			// Only an actual InfoAreaLabel instance is examined; any other unit yields null, with
			// no lookup by name as the image and header group services do.
			var textEntry = unit as InfoAreaLabel;
			if (textEntry != null)
			{
				IConfiguration config = Configuration;
				var uids = new UnitNameCollection();
				UnitServiceTools.AddDependentInfoArea(uids, textEntry.InfoAreaId);
				// Null labels are skipped, so a label without a singular or plural text
				// contributes only the info area.
				if (textEntry.LabelSingular != null)
					UnitServiceTools.AddDependentText(config, uids, textEntry.LabelSingular);
				if (textEntry.LabelPlural != null)
					UnitServiceTools.AddDependentText(config, uids, textEntry.LabelPlural);
				return uids;
			}
			return null;
		}

		private static InfoAreaLabel BuildInfoAreaLabel(IConfiguration config, string infoAreaId, UnitLookupOptions scope)
		{
			// Both arguments are checked eagerly, so a missing name throws instead of returning
			// null.
			if (config == null)
				throw new ArgumentNullException("config");
			if (infoAreaId == null)
				throw new ArgumentNullException("infoAreaId");

			EntityLookupOptions<InfoArea> options = scope.ToEntityLookupOptions<InfoArea>();
			InfoArea result;
			// An unknown info area name gives null.
			if (EntityHierarchy.TryGetByName(config, infoAreaId, options, out result) == false)
				return null;
			return BuildInfoAreaLabel(config, result);
		}

		private static InfoAreaLabel BuildInfoAreaLabel(IConfiguration config, InfoArea infoArea)
		{
			var infoAreaLabel = Units.UnitTools.CreateUnit<InfoAreaLabel>(config, UnitType.InfoAreaLabel, infoArea);
			// The unit's InfoAreaId comes from the table cache via the entity's table id, not from
			// the name used for the lookup.
			infoAreaLabel.InfoAreaId = Caches.TableCache.Current.TableIdToInfoAreaId(infoArea.TableId);
			infoAreaLabel.LabelSingular = TextTools.BuildTextEntry(config, infoArea.SingularTextGroupId, infoArea.SingularTextId);
			infoAreaLabel.LabelPlural = TextTools.BuildTextEntry(config, infoArea.PluralTextGroupId, infoArea.PluralTextId);
			return infoAreaLabel;
		}
	}
}
