/*
 * Arguments for a plug-in's apply step: the patch, its manifest, and a Progress reporter.
 */
#region Using Directives

using System;
using update.Lib.Contracts.Annotations;

#endregion

namespace update.Launcher.Contracts.Patch
{
    public interface IApplyArgs
    {
        IProgress<Progress> Progress { get; }

        IPatch Patch { get; }

        IPatchManifest Manifest { get; }
    }
}
