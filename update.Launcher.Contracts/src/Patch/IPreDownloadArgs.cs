/*
 * Pre-download arguments; like the download step, progress is reported as FileDownloadProgress
 * rather than Progress.
 */
#region Using Directives

using System;
using update.Launcher.Contracts.Web;
using update.Lib.Contracts.Annotations;

#endregion

namespace update.Launcher.Contracts.Patch
{
    public interface IPreDownloadArgs
    {
        IProgress<FileDownloadProgress> Progress { get; }

        IPatch Patch { get; }

        IPatchManifest Manifest { get; }
    }
}
