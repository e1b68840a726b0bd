using System;
using update.Lib.Contracts;

namespace update.Crm.Contracts.VisitPlanning
{
    /// <summary>
    /// Can be used to delete all suggestions defined in this command
    /// </summary>
    public interface IDeleteSuggestionsCommand : ICommand<DeleteSuggestionsResult>
    {
        /// <summary>
        /// Can be used to set the rep id explicitely. If omitted the current rep will be used
        /// </summary>
        int RepId { get; set; }
        /// <summary>
        /// The start date to search for visit plan entries.
        /// </summary>
        DateTime? StartDate { get; set; }
        /// <summary>
        /// The end date to search for visit plan entries.
        /// </summary>
        DateTime? EndDate { get; set; }
    }
}
