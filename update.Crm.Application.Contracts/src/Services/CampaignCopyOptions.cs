/*
 * Gives a campaign copy its new start time and parent record uid.
 */
namespace update.Crm.Contracts.Services
{
    using System;

    public class CampaignCopyOptions
    {
        public DateTime NewStart { get; set; }
        public RecordUid Parent { get; set; }
    }
}
