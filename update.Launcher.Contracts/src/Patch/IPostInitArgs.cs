/*
 * Post-init arguments, manifest-wide: the manifest and a Progress reporter, no single patch.
 */
#region Using Directives

using System;
using update.Lib.Contracts.Annotations;

#endregion

namespace update.Launcher.Contracts.Patch
{
    public interface IPostInitArgs
    {
        IPatchManifest Manifest { get; }

        IProgress<Progress> Progress { get; }
    }
}
