/*
 * Reply after saving activity execution info: the execution's Uid and the channel save result.
 */
namespace update.Crm.Contracts.CampaignManagement.CampaignDesigner
{
    public class SaveActivityExecutionInfoReply
    {
        #region Public properties
        public RecordUid ActivityExecutionUid { get; set; }
        public SaveActivityExecutionChannelResult Result { get; set; }
        #endregion
    }
}
