/*
 * Pre-init arguments, manifest-wide: a Progress reporter and the manifest, with no single patch.
 */
#region Using Directives

using System;
using update.Lib.Contracts.Annotations;

#endregion

namespace update.Launcher.Contracts.Patch
{
    public interface IPreInitArgs
    {
        IProgress<Progress> Progress { get; }

        IPatchManifest Manifest { get; }
    }
}
