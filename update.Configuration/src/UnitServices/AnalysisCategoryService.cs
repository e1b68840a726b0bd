/*
 * Turns analysis-category entities from the configuration hierarchy into contract units, including
 * their values, criteria and nested sub-categories. A lookup by name uses the caller's scope, then
 * hands the entity to the entity-based builder. That builder walks the values and recurses into
 * sub-categories with a depth counter that starts at 10, so a chain of sub-categories, even one
 * that refers back to itself, stops after ten levels. GetDependentUnits takes a built category and
 * collects the text entries and sub-category names it refers to.
 */
namespace update.Configuration.UnitServices
{
	using System;
	using System.Collections.Generic;
	using System.Globalization;
	using System.Linq;
	using update.Configuration.Caches;
	using update.Configuration.Contracts;
	using update.Configuration.Contracts.Services;
	using update.Configuration.Entities;
	using update.Configuration.Extensions;
	using update.Configuration.Lib;
	using update.Configuration.Units;
	using AnalysisCategory = update.Configuration.Contracts.AnalysisCategory;

	[UnitService(typeof(IAnalysisCategoryService), typeof(AnalysisCategory), UnitType.AnalysisCategory)]
	internal sealed class AnalysisCategoryService : UnitServiceBase<AnalysisCategory>, IAnalysisCategoryService
	{
		/// <summary>
		/// Fixed scope for sub-category lookups, so nested categories are searched in this or a
		/// parent configuration whatever scope the top-level lookup used.
		/// </summary>
		private static readonly EntityLookupOptions<Entities.AnalysisCategory> _defaultAnalysisCategoryLookupOptions = new EntityLookupOptions<Entities.AnalysisCategory>(EntityLookupScope.ThisOrParentConfiguration, default(CachePolicy));

		public AnalysisCategoryService()
			: base(UnitType.AnalysisCategory)
		{
		}

		public override IEnumerable<IUnitUid> GetUnitUids(UnitLookupOptions lookupOptions)
		{
			EntityLookupOptions<Entities.AnalysisCategory> entityLookupOptions = lookupOptions.ToEntityLookupOptions<Entities.AnalysisCategory>();
			IEnumerable<Entities.AnalysisCategory> entities = EntityHierarchy.GetEntities<Entities.AnalysisCategory>(this.Configuration, entityLookupOptions);
			return this.NamesToUids(entities.Select(e => e.Name));
		}

		public override AnalysisCategory GetUnit(IUnitName unitName, UnitLookupOptions scope)
		{
			return AnalysisCategoryService.BuildAnalysisCategory(this.Configuration, unitName.UnitName, scope);
		}

		public override IEnumerable<IUnitName> GetDependentUnits(UnitBase unit)
		{
			// A unit that is not already a built category is looked up by name across the
			// configuration hierarchy; an unknown name yields null rather than an empty
			// collection.
			AnalysisCategory category = unit as AnalysisCategory;
			if (category == null)
			{
				category = this.GetUnit(unit, UnitLookupOptions.ConfigurationHierarchy);
				if (category == null)
				{
					return null;
				}
			}

			Units.UnitNameCollection names = new UnitNameCollection();

			UnitServiceTools.AddDependentText(this.Configuration, names, category.CategoryLabel);
			UnitServiceTools.AddDependentText(this.Configuration, names, category.OtherLabel);

			// Values is null when the entity had no value rows, and an empty array when every row
			// was a marker row.
			if (category.Values != null)
			{
				foreach (AnalysisCritValue value in category.Values)
				{
					UnitServiceTools.AddDependentText(this.Configuration, names, value.Label);
					// The sub-category name is recorded even when the sub-category itself was not
					// built because of the depth limit.
					UnitServiceTools.AddDependentUnit(names, UnitType.AnalysisCategory, value.SubCategoryName);
				}
			}

			return names;
		}

		internal static AnalysisCategory BuildAnalysisCategory(IConfiguration config, string categoryName, UnitLookupOptions scope)
		{
			Configuration configuration = (Configuration)config;

			EntityLookupOptions<Entities.AnalysisCategory> entityLookupOptions = scope.ToEntityLookupOptions<Entities.AnalysisCategory>();
			Entities.AnalysisCategory entity;
			if (!EntityHierarchy.TryGetByName(configuration, categoryName, entityLookupOptions, out entity))
			{
				return null;
			}
			// 10 is the nesting limit passed down through values into sub-categories.
			return AnalysisCategoryService.BuildAnalysisCategory(configuration, entity, 10);
		}

