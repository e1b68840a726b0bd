/*
 * A named, titled list of catalog values, together with the selected value and the action attached
 * to selecting.
 */
namespace update.Mobile.Models.Catalogs
{
    using System.Collections.Generic;
    
    using update.Mobile.Extensions;

    public class CatalogValueList
    {
        public string Name { get; set; }
        public string Title { get; set; }
        public UrlAction SelectAction { get; set; }
        public CatalogValueUid SelectedValue { get; set; }
        public IList<CatalogValue> Values { get; set; }
    }
}
