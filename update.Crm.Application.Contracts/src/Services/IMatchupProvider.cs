/*
 * Contract for finding matching records from given options, using a service locator passed in on
 * each call.
 */
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Data;
using update.Crm.Contracts.Filters;
using update.Crm.Contracts.Links;
using update.Crm.Contracts.Services;
using update.Lib.Contracts.Services;

namespace update.Crm.Contracts.Services {
    public interface IMatchupProvider {
        FindMatchesResult FindMatches(IServiceLocator services, FindMatchesOptions options);
    }
}
