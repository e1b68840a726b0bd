/*
 * Arguments for a plug-in's download step; unlike the apply arguments, progress is reported as
 * FileDownloadProgress.
 */
#region Using Directives

using System;

using update.Launcher.Contracts.Web;
using update.Lib.Contracts.Annotations;

#endregion

namespace update.Launcher.Contracts.Patch
{
    public interface IDownloadArgs
    {
        IProgress<FileDownloadProgress> Progress { get; }

        IPatch Patch { get; }

        IPatchManifest Manifest { get; }
    }
}
