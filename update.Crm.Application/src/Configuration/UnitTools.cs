/*
 * Builds ordered candidate unit names for a record or info area and picks the first unit that
 * resolves. GetUnitNames expands the caller's names, replacing the "$$" and "%%" placeholders with
 * the virtual id and then the base info area id, and it appends those ids as fallbacks. The
 * GetFirstUnit overloads try such names in order through a factory or a configuration provider and
 * stop at the first hit. The virtual id is computed lazily and at most once per GetUnitNames call,
 * because for an existing record it requires reading that record.
 */
using System;
using System.Collections.Generic;
using update.Configuration.Contracts;
using update.Configuration.Extensions;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Schema;
using update.Crm.Extensions;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;

namespace update.Crm.Configuration
{
	public static class UnitTools
	{
		[NotNull]
		public static IList<string> GetUnitNames(IServiceLocator services, string infoAreaId, string unitName)
		{
			return GetUnitNames(services, RecordUid.New(infoAreaId), unitName);
		}

		[NotNull]
		public static IList<string> GetUnitNames(IServiceLocator services, RecordUid uid, string unitName)
		{
			return GetUnitNames(services, uid, unitName, _unitNameSeparators);
		}

		[NotNull]
		public static IList<string> GetUnitNames(
			IServiceLocator services,
			RecordUid uid,
			string unitName,
			char[] unitNameSeparators)
		{
			// Without a usable info area, the given unit name is returned unsplit and unexpanded,
			// and an empty name throws.
			if (uid.IsValid == false && uid.IsNew == false)
			{
				if (string.IsNullOrEmpty(unitName))
				{
					throw new ArgumentException(
						"Failed to get unit names! At least an info area id or a unit name must be specified.", "uid");
				}

				return new[] {unitName};
			}

			IList<string> unitNames = new List<string>();

			// Keeps the first occurrence of each non-empty name, so list order encodes lookup
			// priority.
			Action<string> addUnitName = (name =>
			{
				if (string.IsNullOrEmpty(name) == false)
				{
					if (unitNames.Contains(name) == false)
					{
						unitNames.Add(name);
					}
				}
			});

			var infoArea = services.Get<IDatabaseSchema>()[uid.InfoAreaId];
			var baseInfoAreaId = infoArea.BaseInfoAreaId();
			string virtualInfoAreaId = null;
			var getVirtualInfoAreaIdCalled = false;

			// The flag caches the result so the record is read at most once, even though the loop
			// and the fallbacks both ask for it; null means no virtual info area.
			Func<string> getVirtualInfoAreaId = () =>
			{
				if (getVirtualInfoAreaIdCalled)
				{
					return virtualInfoAreaId;
				}

				getVirtualInfoAreaIdCalled = true;

				var isBaseInfoAreaIdSameAsActualInfoAreaId = (baseInfoAreaId == uid.InfoAreaId);

				if (uid.IsValid)
				{
					// For a valid uid the id comes from the record that is read, and it counts
					// only if it differs from the base id.
					var @object = services.From(uid).UseInfoAreaReadMode(VirtualInfoAreaReadMode.DontSetRequestingMetaInfoArea).Execute();

					if (@object != null)
					{
						if (@object.Uid.InfoAreaId != baseInfoAreaId)
						{
							virtualInfoAreaId = @object.Uid.InfoAreaId;
						}
					}
				}
				else if (isBaseInfoAreaIdSameAsActualInfoAreaId == false)
				{
					virtualInfoAreaId = uid.InfoAreaId;
				}

				return virtualInfoAreaId;
			};

			// Example: unitName "Edit$$;Main" for a new, not valid uid in X1 whose base id is X0
			// gives EditX1, EditX0, Main, X1, X0, then InfoAreaIdBase unless it is already
			// present.
			if (string.IsNullOrEmpty(unitName) == false)
			{
				foreach (var valueInUnitName in unitNameSeparators != null ? unitName.Split(unitNameSeparators) : new[] {unitName})
				{
					if (ContainsInfoAreaPlaceholders(valueInUnitName))
					{
						if (getVirtualInfoAreaId() != null)
						{
							addUnitName(ReplaceInfoAreaPlaceholders(valueInUnitName, getVirtualInfoAreaId()));
						}

						addUnitName(ReplaceInfoAreaPlaceholders(valueInUnitName, baseInfoAreaId));
					}
					else
					{
						addUnitName(valueInUnitName);
					}
				}
			}

			addUnitName(getVirtualInfoAreaId());
			addUnitName(baseInfoAreaId);
			// InfoAreaIdBase is the last fallback, and it is dropped if it duplicates an earlier
			// entry.
			addUnitName(infoArea.InfoAreaIdBase);

			return unitNames;
		}

		[CanBeNull]
		public static TUnit GetFirstUnit<TUnit>(
			Func<string, UnitLookupOptions, TUnit> factory,
			IEnumerable<string> names,
			UnitLookupOptions options) where TUnit : UnitBase, new()
		{
			// Returns the first non-null unit in name order, or null when no name resolves or the
			// list is empty; names after the hit are never passed to the factory.
			TUnit unit = null;

			foreach (var name in names)
			{
				unit = factory(name, options);

				if (unit != null)
				{
					break;
				}
			}

			return unit;
		}

		[CanBeNull]
		public static TUnit GetFirstUnit<TUnit>(
			Func<IUnitName, UnitLookupOptions, TUnit> factory,
			IEnumerable<IUnitName> unitNames,
			UnitLookupOptions options) where TUnit : UnitBase, new()
		{
			TUnit unit = null;

			foreach (var name in unitNames)
			{
				unit = factory(name, options);

				if (unit != null)
				{
					break;
				}
			}

			return unit;
		}

		/// <summary>
		/// Returns the first unit of the session found under the given names, in name order.
		/// </summary>
		[CanBeNull]
		public static TUnit GetFirstUnit<TUnit>(this IConfigurationUnitProvider provider, IEnumerable<string> names,
			UnitLookupOptions options) where TUnit : UnitBase, new()
		{
			return GetFirstUnit<TUnit>((name, o) => provider.GetUnit<TUnit>(name, o), names, options);
		}

		private static string ReplaceInfoAreaPlaceholders(string unitName, string infoAreaId)
		{
			if (string.IsNullOrEmpty(unitName))
			{
				return unitName;
			}

			// Both placeholder forms are replaced by the same id, so "A$$%%" with X0 gives
			// "AX0X0".
			if (unitName.Contains(INFOAREA_ID_PLACEHOLDER))
			{
				unitName = unitName.Replace(INFOAREA_ID_PLACEHOLDER, infoAreaId);
			}

			if (unitName.Contains(INFOAREA_ID_PLACEHOLDER_BSP))
			{
				unitName = unitName.Replace(INFOAREA_ID_PLACEHOLDER_BSP, infoAreaId);
			}

			return unitName;
		}

		private static bool ContainsInfoAreaPlaceholders(string unitName)
		{
			return (string.IsNullOrEmpty(unitName) == false &&
			        (unitName.Contains(INFOAREA_ID_PLACEHOLDER) || unitName.Contains(INFOAREA_ID_PLACEHOLDER_BSP)));
		}

		private const string INFOAREA_ID_PLACEHOLDER = "$$";
		private const string INFOAREA_ID_PLACEHOLDER_BSP = "%%";

		/// <summary>
		/// Default separators used by the shorter overloads; passing null separators to the full
		/// overload keeps the unit name whole.
		/// </summary>
		private static readonly char[] _unitNameSeparators = {',', ';'};
	}
}
