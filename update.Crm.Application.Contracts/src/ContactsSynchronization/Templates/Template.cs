/*
 * A named template made up of InfoAreaConfiguration entries, each holding field mappings.
 */
namespace update.Crm.Contracts.ContactsSynchronization.Templates
{
    public class Template
    {
        #region Properties
        public string Name { get; set; }
        public InfoAreaConfiguration[] InfoAreaConfigurations { get; set; }
        #endregion
    }
}
