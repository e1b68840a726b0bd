namespace update.Crm.Contracts.CampaignManagement.CampaignDesigner
{
    /// <summary>
    /// Target group edit state, plus whether the Lyris transfer form should be shown.
    /// </summary>
    public class TargetGroupStateInfo
    {
        #region Public properties
        public EditTargetGroupState EditTargetGroupState { get; set; }
        
        /// <summary>
        /// Specifies whether Lyris transfer should pop-up transfer form
        /// </summary>
        public bool LyrisIsEnabled { get; set; }
        #endregion
    }
}
