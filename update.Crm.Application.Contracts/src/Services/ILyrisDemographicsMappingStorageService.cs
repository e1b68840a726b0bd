using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.CampaignManagement.Lyris;

namespace update.Crm.Contracts.Services
{
    /// <summary>
    /// Provides way of storing and retrieving information about the mappings between Crm fields and Lyris demographics (and vice versa).
    /// This is used to store relationship between corresponding field in CRM and Lyris when they are mapped.
    /// As of 3.4 this is stored on superConfiguration:
    /// CampaignManagement/[LyrisMappings]/&lt;mapping : LyrisDemographicMapping&gt;
    /// </summary>
    public interface ILyrisDemographicsMappingStorageService
    {
        /// <summary>
        /// Gets the current Crm fields to Lyris demographics mappings.
        /// </summary>
        /// <param name="activityExecution">The activity execution.</param>
        /// <returns></returns>
        LyrisDemographicMapping[] GetCurrentCrmFieldsToLyrisDemographicsMappings(IBusinessObject activityExecution);

        /// <summary>
        /// Deletes a crm field to lyris demographics mapping.
        /// </summary>
        /// <param name="activityExecution">The activity execution.</param>
        /// <param name="mapping">The mapping.</param>
        void Delete(IBusinessObject activityExecution, LyrisDemographicMapping mapping);

        /// <summary>
        /// Adds a new mapping.
        /// </summary>
        /// <param name="activityExecution">The activity execution.</param>
        /// <param name="mapping">The mapping.</param>
        void AddNewMapping(IBusinessObject activityExecution, LyrisDemographicMapping mapping);
    }
}
