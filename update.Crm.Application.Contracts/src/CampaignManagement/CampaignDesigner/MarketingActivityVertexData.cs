using System;
using System.Collections.Generic;

namespace update.Crm.Contracts.CampaignManagement.CampaignDesigner
{
    /// <summary>
    /// Marketing activity vertex: dates, target group state, execution permissions and Lyris
    /// mailing counts.
    /// </summary>
    public class MarketingActivityVertexData : CampaignDesignerVertexData
    {
        #region Public properties
        public DateTime StartDate { get; set; }

        public DateTime EndDate { get; set; }

        /// <summary>
        /// Null when no edit deadline for the target group is defined.
        /// </summary>
        public DateTime? EditTargetGroupUntil { get; set; }

        public int TargetGroupItemsCount { get; set; }

        public EditTargetGroupState EditTargetGroupState { get; set; }

        public TargetGroupState TargetGroupState { get; set; } // deprecated

        public IList<ActivityExecutionChannelInfo> ChannelInfos { get; set; }

        /// <summary>
        /// These flags mirror the start, abort and reset preconditions for this activity.
        /// </summary>
        public bool CanStartExecution { get; set; }

        public bool CanAbortExecution { get; set; }

        public bool CanResetExecution { get; set; }

        /// <summary>
        /// Returns true if all linked activities (IK infoarea activities in IK)
        /// have a response defined and not external response defined :
        /// a) flag is true if all linked activities have an internal response defined.
        /// b) flag is false if no linked activities defined
        ///    because Execute demands a response for an internal response activity.
        ///    This way you should create at least 1 reaction with an internal response.
        /// c) flag is false if any linked activity has NO response defined
        /// </summary>
        public bool AllLinkedActivitiesHaveResponse { get; set; }

        public DateTime? ScheduledExecutionDate { get; set; }

        public ActivityExecutionState ExecutionState { get; set; }

        public bool LyrisIsEnabled { get; set; }

        public int MailingsCount { get; set; }

        /// <summary>
        /// Count of mailings reported by Lyris as delivered or opened, out of MailingsCount.
        /// </summary>
        public int MailingsLyrisDeliveredOrOpened { get; set; }
        #endregion
    }
}
