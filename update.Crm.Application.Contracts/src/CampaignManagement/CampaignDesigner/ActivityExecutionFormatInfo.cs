/*
 * Format settings of one activity execution, identified by ActivityExecutionUid: the default
 * format name and its FormatType, the selected channel names, and separate default-value format
 * names for contacts and for mailings.
 */
using update.Crm.Contracts.Catalogs;

namespace update.Crm.Contracts.CampaignManagement.CampaignDesigner
{
    public class ActivityExecutionFormatInfo
    {
        #region Public properties
        public string DefaultFormatName { get; set; }
        public FormatType FormatType { get; set; }
        public string[] SelectedChannels { get; set; }
        public string DefaultValuesForContactDefaultFormatName { get; set; }
        public RecordUid ActivityExecutionUid { get; set; }
        public string DefaultValuesForMailingDefaultFormatName { get; set; }
        #endregion
    }
}
