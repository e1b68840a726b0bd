/*
 * Returns the select-list body for a catalog field, listing the unlocked values of the catalog, or
 * only the values under a parent value when one is given.
 */
using System.Linq;
using System.Web.Mvc;

using update.Crm.Contracts.Services;
using update.Lib.Extensions;
using update.Lib.Contracts.Annotations;
using update.Mobile.Extensions;
using update.Mobile.Models.Fields;

namespace update.Mobile.Web.Controllers
{
	public class FieldsController : MobileController
	{
		public ActionResult CatalogItems([NotNull] CatalogItemsOptions options)
		{
			var catalog = options.Catalog;
			if (!catalog.IsValid) { throw new System.ArgumentException("Invalid catalog."); }

			var catalogs = Services.Get<ICatalogsService>();
			var values = options.ParentValue != null ? catalogs.GetValues(catalog, options.ParentValue) : catalogs.GetValues(catalog);

			var items = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(values, v => !v.IsLocked).Select(v => new CatalogFieldValue { Uid = CatalogValueUid.From(v), Text = v.DisplayText }));
			// A catalog that is not fixed gets an empty entry with value 0 at the top, so the
			// field can be left blank; locked values were already dropped above.
			if (!values.Catalog.Fixed) { items.Insert(0, new CatalogFieldValue { Uid = CatalogValueUid.From(0), Text = string.Empty }); }

			var model = new CatalogField { Items = items };
			return PartialView("Catalogs/SelectBody", model);
		}
	}
}
