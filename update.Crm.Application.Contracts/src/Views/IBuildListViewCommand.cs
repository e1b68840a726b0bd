using System;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;

namespace update.Crm.Contracts.Views
{
    /// <summary>
    /// Builds a list view. This command is intentionally named "Build" and doesn't have an entry point since
    /// the normal applications won't need so many options to control how the view gets build. Instead refer to
    /// the <see cref="update.Lib.Contracts.Querying.ISearchService"/> in order to execute a prepared fixed search.
    /// <para/>
    /// Advanced options can be applied using the fluent API on this command instance. This is made available for users who create
    /// their own querying service (application setting: CRM_API.ImportExportWrapper)
    /// </summary>
    public interface IBuildListViewCommand : ICommand
    {
        /// <summary>
        /// Advanced options set through the fluent API apply to the next Execute or ExecuteAsync.
        /// </summary>
        BuildListViewOptions Options { get; set; }

        /// <summary>
        /// Holds the view built by the last execution.
        /// </summary>
        ListView Results { get; }

        /// <summary>
        /// Synchronous build; ExecuteAsync returns an IAsyncOperation for the same work.
        /// </summary>
        ListView Execute();
        IAsyncOperation<ListView> ExecuteAsync();

        /// <summary>
        /// PreExecute is raised before the build and PostExecute after it, and both receive
        /// ListViewEventArgs.
        /// </summary>
        event EventHandler<ListViewEventArgs> PreExecute;
        event EventHandler<ListViewEventArgs> PostExecute;
    }
}
