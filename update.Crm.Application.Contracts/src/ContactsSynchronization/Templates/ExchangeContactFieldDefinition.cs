/*
 * Target contact field definition used in a FieldMapping: its name, a MAPI property type string
 * and an Extended flag.
 */
namespace update.Crm.Contracts.ContactsSynchronization.Templates
{
    public class ExchangeContactFieldDefinition
    {
        #region Properties
        public string Name { get; set; }
        public string MapiPropertyType { get; set; }
        public bool Extended { get; set; }
        #endregion
    }
}
