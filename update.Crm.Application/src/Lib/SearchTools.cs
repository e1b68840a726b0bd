using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Schema;
using update.Crm.Contracts.Views;
using update.Crm.Core.Contracts;
using update.Crm.Extensions;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;

namespace update.Crm.Lib
{
	/// <summary>
	/// Search helpers: the default and fixed values of a search form, and the info areas that can be searched.
	/// </summary>
	public static class SearchTools
	{
		// One value a line or ';': [!][IA.]fieldId [operator] ("text" | IA.fieldId | text), the form that
		// SearchDefaultValue.ToString writes; '!' marks an important value.
		private static readonly Regex ValuePattern = new Regex(
			@"^\s*(?<important>!)?(?:(?<infoArea>[A-Za-z]\w*)\.)?(?<field>\d+)\s*(?<op><>|<=|>=|=|<|>)?\s*(?:""(?<text>[^""]*)""|(?<sourceInfoArea>[A-Za-z]\w*)\.(?<sourceField>\d+)|(?<plain>.*?))\s*$");

		/// <summary>
		/// The fixed values, then the default values, of a search of <paramref name="infoAreaId"/>. A value taken from
		/// another field is read from the linked record <paramref name="linkUid"/> when that record is of the source's
		/// info area; a value with no source or text is not applicable.
		/// </summary>
		public static IList<SearchDefaultValue> GetDefaultValues(IServiceLocator services, string infoAreaId, string fixedFieldValues, string defaultFieldValues, RecordUid linkUid)
		{
			var values = Parse(infoAreaId, fixedFieldValues, true).Concat(Parse(infoAreaId, defaultFieldValues, false)).ToList();
			IBusinessObject linkRecord = null;
			foreach (var value in values.Where(v => v.SourceFieldId >= 0))
			{
				if (linkUid.IsValid && string.Equals(linkUid.InfoAreaId, value.SourceInfoAreaId, StringComparison.OrdinalIgnoreCase))
				{
					linkRecord = linkRecord ?? services.GetInfoAreaService(linkUid.InfoAreaId).Read(linkUid.RecordId,
						values.Where(v => v.SourceFieldId >= 0 && string.Equals(linkUid.InfoAreaId, v.SourceInfoAreaId, StringComparison.OrdinalIgnoreCase)).Select(v => v.SourceFieldId));
					value.Value = linkRecord?.Get(value.SourceFieldId);
				}
				value.IsApplicable = !string.IsNullOrEmpty(value.Value);
			}
			return values;
		}

		/// <summary>
		/// The info areas of the data model that the user may read; a generic link points at base info areas only,
		/// so for one the virtual info areas are left out.
		/// </summary>
		public static IEnumerable<IInfoAreaSchema> GetSearchableInfoAreas(IServiceLocator services, bool forGenericLink)
		{
			var schema = services.Get<IDatabaseSchema>();
			return schema.InfoAreaIds.Select(id => schema[id])
				.Where(infoArea => (infoArea.Rights & RightsFlags.Read) != 0 && !(forGenericLink && infoArea.IsVirtualInfoArea));
		}

		private static IEnumerable<SearchDefaultValue> Parse(string infoAreaId, string text, bool isFixed)
		{
			if (string.IsNullOrEmpty(text))
				yield break;
			foreach (var line in text.Split(new[] { ';', '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries))
			{
				var match = ValuePattern.Match(line);
				if (!match.Success)
					continue;
				var value = new SearchDefaultValue
				{
					InfoAreaId = match.Groups["infoArea"].Success ? match.Groups["infoArea"].Value : infoAreaId,
					FieldId = int.Parse(match.Groups["field"].Value, CultureInfo.InvariantCulture),
					CompareOperator = match.Groups["op"].Success ? match.Groups["op"].Value : "=",
					Important = match.Groups["important"].Success,
					IsFixed = isFixed,
				};
				if (match.Groups["sourceField"].Success)
				{
					value.SourceInfoAreaId = match.Groups["sourceInfoArea"].Value;
					value.SourceFieldId = int.Parse(match.Groups["sourceField"].Value, CultureInfo.InvariantCulture);
				}
				else
				{
					value.Value = match.Groups["text"].Success ? match.Groups["text"].Value : match.Groups["plain"].Value;
					value.IsApplicable = !string.IsNullOrEmpty(value.Value);
				}
				yield return value;
			}
		}
	}
}
