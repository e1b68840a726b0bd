/*
 * Init-step arguments are manifest-wide, so they carry only the manifest and a progress reporter.
 */
#region Using Directives

using System;
using update.Lib.Contracts.Annotations;

#endregion

namespace update.Launcher.Contracts.Patch
{
    public interface IInitArgs
    {
        IPatchManifest Manifest { get; }

        IProgress<Progress> Progress { get; }
    }
}
