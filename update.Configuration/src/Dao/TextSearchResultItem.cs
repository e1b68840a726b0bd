/*
 * Carries one text search hit: its text, text, configuration and group ids, index, group name and
 * meaning.
 */
using System;

namespace update.Configuration.Dao
{
    internal class TextSearchResultItem
    {
        public int TextId { get; set; }
        public int ConfigId { get; set; }
        public string Text { get; set; }
        public int TextGroupId { get; set; }
        public int Index { get; set; }
        public string TextGroupName { get; set; }
        public string Meaning { get; set; }
    }
}
