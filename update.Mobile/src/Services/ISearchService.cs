using System.Collections.Generic;
using update.Configuration.Contracts;
using update.Crm.Contracts;
using update.Crm.Contracts.Data;
using update.Lib.Contracts.Annotations;
using update.Mobile.Models.Search;

namespace update.Mobile.Services
{
    /// <summary>
    /// Implements a service which creates search models.
    /// </summary>
    public interface ISearchService
    {
        /// <summary>
        /// Creates a search form which could be filled by a user.
        /// </summary>
        /// <param name="options">Options which are set to the form.</param>
        /// <returns>A search form instance.</returns>
        Search CreateSearchForm(SearchOptions options);

        /// <summary>
        /// Creates search model based on the options and parameters provided by a user.
        /// </summary>
        /// <param name="options">Options which are set to the model.</param>
        /// <returns>Search model ready to returned to the web client.</returns>
        Search CreateSearch(SearchOptions options);

        /// <summary>
        /// Creates global search model based on the options and parameters provided by a user.
        /// </summary>
        /// <param name="options">Options which are set to the model.</param>
        /// <returns>Search model ready to returned to the web client.</returns>
        Search CreateGlobalSearch(SearchOptions options);

        /// <summary>
        /// Creates search options based on the given info area.
        /// </summary>
        /// <param name="infoArea">Info area of a header from configuration.</param>
        /// <returns>Search options generated according a given info area configuration.</returns>
        [NotNull]
        SearchOptions CreateSearchOptions(HeaderInfoArea infoArea);

        /// <summary>
        /// Creates a list of record results.
        /// </summary>
        [NotNull]
        SearchResult CreateResult(SearchOptions options);

        /// <summary>
        /// Creates a list of record results.
        /// </summary>
        [NotNull]
        SearchResult CreateResult(IList<RecordUid> uids, IDictionary<string, Models.SearchResultOptions> resultOptionsByInfoAreaId = null);

        /// <summary>
        /// Creates a list of possible actions.
        /// </summary>
        /// <param name="options">Search options.</param>
        /// <returns>List of possible search actions.</returns>
        [NotNull]
        SearchActions CreateSearchActions(SearchOptions options);

        /// <summary>
        /// Creates a ghost text for the specified criteria.
        /// </summary>
        [NotNull]
        string CreateGhostText(SearchOptions options);

        /// <summary>
        /// Returns null when the options name no filter to query.
        /// </summary>
        [CanBeNull]
        IQueryCommand CreateFilterQuery(SearchOptions options);

        /// <summary>
        /// Gets or creates a search selector instance to be used by a wevclient.
        /// </summary>
        /// <param name="options">a structure with creation options values.</param>
        /// <returns>An instance of <see cref="RecordSelector"/> which is to be used. </returns>
        RecordSelector CreateSelector(RecordSelectorOptions options);

        /// <summary>
        /// Converts a selection model into a result.
        /// </summary>
        /// <param name="options">Options which are used to create a search selection instance.</param>
        /// <returns>A new search model insance or <c>null</c> if it cannot convert a given selection into a result.</returns>
        [CanBeNull]
        SearchSelectorResult CreateSelection(RecordSelectorSelectOptions options);

        /// <summary>
        /// Creates a search selector returning only one record.
        /// </summary>
        [NotNull]
        SearchResult CreateSelectorResult(RecordSelectorOptions options);
    }
}
