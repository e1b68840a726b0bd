/*
 * Builds the request for loading catalog items and holds a catalog field's data.
 * CatalogItemsOptions turns a catalog and an optional parent value into a UrlAction, aimed at
 * fields/catalogitems by default. CatalogField adds to one value its item list, an action for
 * loading items and a dependency name.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using update.Crm;
using update.Crm.Contracts;
using update.Crm.Core.Contracts;
using update.Lib.Extensions;
using update.Mobile.Extensions;

namespace update.Mobile.Models.Fields
{
	public class CatalogItemsOptions
	{
		public CatalogItemsOptions()
		{
		}

		public CatalogItemsOptions( CatalogItemsOptions other )
		{
			Catalog = other.Catalog;
			ParentValue = other.ParentValue;
		}

		public CatalogUid Catalog { get; set; }
		public string ParentValue { get; set; }

		public virtual UrlAction ToAction( string href = "fields/catalogitems" )
		{
			var result = new UrlAction { Url = href };
			var a = result.Arguments;
			// An argument is only added when it carries something, so an invalid catalog or a null
			// or empty parent value leaves it out.
			if (Catalog.IsValid)
			{
				a.Add("catalog", Catalog);
			}
			if ( !string.IsNullOrEmpty(ParentValue))
			{
				a.Add("parentValue", ParentValue);
			}
			return result;
		}
	}

	/// <summary>
	/// Katalogfeld
	/// </summary>
	public class CatalogField : CatalogFieldValue
	{
		public IList<CatalogFieldValue> Items { get; set; }
		public UrlAction ItemsAction { get; set; }
		public string DependsOn { get; set; }
	}
}
