/*
 * A rep id with its display text and the action that opens a selector for it.
 */
namespace update.Mobile.Models.Fields
{
    public class RepValue
    {
        public int RepId { get; set; }
        public string Text { get; set; }
        public UrlAction SelectorAction { get; set; }
    }
}
