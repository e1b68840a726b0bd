using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Data;
using update.Crm.Contracts.Filters;
using update.Crm.Contracts.Links;
using update.Lib.Contracts;

namespace update.Crm.Contracts.Services
{
    /// <summary>
    /// Service for performing matchup operations.
    /// </summary>
    public interface IMatchupService
    {
        /// <summary>
        /// Finds the matches.
        /// </summary>
        /// <param name="options">The options.</param>
        /// <returns></returns>
        /// <exception cref="MatchupException"></exception>
        FindMatchesResult FindMatches(FindMatchesOptions options);
        /// <summary>
        /// Executes the specified options.
        /// </summary>
        /// <param name="options">The options.</param>
        /// <returns></returns>
        /// <exception cref="MatchupException"></exception>
        ExecuteMatchupResult Execute(ExecuteMatchupOptions options);
    }
}
