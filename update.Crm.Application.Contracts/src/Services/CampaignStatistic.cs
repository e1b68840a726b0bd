/*
 * Holds campaign-level response totals with per-response breakdowns and a derived count of missing
 * responses.
 */
namespace update.Crm.Contracts.Services
{
    using System;
    using System.Collections.Generic;

    public class CampaignStatistic
    {
        public IList<CampaignStatisticResponse> Responses { get; set; }
        public int ResponseCount { get; set; }
        public int PredictedResponseCount { get; set; }
        public int CampaignPredictedTargetGroupSize { get; set; }
        public string Caption { get; set; }

        public int NoResponseCount
        {
            get
            {
                // Clamped at zero: predicted 10 and actual 12 give 0, not -2, while predicted 10
                // and actual 4 give 6.
                return Math.Max(this.PredictedResponseCount - this.ResponseCount, 0);
            }
        }
    }
}
