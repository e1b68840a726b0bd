/*
 * Field mappings for one info area, listed in a Template's InfoAreaConfigurations.
 */
namespace update.Crm.Contracts.ContactsSynchronization.Templates
{
    public class InfoAreaConfiguration
    {
        #region Properties
        public string InfoArea { get; set; }
        public FieldMapping[] Mappings { get; set; }
        #endregion
    }
}
