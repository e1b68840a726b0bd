using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using update.Crm.Contracts;
using update.Configuration.Contracts;
using update.Configuration.Extensions;
using update.Crm.Data;
using update.Crm.Extensions;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Lib.Linq;

namespace update.Crm.Configuration.Extensions
{
	/// <summary>
	/// Extensions for <see cref="FieldGroup" />s.
	/// </summary>
	public static class FieldGroupExtensions
	{
		/// <summary>
		/// Creates business object templates from a <see cref="FieldControl" />.
		/// </summary>
		/// <param name="fieldControl">The <see cref="FieldControl" />.</param>
		/// <param name="services">The service locator.</param>
		/// <returns>A enumeration of business object templates.</returns>
		public static IList<BusinessObjectTemplate> CreateBusinessObjectTemplates(this FieldControl fieldControl, IServiceLocator services)
		{
			return fieldControl.GetFieldInfos().CreateBusinessObjectTemplates(services);
		}

		/// <summary>
		/// Creates business object templates from field information.
		/// </summary>
		/// <param name="fieldInfos">The field information.</param>
		/// <param name="services">The service locator.</param>
		/// <returns>A enumeration of business object templates.</returns>
		/// <remarks>Don't mix fields from different areas. If you supply <paramref name="fieldInfos"/> from
		/// two info areas, use the <see cref="FieldInfo.InfoAreaId"/> property to group the fields by info areas and call
		/// this method one time for each area.
		/// </remarks>
		public static IList<BusinessObjectTemplate> CreateBusinessObjectTemplates(this IEnumerable<FieldInfo> fieldInfos, IServiceLocator services)
		{
			// Fields are grouped by alias, so one template is built per alias. The "Root" alias
			// always sorts first and the rest follow in ordinal order, e.g. aliases "b", "Root",
			// "a" give "Root", "a", "b".
			var fieldInfoGroups = fieldInfos.GroupBy(fieldInfo => fieldInfo.Alias).OrderBy(g => g.Key, _rootComparer);

			var templates = new List<BusinessObjectTemplate>();

			foreach (var fieldInfoGroup in fieldInfoGroups)
			{
				// Each group takes its info area from its first field, which is why all fields in
				// the group are expected to belong to one area.
				var sampleFieldInfo = fieldInfoGroup.First();

				var areaService = services.GetInfoAreaService(sampleFieldInfo.InfoAreaId);

				var fieldIds = fieldInfoGroup.Select(f => f.FieldId);

				// Every field ID in the alias group becomes an output field of that template.
				var businessObject = new BusinessObjectTemplate(areaService) { OutputFields = new InfoAreaServices.OutputFieldsCollection { fieldIds } };
				templates.Add(businessObject);
			}

			return templates;
		}

		/// <summary>
		/// Helper to make sure special field infos are first in a field collection.
		/// </summary>
		private static readonly SpecialStringComparer _rootComparer = new SpecialStringComparer("Root");


		/// <summary>
		/// Places one exact, case-sensitive value before all other strings and orders the rest
		/// ordinally. Null compares as an ordinary ordinal value.
		/// </summary>
		private class SpecialStringComparer : IComparer<String>
		{
			private readonly string _specialValue;

			/// <summary>
			/// Conctructor for SpecialStringComparer.
			/// </summary>
			/// <param name="specialValue">Special string to prioritize. Must match the entire string.</param>
			public SpecialStringComparer(string specialValue)
			{
				_specialValue = specialValue;
			}

			/// <summary>
			/// Compares strings. Returns the special value first.
			/// </summary>
			public int Compare(string x, string y)
			{
				var xIs = String.CompareOrdinal(x, _specialValue) == 0;
				var yIs = String.CompareOrdinal(y, _specialValue) == 0;

				if (xIs && yIs)
				{
					return 0;
				}
				if (xIs)
				{
					return -1;
				}
				if (yIs)
				{
					return 1;
				}
				return String.CompareOrdinal(x, y);
			}
		}
	}
}
