/*
 * Reply from building the campaign designer: the built Graph, plus a RecordExists flag telling
 * whether the record exists.
 */
using update.Lib.Contracts.Graphs;

namespace update.Crm.Contracts.CampaignManagement.CampaignDesigner
{
    public class BuildCampaignDesignerReply
    {
        #region Public properties
        public Graph Graph { get; set; }

        public bool RecordExists { get; set; }
        #endregion
    }
}
