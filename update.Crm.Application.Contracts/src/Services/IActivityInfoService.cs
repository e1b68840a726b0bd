using System;
using System.Diagnostics.CodeAnalysis;
using update.Crm.Contracts.BusinessObjects;

namespace update.Crm.Contracts.Services
{
    /// <summary>
    /// Date and mailing-count queries on campaign activities.
    /// </summary>
    public interface IActivityInfoService
    {
        /// <summary>
        /// Kept as a method although it takes no arguments; the code-analysis warning is suppressed
        /// on purpose.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        int GetActivityEndFieldId();

        /// <summary>
        /// Returns the number of mailings created above the given Activity. Note that this also includes any mailings in any
        /// sub activities. Warning: take care to only compare this count with a maximum for all mailings across the entire
        /// campaign.
        /// </summary>
        /// <param name="activityUid">The uid for the activity</param>
        /// <returns>
        ///   The number of existing mailings.
        /// </returns>
        int GetCountOfMailings(RecordUid activityUid);

        /// <summary>
        /// End date read from the activity's end field, whose id GetActivityEndFieldId supplies.
        /// </summary>
        DateTime GetEndDate(IBusinessObject activity);
        }
}
