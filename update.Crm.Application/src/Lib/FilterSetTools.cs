/*
 * Builds a read-only, predefined filter set from a configuration option whose value reads
 * "id:entry,entry", where each entry is an info area id, optionally followed by '.' and a filter
 * name.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using update.Configuration.Contracts;
using update.Configuration.Extensions;
using update.Crm.Contracts.Services;
using update.Lib.Contracts;
using static update.Lib.Csv;
using update.Lib.Extensions;
using update.Lib.Logging;

namespace update.Crm.Lib
{
	public static class FilterSetTools
	{
		public static FilterSet Create(WebConfigOption option)
		{
			if( option == null )
				return null;

			if (string.IsNullOrEmpty(option.Value))
			{
				Log.Current.Warning(LogFacilities.Default, "Ignoring invalid empty filter set.");
				return null;
			}
			// Only the first colon splits the value, and a colon at position zero means an empty
			// id, which is rejected like a missing colon. Example: "F1:FI.Active,KP" gives id "F1"
			// with items FI (filter Active) and KP (no filter).
			var colonIndex = option.Value.IndexOf(':');
			if (colonIndex <= 0)
			{
				Log.Current.Warning(LogFacilities.Default,
					string.Format(CultureInfo.InvariantCulture, "Ignoring invalid filter set '{0}'. Missing colon!", option.Value));
				return null;
			}

			var filterSetId = option.Value.Substring(0, colonIndex);
			var filterSetValues = option.Value.Substring(colonIndex + 1);
			var infoAreaIds = CommaSeparated.SplitValues(filterSetValues);

			var items = new System.Collections.Generic.List<FilterSetItem>();
			foreach (var infoAreaId in infoAreaIds)
			{
				var item = new FilterSetItem();
				// An entry that starts with '.' is kept whole as the info area id.
				var dotIndex = infoAreaId.IndexOf('.');
				if (dotIndex <= 0)
				{
					item.InfoAreaId = infoAreaId;
				}
				else
				{
					item.InfoAreaId = infoAreaId.Substring(0, dotIndex);
					item.FilterName = infoAreaId.Substring(dotIndex + 1);
				}
				items.Add(item);
			}

			var filterSet = new FilterSet
						   	{
						   		Id = filterSetId,
						   		Items = items.ToArray(),
						   		IsReadOnly = true,
						   		Predefined = true,
						   		Name = option.Label.GetText(),
						   	};
			return filterSet;
		}
	}
}
