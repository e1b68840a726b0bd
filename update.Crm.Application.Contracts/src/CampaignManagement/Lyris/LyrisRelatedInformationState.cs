/*
 * Transfer-related state for one activity execution, identified by ActivityExecutionUid. It holds
 * an enabled flag, the e-mail format and message status, the current message and mailing list with
 * their URLs, whether the activity is ready for transfer, the available mailing lists, and a
 * suggested name for a new list.
 */
namespace update.Crm.Contracts.CampaignManagement.Lyris
{
    public class LyrisRelatedInformationState
    {
        #region Public properties
        public bool LyrisIsEnabled { get; set; }
        public LyrisEmailFormatType LyrisEmailFormatType { get; set; }
        public LyrisMessageStatus LyrisMessageStatus { get; set; }

        public string CurrentMessageId { get; set; }

        public string CurrentMessageUrl { get; set; }

        public string CurrentMailingListName { get; set; }

        public string CurrentMailingListUrl { get; set; }

        public bool ActivityIsReadyForTransferToLyris { get; set; }

        public RecordUid ActivityExecutionUid { get; set; }

        public LyrisMailingList[] MailingLists { get; set; }

        public string NewMailingListSuggestedName { get; set; }
        #endregion
    }
}
