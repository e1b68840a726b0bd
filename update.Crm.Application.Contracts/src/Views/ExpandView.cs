/*
 * Collects one view's expand configuration, table caption, field control, breadcrumbs, parent
 * links and keyed items into a single mutable object.
 */
using System.Collections.Generic;
using update.Configuration.Contracts;
using update.Crm.Contracts.Services;

namespace update.Crm.Contracts.Views
{
    public class ExpandView
    {
        public ExpandView()
        {
            // Items has a private setter, so callers add entries to this dictionary rather than
            // replace it; BreadCrumbs and ParentLinks are not created here and start null.
            Items = new Dictionary<string, ExpandViewItem>();
        }

        public Expand ExpandConfig { get; set; }
        public TableCaptionResultItem TableCaption { get; set; }
        public FieldControl FieldControl { get; set; }
        public ICollection<BreadCrumb> BreadCrumbs { get; set; }
        public ICollection<ParentLink> ParentLinks { get; set; }
        public IDictionary<string, ExpandViewItem> Items { get; private set; }
    }
}
