using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;

namespace update.Crm.Contracts.Views
{
    /// <summary>
    /// Builds a search view model to read or to continue search. This command is intentionally named "Build" and doesn't have an entry point since
    /// the normal applications won't need so many options to control how the view gets build. Instead refer to
    /// the <see cref="update.Lib.Contracts.Querying.ISearchService"/> in order to execute a prepared fixed search.
    /// <para/>
    /// Advanced options can be applied using the fluent API on this command instance - thus, this is made available for users who create
    /// their own search service (application setting: CRM_API.SearchService)
    /// </summary>
    public interface IBuildSearchViewCommand : ICommand
    {
        /// <summary>
        /// (optional) set options to control the search string, paging or relational searches.
        /// </summary>
        update.Crm.Contracts.Views.BuildSearchViewOptions Options { get; set; }

        /// <summary>
        /// Holds the search view built by the last Execute.
        /// </summary>
        SearchView Results { get; }

        /// <summary>
        /// Execute is annotated to never return null, and its result must be used, for example to
        /// continue the search.
        /// </summary>
        [NotNull, MustUseReturnValue]
        SearchView Execute();
    }
}
