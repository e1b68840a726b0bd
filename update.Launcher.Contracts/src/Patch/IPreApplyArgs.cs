/*
 * Pre-apply arguments: the patch about to be applied, its manifest, and progress.
 */
#region Using Directives

using System;
using update.Lib.Contracts.Annotations;

#endregion

namespace update.Launcher.Contracts.Patch
{
    public interface IPreApplyArgs
    {
        IProgress<Progress> Progress { get; }

        IPatch Patch { get; }

        IPatchManifest Manifest { get; }
    }
}
