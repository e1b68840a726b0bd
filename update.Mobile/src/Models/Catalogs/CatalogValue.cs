/*
 * CatalogValue describes one catalog entry with its id, image, style and display text;
 * CatalogValueStyle holds the same id, image and style without the text.
 */
namespace update.Mobile.Models.Catalogs
{
    using update.Mobile.Extensions;

    public class CatalogValue
    {
        public CatalogValueUid Value { get; set; }
        public string Image { get; set; }
        public string Style { get; set; }
        public string Text { get; set; }
    }

    public class CatalogValueStyle
    {
        public CatalogValueUid Value { get; set; }
        public string Image { get; set; }
        public string Style { get; set; }
    }
}
