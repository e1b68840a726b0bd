/*
 * Builds catalog value lists and selectors for the mobile UI, pairing each catalog value with an
 * optional image and style. Values come from the CRM catalogs service. Styles exist only for two
 * fixed catalogs and are read from named filters whose expression nodes hold parallel arrays of
 * catalog codes, image names and colors. CreateSelector wraps CreateValueList, and CreateValue
 * does the same style lookup for a single value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using update.Configuration.Contracts;
using update.Configuration.Extensions;
using update.Crm.Contracts;
using update.Crm.Contracts.Catalogs;
using update.Crm.Contracts.Schema;
using update.Crm.Contracts.Services;
using update.Crm.Extensions;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Mobile.Configuration;
using update.Mobile.Extensions;
using update.Mobile.Models;
using update.Mobile.Models.Catalogs;

namespace update.Mobile.Services
{
	[Export(typeof(ICatalogsService), Scope = "update/Session/CrmBase")]
	internal class CatalogsService : ICatalogsService
	{
		private readonly IServiceLocator _services;

		public CatalogsService([NotNull] IServiceLocator services)
		{
			if (services == null)
			{
				throw new ArgumentNullException("services");
			}

			_services = services;
		}

		public CatalogValueSelector CreateSelector(CatalogSelectorOptions options)
		{
			// The header is optional; a null header leaves Title null.
			var header = _services.Get<IHeaderService>().CreateHeader(options.Header);

			var selector = new CatalogValueSelector
			{
				Title = header == null ? null : header.Text,
				TopHeader = header,
				List = CreateValueList(options)
			};

			// Replaces the generic select action set in CreateValueList with one that carries
			// options.Tag.
			selector.List.SelectAction = new SelectorSelectAction("catalogvalue")
			{
				Tag = options.Tag
			}.ToAction();

			return selector;
		}

		public CatalogValueList CreateValueList(CatalogValueListOptions options)
		{
			var catalogsService = _services.Get<update.Crm.Contracts.Services.ICatalogsService>();

			ICatalogValueCollection values;

			// Only an explicit valid catalog is accepted; otherwise the method throws before any
			// values are read.
			if (options.Catalog.IsValid)
			{
				values = catalogsService.GetValues(options.Catalog);
			}
			else
			{
				throw new ArgumentException("Failed to create value list! Either a catalog or a field has to be specified.", "options");
			}

			var list = new List<CatalogValue>();

			var valueStyles = GetValueStyles(options.Catalog);

			foreach (var v in values)
			{
				var value = CatalogValueUid.From(v);

				CatalogValueStyle style = null;

				// Catalogs other than the two image catalogs get null from GetValueStyles, so
				// their values have no image or style.
				if (valueStyles != null)
				{
					valueStyles.TryGetValue(value, out style);
				}

				list.Add(new CatalogValue
				{
					Value = value,
					Image = style == null ? null : style.Image,
					Style = style == null ? null : style.Style,
					Text = v.Text
				});
			}

			return new CatalogValueList
			{
				Name = options.Name,
				Title = values.Catalog.Text,
				Values = list,
				SelectedValue = options.Value,
				SelectAction = new UrlAction("action://select")
			};
		}

		public CatalogValue CreateValue(CatalogUid catalog, CatalogValueUid value)
		{
			var catalogValue = _services.Get<update.Crm.Contracts.Services.ICatalogsService>().GetValueOrDefault(catalog, value);

			// A value unknown to the catalog yields null rather than an entry with empty text.
			if (catalogValue == null)
			{
				return null;
			}

			var styles = GetValueStyles(catalog);

			CatalogValueStyle style = null;

			if (styles != null)
			{
				styles.TryGetValue(value, out style);
			}

			return new CatalogValue
			{
				Value = value,
				Image = style == null ? null : style.Image,
				Style = style == null ? null : style.Style,
				Text = catalogValue.Text
			};
		}

		/// <summary>
		/// Runs lazily as an iterator, so the filter is only read when the result is enumerated. A
		/// missing filter, or a filter without a catalog condition, produces an empty sequence.
		/// Entries are matched by position: with three catalog values and two image names, the
		/// third style gets no image name.
		/// </summary>
		[CanBeNull]
		public IEnumerable<CatalogValueStyle> GetValueStyles(string name)
		{
			var unitFactory = _services.Get<IUnitFactory>();

			var filter = unitFactory.GetFilter(name);

			if (filter == null)
			{
				yield break;
			}

			var rootNode = filter.RootNode;

			var infoAreaSchema = _services.Get<IDatabaseSchema>()[rootNode.InfoAreaId];

			var catalogValues = GetValues(rootNode, f => infoAreaSchema[f.FieldId].IsCatalog());
			var imageValues = GetValues(rootNode, f => f.FunctionName == "Image");
			var colorValues = GetValues(rootNode, f => f.FunctionName == "Color");

			if (catalogValues == null)
			{
				yield break;
			}

			for (var i = 0; i < catalogValues.Length; i++)
			{
				var filterValue = catalogValues[i];
				var imageName = imageValues != null && i < imageValues.Length ? imageValues[i].Value : null;

				var image = unitFactory.GetImage(imageName);

				yield return new CatalogValueStyle
				{
					Value = CatalogValueUid.Parse(filterValue.Value),
					Image = image == null ? null : image.Filename,
					Style = colorValues != null && i < colorValues.Length ? colorValues[i].Value : null
				};
			}
		}

		private IDictionary<CatalogValueUid, CatalogValueStyle> GetValueStyles(CatalogUid catalog)
		{
			IEnumerable<CatalogValueStyle> styles = null;

			// Only the requirement-image and acceptance-image catalogs have styles; any other
			// catalog returns null.
			if (catalog == CatalogUid.Fixed(FixedCatalog.MB_CATALOG_REQIMAGE))
			{
				styles = GetValueStyles("MB.CATALOGRequirementImage");
			}
			else if (catalog == CatalogUid.Fixed(FixedCatalog.MB_CATALOG_ACPTIMAGE))
			{
				styles = GetValueStyles("MB.CATALOGAcceptanceImage");
			}

			if (styles == null)
			{
				return null;
			}

			// Keyed by catalog value; two filter entries with the same value would make
			// ToDictionary throw.
			return styles.ToDictionary(v => v.Value);
		}

		/// <summary>
		/// Returns the values of the first expression node in the root filter that satisfies the
		/// predicate, or null when there is no filter or no node matches.
		/// </summary>
		private static FilterValue[] GetValues(QueryNode rootNode, Func<FilterExpressionNode, bool> predicate)
		{
			var rootFilter = rootNode.Filter;

			if (rootFilter == null)
			{
				return null;
			}

			foreach (var e in rootFilter.Nodes().OfType<FilterExpressionNode>())
			{
				if (predicate(e))
				{
					return e.FilterValues;
				}
			}

			return null;
		}
	}
}
