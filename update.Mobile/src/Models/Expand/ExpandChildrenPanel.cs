/*
 * Expand panel that carries nothing but a UrlAction.
 */
namespace update.Mobile.Models.Expand
{
    public class ExpandChildrenPanel : IExpandPanel
    {
        public UrlAction Action { get; set; }
    }
}
