using System;
using update.Crm.Contracts;
using update.Lib.Contracts;

namespace update.Crm.Contracts.VisitPlanning
{
    /// <summary>
    /// Used to read a specified visit plan
    /// </summary>
    public interface IReadVisitPlanCommand : ICommand<VisitPlan>
    {
        /// <summary>
        /// The rep id to search for
        /// </summary>
        int RepId { get; set; }

        /// <summary>
        /// The plan date to search for
        /// </summary>
        DateTime Date { get; set; }

        /// <summary>
        /// The filter name of the default contact filter to use. If omitted 'visitplanning_all' will be used.
        /// </summary>
        string ContactFilterName { get; set; }

        /// <summary>
        /// Can be set to false to not include contacts into the result visit plan
        /// </summary>
        bool IncludeContacts { get; set; }

        /// <summary>
        /// Can be set to false to not include suggestions into the result visit plan
        /// </summary>
        bool IncludeSuggestions { get; set; }

        /// <summary>
        /// Can be set to false to not include the rep location into the result visit plan
        /// </summary>
        bool IncludeRepLocation { get; set; }

        /// <summary>
        /// Can be set to true to retrieve an up to date distance matrix and hence make sure all annotations are correct
        /// </summary>
        bool UpdateAnnotations { get; set; }

        /// <summary>
        /// If the read command is used in the <see cref="IVisitPlanningService.AddToRoute(AddToRouteOptions)"/>-method, this property is the uid of the root node of the resulting cluster 
        /// </summary>
        RecordUid SuggestionUid { get; set; }
        /// <summary>
        /// Can be specified to filter the underlying data before the result file gets computed. 
        /// <para />
        /// For example: <c>new []{ "wherePreferredContact eq true" }</c>
        /// </summary>
        string[] CustomFilterStatements { get; set; }
    }
}
