/*
 * Two flags marking a contact as a master or serial contact.
 */
namespace update.Crm.Contracts.Services
{
    public class RecurrenceInfo
    {
        public bool IsMasterContact { get; set; }
        public bool IsSerialContact { get; set; }
    }
}
