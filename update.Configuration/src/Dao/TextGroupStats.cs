/*
 * Holds counts of texts and language texts for a text group.
 */
namespace update.Configuration.Dao
{
    internal class TextGroupStats
    {
        public int NumberOfTexts { get; set; }
        public int NumberOfLanguageTexts { get; set; }
    }
}
