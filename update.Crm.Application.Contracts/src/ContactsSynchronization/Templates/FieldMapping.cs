/*
 * Maps one CRM field name to an ExchangeContactFieldDefinition within an InfoAreaConfiguration.
 */
namespace update.Crm.Contracts.ContactsSynchronization.Templates
{
    public class FieldMapping
    {
        #region Properties
        public string CRMFieldName { get; set; }
        public ExchangeContactFieldDefinition ExchangeField { get; set; }
        #endregion
    }
}
