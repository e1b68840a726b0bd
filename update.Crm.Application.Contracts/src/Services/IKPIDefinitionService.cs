using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using update.Crm.Contracts.Schema;

namespace update.Crm.Contracts.Services
{
    /// <summary>
    /// Operations involving KPI definitions
    /// </summary>
    // DISABLE_STYLECHECK
    [SuppressMessage("update.FxCop.NamingRules", "NC1007:InterfaceNaming", Justification = "KPI is an acronym")]
    public interface IKPIDefinitionService
    // RESTORE_STYLECHECK
    {
        /// <summary>
        /// Compute a list of fields that are handled as part of KPI definitions. The aggregation
        /// operation to apply on these fields is stored in the field schema.
        /// </summary>
        IList<IFieldSchema> GetFieldsAllowedForKPIDefinition(string infoAreaId);

        /// <summary>
        /// Compute a list of information areas that are enabled for KPI definitions.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        IList<string> GetInfoAreasAllowedForKPIDefinition();
    }
}
