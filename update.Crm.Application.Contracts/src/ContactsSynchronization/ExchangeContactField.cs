/*
 * Describes one contact field by its path, its ExchangeContactFieldType and a read-only flag.
 */
namespace update.Crm.Contracts.ContactsSynchronization
{
    public class ExchangeContactField
    {
        #region Properties
        public string Path { get; set; }
        public ExchangeContactFieldType Type { get; set; }
        public bool Readonly { get; set; }
        #endregion
    }
}
