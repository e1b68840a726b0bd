/*
 * Plain data holder pairing an integer link id with a string alias.
 */
namespace update.Crm.Contracts.Services
{
    public class BackReferenceLink
    {
        public int LinkId { get; set; }
        public string Alias { get; set; }
    }
}
