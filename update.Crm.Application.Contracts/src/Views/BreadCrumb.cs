/*
 * Bundles a RecordUid with a table caption, kept both as a name string and as a result item.
 */
using update.Crm.Contracts.Services;

namespace update.Crm.Contracts.Views
{
    public class BreadCrumb
    {
        public RecordUid RecordUid { get; set; }
        public string TableCaptionName { get; set; }
        public TableCaptionResultItem TableCaption { get; set; }
    }
}
