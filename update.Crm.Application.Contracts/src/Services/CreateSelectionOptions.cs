/*
 * Two nullable flags, so each can be true, false or left unset.
 */
namespace update.Crm.Contracts.Services
{
    public class CreateSelectionOptions
    {
        public bool? Lock { get; set; }
        public bool? Private { get; set; }
    }
}
