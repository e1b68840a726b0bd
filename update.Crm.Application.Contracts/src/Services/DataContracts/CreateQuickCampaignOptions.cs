/*
 * Options for creating a quick campaign: the document group and number, the mailing format by name
 * and record id, the records to include, a download path, and flags for creating appointments and
 * mailings and for single document caching.
 */
using System.Collections.Generic;

namespace update.Crm.Contracts.Services.DataContracts
{
    public class CreateQuickCampaignOptions
    {
        #region Properties
        public string DocumentGroupName { get; set; }
        public string DocumentNr { get; set; }
        public string MailingFormatName { get; set; }
        public RecordId MailingFormatRecordId { get; set; }
        public IEnumerable<RecordUid> RecordUids { get; set; }
        public string DownloadPath { get; set; }
        public bool CreateAppointments { get; set; }
        public bool CreateMailings { get; set; }
        public bool IsSingleDocCacheEnabled { get; set; }
    }
        #endregion
}
