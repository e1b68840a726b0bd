/*
 * Expand panel showing a titled list of fields.
 */
namespace update.Mobile.Models.Expand
{
    using System.Collections.Generic;

    public class ExpandFieldPanel : IExpandPanel
    {
        public string Title { get; set; }
        public IList<Field> Items { get; set; }
    }
}
