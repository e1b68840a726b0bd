namespace update.Mobile.Lib
{
	using System.Collections.Generic;
	using System.Linq;

	using update.Configuration.Contracts;
	using update.Crm.Configuration;
	using update.Crm.Contracts.BusinessObjects;
	using update.Crm.Filters;
	using update.Lib.Contracts;
	using update.Lib.Contracts.Services;
	using update.Lib.Extensions;
	using update.Mobile.Configuration;
	using update.Mobile.Extensions;

	/// <summary>
	/// Provides functionality converting a certain <see cref="IExpandElement"/> to a styling ((<see cref="StylesOverrideValue"/>) or
	/// <see cref="IBusinessObjectStyleBuilder"/>) that could be applied to <see cref="IStylingProvider"/>.
	/// </summary>
	internal static class ExpandTools
	{
		/// <summary>
		/// Creates a style builder.
		/// </summary>
		/// <param name="services">The service locator.</param>
		/// <param name="unit">The element.</param>
		/// <returns>A <see cref="IBusinessObjectStyleBuilder"/>.</returns>
		public static IBusinessObjectStyleBuilder CreateStyleBuilder(IServiceLocator services, Expand unit)
		{
			return new StyleBuilder(services, unit);
		}

		/// <summary>
		/// Represents a tool thats builds a style by a specific business object.
		/// </summary>
		private class StyleBuilder : IBusinessObjectStyleBuilder
		{
			private readonly IServiceLocator _services;
			private readonly Expand _unit;
			/// <summary>
			/// Stays null when the unit has no conditions, which makes Execute skip matching and
			/// use the unit itself.
			/// </summary>
			private readonly IList<KeyValuePair<string, update.Crm.Contracts.Filters.IFilterNode>> _filters;
			private readonly IUnitFactory _unitFactory;
			/// <summary>
			/// Caches expands by name so each condition's expand is fetched from the unit factory
			/// only once per builder.
			/// </summary>
			private readonly IDictionary<string, Expand> _expandUnits;

			public StyleBuilder(IServiceLocator services, Expand unit)
			{
				_services = services;
				_unit = unit;
				_unitFactory = services.Get<IUnitFactory>();
				_expandUnits = new Dictionary<string, Expand>();

				if (unit != null)
				{
					// A null unit leaves the cache and filters empty, so Execute returns null for
					// every object.
					_expandUnits[unit.Name] = unit;
					if (unit.Conditions != null)
						_filters = update.Crm.Configuration.ExpandTools.ExpandConditionsToFilters(_services, _unit.Conditions).ToList();
				}
			}

			public string Execute(IBusinessObject bo)
			{
				Expand unit = _unit;

				if (_filters != null)
				{
					// Filters are tested in configured order and the first match wins; later
					// matching conditions are ignored.
					var filterId =
						_filters.Where(filter => BusinessObjectFilter.IsMatch(filter.Value, bo))
							.Select(pair => pair.Key)
							.FirstOrDefault();

					if (filterId != null)
					{
						Expand filterExpand;
						if (!_expandUnits.TryGetValue(filterId, out filterExpand))
						{
							filterExpand = _unitFactory.GetExpand(filterId);
							_expandUnits[filterId] = filterExpand;
						}
						// A matched condition replaces the base unit; with no match the base
						// unit's style is used.
						unit = filterExpand;
					}
				}

				return unit == null ? null : Styles.ToStyleOrColor(unit.ViewManagerObject);
			}
		}
	}
}
