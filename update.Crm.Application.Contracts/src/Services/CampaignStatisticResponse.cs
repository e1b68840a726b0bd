/*
 * Holds one response row's caption and counts; NoResponseCount subtracts actual from predicted and
 * floors at zero, so predicted 5 and actual 8 give 0.
 */
namespace update.Crm.Contracts.Services
{
    using System;

    public class CampaignStatisticResponse
    {
        public string Caption { get; set; }
        public int ResponseCount { get; set; }
        public int PredictedResponseCount { get; set; }

        public int NoResponseCount
        {
            get
            {
                return Math.Max(this.PredictedResponseCount - this.ResponseCount, 0);
            }
        }
    }
}
