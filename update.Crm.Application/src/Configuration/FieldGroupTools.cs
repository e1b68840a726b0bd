using update.Configuration.Contracts;
using update.Configuration.Contracts.Services;
using update.Configuration.Extensions;
using update.Crm.Extensions;
using update.Lib.ComponentModel;
using System;
using System.Collections.Generic;
using System.Linq;

namespace update.Crm.Configuration
{
	/// <summary>
	/// Static helpers class for <see cref="FieldGroup"/>s.
	/// </summary>
	public static class FieldGroupTools
	{
		/// <summary>
		/// Gets the <see cref="FieldControl"/> of the specified type by its name from <see cref="IFieldGroupService"/> from the configuration session.
		/// </summary>
		/// <param name="configurationSession"></param>
		/// <param name="fieldControlType">The <see cref="FieldControlType"/>.</param>
		/// <param name="fieldGroupNames">The name of the <see cref="FieldGroup"/>s to lookup in order.</param>
		/// <returns>The <see cref="FieldControl"/> or null.</returns>
		/// <remarks>Tries to get the <see cref="FieldControl"/> in the first <see cref="FieldGroup"/> as they occur in the collection.</remarks>
		public static FieldControl TryGetFieldControl(IConfigurationSession configurationSession, FieldControlType fieldControlType, params string[] fieldGroupNames)
		{
			return TryGetFieldControl(configurationSession, fieldControlType, (IEnumerable<string>)fieldGroupNames);
		}

		/// <summary>
		/// Gets the <see cref="FieldControl"/> of the specified type by its name from <see cref="IFieldGroupService"/> from the configuration session.
		/// </summary>
		/// <param name="configurationSession"></param>
		/// <param name="fieldControlType">The <see cref="FieldControlType"/>.</param>
		/// <param name="fieldGroupNames">The name of the <see cref="FieldGroup"/>s to lookup in order.</param>
		/// <returns>The <see cref="FieldControl"/> or null.</returns>
		/// <remarks>Tries to get the <see cref="FieldControl"/> in the first <see cref="FieldGroup"/> as they occur in the collection.</remarks>
		public static FieldControl TryGetFieldControl(IConfigurationSession configurationSession, FieldControlType fieldControlType, IEnumerable<string> fieldGroupNames)
		{
			// Only the name sequence is checked here; a null configurationSession fails on the
			// next line with a NullReferenceException rather than an ArgumentNullException.
			if (fieldGroupNames == null)
			{
				throw new ArgumentNullException("fieldGroupNames");
			}

			var fieldGroupService = configurationSession.GetUnitService<IFieldGroupService>();

			FieldControl fieldControl = null;
			// Distinct drops repeated names so no group is looked up twice, while keeping the
			// first-seen order. With names "A", "B", "A" only A and B are tried, in that order.
			foreach (string fieldGroupName in fieldGroupNames.Distinct())
			{
				// Null or empty names are skipped rather than rejected, so callers may pass
				// optional names unchecked.
				if (String.IsNullOrEmpty(fieldGroupName))
				{
					continue;
				}

				// In the enterprise version the lookup walks the configuration hierarchy for the
				// given control type; otherwise only the group name is used.
				FieldGroup fieldGroup = Application.IsEnterpriseVersion ? fieldGroupService.GetUnit(fieldGroupName, fieldControlType, UnitLookupOptions.ConfigurationHierarchy) : fieldGroupService.GetUnit(fieldGroupName);

				if (fieldGroup != null)
				{
					fieldControl = fieldGroup.GetControl(fieldControlType);

					// A group that exists but lacks the requested control does not end the search;
					// the next name is tried.
					if (fieldControl != null)
					{
						break;
					}
				}
			}

			// Null when the sequence is empty, every name is skipped, or no group yields the
			// control.
			return fieldControl;
		}
	}
}
