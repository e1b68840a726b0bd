/*
 * Contract for a bug-report plug-in: it exposes its switch definitions and asynchronously builds
 * report items from options, reporting progress and honoring cancellation.
 */
#region Using Directives

using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

#endregion

namespace update.Launcher.Contracts.BugReport
{
    public interface IBugReportPlugIn
    {
        IReadOnlyList<SwitchDefinition> Switches { get; }

        Task<IList<BugReportItem>> CreateItemsAsync(
            BugReportOptions options, IProgressDisposable<Progress> progress, CancellationToken cancellationToken);
    }
}
