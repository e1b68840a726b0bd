/*
 * Builds attribute-list units, lists of name/value pairs that may be bound to an info area through
 * a table id. GetUnitUids and the builder both map a non-negative TableId to an info-area id
 * through TableCache. Name lookups search for "infoArea.name" first when an info area is known,
 * and the four-argument overload falls back to the bare name. How much of the unit is initialised
 * depends on the configuration's UnitRichness.
 */
namespace update.Configuration.UnitServices
{
	using System.Collections.Generic;
	using System.Globalization;
	using System.Linq;
	using update.Configuration.Caches;
	using update.Configuration.Contracts;
	using update.Configuration.Contracts.Services;
	using update.Configuration.Entities;
	using update.Configuration.Lib;
	using update.Configuration.Units;
	using AttributeList = update.Configuration.Contracts.AttributeList;

	[UnitService(typeof(IAttributeListService), typeof(AttributeList), UnitType.AttributeList)]
	internal sealed class AttributeListService : UnitServiceBase<AttributeList>, IAttributeListService
	{
		public AttributeListService()
			: base(UnitType.AttributeList)
		{
		}

		public override IEnumerable<IUnitUid> GetUnitUids(UnitLookupOptions lookupOptions)
		{
			IConfiguration config = this.Configuration;
			EntityLookupOptions<Entities.AttributeList> entityLookupOptions = lookupOptions.ToEntityLookupOptions<Entities.AttributeList>();
			IEnumerable<Entities.AttributeList> entities = EntityHierarchy.GetEntities<Entities.AttributeList>(config, entityLookupOptions);
			foreach (Entities.AttributeList entity in entities)
			{
				// A negative TableId marks a list with no table; otherwise the table's info-area
				// id becomes the second part of the uid.
				if (entity.TableId >= 0)
				{
					yield return this.CreateUnitUid(entity.RawName, TableCache.Current.TableIdToInfoAreaId(entity.TableId));
				}
				else
				{
					yield return this.CreateUnitUid(entity.RawName);
				}
			}
		}

		public override AttributeList GetUnit(IUnitName unitName, UnitLookupOptions scope)
		{
			// With a sub-name, lookup uses the joined form: sub-name "S" and name "N" search for
			// "S.N".
			if (string.IsNullOrEmpty(unitName.UnitSubName))
			{
				return AttributeListService.BuildAttributeList(this.Configuration, unitName.UnitName, scope);
			}
			return AttributeListService.BuildAttributeList(this.Configuration, string.Format(CultureInfo.InvariantCulture, "{0}.{1}", unitName.UnitSubName, unitName.UnitName), scope);
		}

		/// <summary>
		/// Convenience overloads that search the whole configuration hierarchy.
		/// </summary>
		internal static AttributeList BuildAttributeList(IConfiguration config, string name)
		{
			return AttributeListService.BuildAttributeList(config, name, UnitLookupOptions.ConfigurationHierarchy);
		}

		internal static AttributeList BuildAttributeList(IConfiguration config, string infoAreaId, string name)
		{
			return AttributeListService.BuildAttributeList(config, infoAreaId, name, UnitLookupOptions.ConfigurationHierarchy);
		}

		internal static AttributeList BuildAttributeList(IConfiguration config, string name, UnitLookupOptions scope)
		{
			EntityLookupOptions<Entities.AttributeList> entityLookupOptions = scope.ToEntityLookupOptions<Entities.AttributeList>();
			Entities.AttributeList entity;
			if (!EntityHierarchy.TryGetByName(config, name, entityLookupOptions, out entity))
			{
				return null;
			}
			return AttributeListService.BuildAttributeList(config, entity);
		}

		internal static AttributeList BuildAttributeList(IConfiguration config, string infoAreaId, string name, UnitLookupOptions scope)
		{
			EntityLookupOptions<Entities.AttributeList> entityLookupOptions = scope.ToEntityLookupOptions<Entities.AttributeList>();
			Entities.AttributeList entity;
			// When the qualified "infoArea.name" entry is missing, the bare name is tried, so a
			// general list serves any info area without a list of its own; two misses give null.
			if (!EntityHierarchy.TryGetByName(config, string.Format(CultureInfo.InvariantCulture, "{0}.{1}", infoAreaId, name), entityLookupOptions, out entity) &&
				!EntityHierarchy.TryGetByName(config, name, entityLookupOptions, out entity))
			{
				return null;
			}
			return AttributeListService.BuildAttributeList(config, entity);
		}

		private static AttributeList BuildAttributeList(IConfiguration config, Entities.AttributeList entity)
		{
			AttributeList result = new AttributeList();
			// Init runs only at maximum richness; otherwise the unit carries just the name, info
			// area and attributes set below.
			if (config.UnitRichness == UnitRichnessType.Max)
			{
				result.Init(config, UnitType.AttributeList, entity);
			}

			// UnitName is set after Init, so the raw entity name takes precedence over anything
			// Init assigned.
			result.UnitName = entity.RawName;

			if (entity.TableId >= 0)
			{
				result.InfoAreaId = TableCache.Current.TableIdToInfoAreaId(entity.TableId);
			}
			else
			{
				result.InfoAreaId = string.Empty;
			}

			// Attributes stays null when the entity has none; otherwise the array keeps the
			// entity's attribute order.
			if (entity.Attributes != null && entity.Attributes.Count > 0)
			{
				result.Attributes = new Contracts.Attribute[entity.Attributes.Count];
				for (int index = 0; index < entity.Attributes.Count; index++)
				{
					result.Attributes[index] = new Contracts.Attribute { Name = entity.Attributes[index].AttributeName, Value = entity.Attributes[index].AttributeValue };
				}
			}
			else
			{
				result.Attributes = null;
			}

			return result;
		}
	}
}
