/*
 * Carries text search criteria: a Contains flag plus language, text group, text and vertical ids,
 * each set to -1 by the constructor.
 */
namespace update.Configuration.Dao
{
    internal class TextSearchOptions
    {
        public TextSearchOptions()
        {
            LanguageId = -1;
            TextGroupId = -1;
            TextId = -1;
            VerticalId = -1;
        }

        public bool Contains { get; set; }
        public int LanguageId { get; set; }
        public int TextGroupId { get; set; }
        public int TextId { get; set; }
        public int VerticalId { get; set; }
    }
}
