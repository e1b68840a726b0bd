/*
 * Patch plug-in lifecycle in three phases, init, download and apply, each split into pre, main and
 * post hooks; PreInitAsync alone returns a value, a PatchesSummation. The plug-in also reports a
 * MutuallyExclusive flag.
 */
#region Using Directives

using System.Threading.Tasks;

#endregion

namespace update.Launcher.Contracts.Patch
{
    public interface IPatchPlugIn
    {
        bool MutuallyExclusive { get; }

        Task<PatchesSummation> PreInitAsync(IPreInitArgs args);

        Task InitAsync(IInitArgs args);

        Task PostInitAsync(IPostInitArgs args);

        Task PreDownloadAsync(IPreDownloadArgs args);

        Task DownloadAsync(IDownloadArgs args);

        Task PostDownloadAsync(IPostDownloadArgs args);

        Task PreApplyAsync(IPreApplyArgs args);

        Task ApplyAsync(IApplyArgs args);

        Task PostApplyAsync(IPostApplyArgs args);
    }
}
