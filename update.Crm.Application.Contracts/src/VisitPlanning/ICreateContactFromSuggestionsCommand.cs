using System;
using System.Collections.Generic;
using update.Crm.Contracts.InfoAreaServices;
using update.Lib.Contracts;

namespace update.Crm.Contracts.VisitPlanning
{
    /// <summary>
    /// Can be used to create contact entries from visits in the visit plan dirctly
    /// </summary>
    public interface ICreateContactFromSuggestionsCommand : ICommand<IList<NewResult>>
    {
        /// <summary>
        /// Can be used to set the rep id explicitely. If omitted the current rep will be used
        /// </summary>
        int RepId { get; set; }
        /// <summary>
        /// The start date being used to collect the suggestions. All created contact entries will be alocated to this day.
        /// </summary>
        DateTime StartDate { get; set; }
        /// <summary>
        /// The end date being used to collect the suggestions. All created contact entries will be alocated to this day.
        /// </summary>
        DateTime EndDate { get; set; }
    }
}
