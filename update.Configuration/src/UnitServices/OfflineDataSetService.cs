/*
 * Serves offline data set units by looking up dataset entities in the configuration hierarchy and
 * converting each one into a contract OfflineDataSet. Both single lookup and enumeration go
 * through BuildDataSet, which maps the table id to an info area id. It builds a label from text
 * ids and copies filters and links.
 */
using System.Collections.Generic;
using update.Configuration.Caches;
using update.Configuration.Contracts;
using update.Configuration.Entities;
using System.Linq;
using update.Configuration.Lib;
using update.Configuration.Contracts.Services;
using update.Configuration.Units;

namespace update.Configuration.UnitServices
{
	[UnitService(typeof(IOfflineDataSetService), typeof(Contracts.OfflineDataSet), UnitType.OfflineDataSet)]
	internal class OfflineDataSetService : UnitServiceBase<Contracts.OfflineDataSet>, IOfflineDataSetService
	{
		public OfflineDataSetService() : base(UnitType.OfflineDataSet) { }

		// IUnitService

		public override Contracts.OfflineDataSet GetUnit(IUnitName unitName, UnitLookupOptions scope)
		{
			var lookupOptions = scope.ToEntityLookupOptions<Entities.OfflineDataSet>();
			Entities.OfflineDataSet value;
			if (EntityHierarchy.TryGetByName(Configuration, unitName.UnitName, lookupOptions, out value))
			{
				return BuildDataSet(value);
			}
			// Not found
			return null;
		}

		public override IEnumerable<Contracts.OfflineDataSet> GetUnits(UnitLookupOptions lookupOptions)
		{
			var entityLookupOptions = lookupOptions.ToEntityLookupOptions<Entities.OfflineDataSet>();
			// Select is deferred, so each data set is built only while the caller enumerates the
			// result.
			return EntityHierarchy.GetEntities(Configuration, entityLookupOptions).Select(BuildDataSet);
		}

		// Helpers

		private Contracts.OfflineDataSet BuildDataSet(Entities.OfflineDataSet dataSetDef)
		{
			var cache = TableCache.Current;
			var dataSet = new Contracts.OfflineDataSet
			              	{
			              		Hidden = dataSetDef.Hide,
			              		InfoAreaId = cache.TableIdToInfoAreaId(dataSetDef.TableId),
			              		Name = dataSetDef.Name,
			              	};

			// Both text ids must be non-negative for a label to be built. If either is negative,
			// Label is left unset.
			if (dataSetDef.TextGroupId >= 0 && dataSetDef.TextId >= 0)
			{
				dataSet.Label = TextTools.BuildTextEntry(Configuration, dataSetDef.TextGroupId, dataSetDef.TextId);
			}

			// Filters and links are copied one to one in source order. A null or empty collection
			// leaves the matching array unassigned.
			if (dataSetDef.Filters != null && dataSetDef.Filters.Count > 0)
			{
				dataSet.Filter = new Contracts.OfflineDataSetFilter[dataSetDef.Filters.Count];
				for (var i = 0; i < dataSetDef.Filters.Count; i++)
				{
					dataSet.Filter[i] = new Contracts.OfflineDataSetFilter
					                    	{
					                    		FilterType = dataSetDef.Filters[i].FilterType,
					                    		FilterName = dataSetDef.Filters[i].FilterName
					                    	};
				}
			}

			if (dataSetDef.Links != null && dataSetDef.Links.Count > 0)
			{
				dataSet.Links = new Contracts.OfflineDataSetLink[dataSetDef.Links.Count];
				for (var i = 0; i < dataSetDef.Links.Count; i++)
				{
					dataSet.Links[i] = new Contracts.OfflineDataSetLink
					                   	{
					                   		DataSetName = dataSetDef.Links[i].DataSetName,
					                   		LinkId = dataSetDef.Links[i].LinkId,
					                   		FilterName = dataSetDef.Links[i].FilterName
					                   	};
				}
			}

			return dataSet;
		}
	}
}
