/*
 * Post-download arguments; progress uses Progress, not the FileDownloadProgress of the download
 * hooks.
 */
#region Using Directives

using System;
using update.Lib.Contracts.Annotations;

#endregion

namespace update.Launcher.Contracts.Patch
{
    public interface IPostDownloadArgs
    {
        IProgress<Progress> Progress { get; }

        IPatch Patch { get; }

        IPatchManifest Manifest { get; }
    }
}
