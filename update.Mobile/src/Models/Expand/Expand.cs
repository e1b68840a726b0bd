/*
 * Expand page model built from ExpandOptions. It keeps the record-identifying options and adds a
 * title, header, quick actions, overview and details, a flag for hiding the submit buttons, and a
 * style.
 */
namespace update.Mobile.Models.Expand
{
    using System.Diagnostics.CodeAnalysis;

    using update.Mobile.Models.Catalogs;
    using update.Mobile.Models.Tiles;

    [SuppressMessage("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces")]
    public class Expand : ExpandOptions
    {
        public Expand()
        {
        }

        public Expand(ExpandOptions options)
            : base(options)
        {
        }

        public string Title { get; set; }
        public Header TopHeader { get; set; }
        public QuickActions QuickActions { get; set; }
        public ExpandOverview Overview { get; set; }
        public ExpandDetails Details { get; set; }
        public bool HideSubmitButtons { get; set; }
        public string Style { get; set; }
    }
}
