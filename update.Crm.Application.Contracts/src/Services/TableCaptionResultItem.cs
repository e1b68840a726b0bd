/*
 * Result for one table caption: record uid, main and additional texts, whether the record exists,
 * the caption configuration used and the raw values.
 */
namespace update.Crm.Contracts.Services
{
    using System.Collections.Generic;
    using update.Configuration.Contracts;
    using update.Crm.Contracts;

    public class TableCaptionResultItem
    {
        public RecordUid Uid { get; set; }
        public string Text { get; set; }
        public IList<string> AdditionalTexts { get; set; }
        public bool RecordExists { get; set; }
        public TableCaption TableCaptionConfig { get; set; }
        public string[] Values { get; set; }
    }
}
