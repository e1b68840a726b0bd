/*
 * Save request for an expand page: the identifying options plus edited field values keyed by
 * string, the record links, and child save models such as participant lists.
 */
namespace update.Mobile.Models.Expand
{
    using System.Collections.Generic;

    using update.Crm.Contracts;

    public class ExpandSave : ExpandOptions
    {
        public ExpandSave()
        {
        }

        public ExpandSave(ExpandOptions options)
            : base(options)
        {
        }

        public IDictionary<string, string> Fields { get; set; }
        public LinkRecordUid[] Links { get; set; }
        public IList<ISaveModel> Children { get; set; }
    }
}