		private static AnalysisCrit BuildAnalysisCriteria(AnalysisCategoryCriteria entity)
		{
			AnalysisCrit result = new AnalysisCrit
			{
				CritType = entity.CriteriaType,
				Nr = entity.AnalysisCategoryCriteriaId,
				ValueFrom = entity.ValueFrom,
				ValueTo = entity.ValueTo
			};

			// A non-negative catalog value id replaces the stored ValueFrom with that catalog
			// value's CrmCode in invariant format; if the cache has no such id, the raw ValueFrom
			// stays.
			if (entity.ValueFromCatalogValueId >= 0)
			{
				Entities.CatalogValue catalogMember = CatalogCache.Current.GetValueOrDefault(entity.ValueFromCatalogValueId);
				if (catalogMember != null)
				{
					result.ValueFrom = catalogMember.CrmCode.ToString(CultureInfo.InvariantCulture);
				}
			}

			return result;
		}

		private static AnalysisCritValue BuildAnalysisCriteriaValue(Configuration config, Entities.AnalysisCategoryValue entity, int abortAfter)
		{
			AnalysisCritValue result = new AnalysisCritValue
			{
				Label = config.BuildTextEntry(entity.TextGroupId, entity.TextId),
				Nr = entity.AnalysisCategoryValueId,
				RefValue = entity.Value
			};

			// Crits stays null when there are no criteria; otherwise it keeps the entity's
			// criteria order.
			if (entity.Criteria != null && entity.Criteria.Count > 0)
			{
				result.Crits = new AnalysisCrit[entity.Criteria.Count];
				for (int index = 0; index < result.Crits.Length; index++)
				{
					result.Crits[index] = AnalysisCategoryService.BuildAnalysisCriteria(entity.Criteria[index]);
				}
			}

			// The name is kept even when the sub-category cannot be found or the depth is used up.
			result.SubCategoryName = entity.SubAnalysisCategoryName;
			Entities.AnalysisCategory subCategory;
			if (!string.IsNullOrEmpty(entity.SubAnalysisCategoryName) && EntityHierarchy.TryGetByName(config, entity.SubAnalysisCategoryName, _defaultAnalysisCategoryLookupOptions, out subCategory))
			{
				// Worked example: the top-level call passes 10, so a value there builds its
				// sub-category with 9, that one's values build with 8, and so on; at 1 the
				// sub-category is left null.
				if (abortAfter > 1)
				{
					result.SubCategory = AnalysisCategoryService.BuildAnalysisCategory(config, subCategory, abortAfter - 1);
				}
				else
				{
					result.SubCategory = null; // Abort
				}
			}

			return result;
		}

		internal static AnalysisCategory BuildAnalysisCategory(Configuration config, Entities.AnalysisCategory entity, int abortAfter)
		{
			// Zero or a negative depth yields no category.
			if (abortAfter <= 0)
			{
				return null;
			}

			AnalysisCategory result = new AnalysisCategory
			{
				CategoryLabel = config.BuildTextEntry(entity.TextGroupId, entity.TextId),
				OtherMode = entity.OtherMode,
				OtherLabel = config.BuildTextEntry(entity.OtherTextGroupId, entity.OtherTextId)
			};
			result.Init(config, UnitType.AnalysisCategory, entity);

			if (entity.Values != null && entity.Values.Count > 0)
			{
				List<AnalysisCritValue> list = new List<AnalysisCritValue>();
				for (int index = 0; index < entity.Values.Count; index++)
				{
					Entities.AnalysisCategoryValue item = entity.Values[index];
					// The "#ROLL#" and "#MULTI#" rows are markers, not values: ROLL copies its
					// first criterion's ValueFrom into Roll (nothing if it has no criteria), MULTI
					// sets MultiValue, and neither is added to Values.
					if (item.Value == "#ROLL#")
					{
						if (item.Criteria.Count > 0)
						{
							result.Roll = item.Criteria[0].ValueFrom;
						}
					}
					else if (item.Value == "#MULTI#")
					{
						result.MultiValue = true;
					}
					else
					{
						// Each value gets the same depth as its category; the count drops only
						// when a value descends into its sub-category.
						list.Add(AnalysisCategoryService.BuildAnalysisCriteriaValue(config, item, abortAfter));
					}
				}

				result.Values = new AnalysisCritValue[list.Count];
				list.CopyTo(result.Values);
			}

			return result;
		}
	}
}
