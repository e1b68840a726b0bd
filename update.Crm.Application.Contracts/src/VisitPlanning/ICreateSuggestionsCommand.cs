using System;
using System.Collections.Generic;
using System.Threading;
using update.Crm.Contracts.InfoAreaServices;
using update.Lib.Contracts;

namespace update.Crm.Contracts.VisitPlanning
{
    /// <summary>
    /// Can be used to create suggestions in the visit plan for given contacts order by given rankings
    /// </summary>
    public interface ICreateSuggestionsCommand : ICommand<IList<NewResult>>
    {
        /// <summary>
        /// Can be used to set the rep id explicitely. If omitted the current rep will be used
        /// </summary>
        int RepId { get; set; }
        /// <summary>
        /// Defines the start of the timespan for planning visits.
        /// </summary>
        DateTime StartTime { get; set; }
        /// <summary>
        /// Defines the end of the timespan for planning visits.
        /// </summary>
        DateTime EndTime { get; set; }
        /// <summary>
        /// Can be used instead of <see cref="ICreateSuggestionsCommand.RepId"/> to start from another position
        /// </summary>
        StartLocation StartLocation { get; set; }
        /// <summary>
        /// Can be used to set the overnight hotel location which can differ from the home address. Make sure to also set <see cref="ICreateSuggestionsCommand.StartLocation"/> to <see cref="StartLocation.Office"/> is this should be used
        /// </summary>
        StartLocation OvernightLocation { get; set; }
        /// <summary>
        /// Can be used to control the single process of the optimization run
        /// </summary>
        CancellationToken CancellationToken { get; set; }
        /// <summary>
        /// Can be specified to restrict the number of generated suggestions to the filtered contacts. 
        /// <para />
        /// For example: <c>new []{ "wherePreferredContact eq true" }</c>
        /// </summary>
        string[] CustomFilterStatements { get; set; }
    }
}
