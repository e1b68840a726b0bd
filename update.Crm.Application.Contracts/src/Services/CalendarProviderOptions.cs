/*
 * Names a provider by id, with a table caption and filter string.
 */
namespace update.Crm.Contracts.Services
{
    public class CalendarProviderOptions
    {
        public string Id { get; set; }
        public string TableCaption { get; set; }
        public string Filter { get; set; }
    }
}
