/*
 * Page model for picking a catalog value: a title, a top header and the list of values.
 */
namespace update.Mobile.Models.Catalogs
{
    public class CatalogValueSelector
    {
        public string Title { get; set; }
        public Header TopHeader { get; set; }
        public CatalogValueList List { get; set; }
    }
}
