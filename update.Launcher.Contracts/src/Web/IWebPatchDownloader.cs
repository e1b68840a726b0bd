/*
 * Downloads a patch through a given IWebApi, reporting FileDownloadProgress, and separately
 * acknowledges it; both calls take the patch, the API and a cancellation token.
 */
#region Using Directives

using System;
using System.Threading;
using System.Threading.Tasks;

using update.Launcher.Contracts.Patch;

#endregion

namespace update.Launcher.Contracts.Web
{
    public interface IWebPatchDownloader
    {
        Task DownloadAsync(
            IPatch patch, IWebApi webApi, CancellationToken cancellationToken, IProgress<FileDownloadProgress> progress);

        Task AcknowledgeAsync(IPatch patch, IWebApi webApi, CancellationToken cancellationToken);
    }
}
