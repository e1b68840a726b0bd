/*
 * Mutable manifest holding patches, patch messages, a status string and a download path. Patches
 * are added by name or through a predicate delegate, returning a non-null patch, then removed in
 * batches or cleared; messages are added by text or an initializer action and cleared wholesale or
 * per PatchMessageTarget.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using update.Lib.Contracts.Annotations;

#endregion

namespace update.Launcher.Contracts.Patch
{
    public interface IPatchManifest
    {
        [NotNull]
        IEnumerable<IPatch> Patches { get; }

        string ManifestStatus { get; set; }

        string ManifestDownloadPath { get; }


        #region patches

        [NotNull]
        IPatch AddPatch(Predicate<IPatch> initPatch);

        [NotNull]
        IPatch AddPatch([NotNull] string name);

        void ClearPatches();

        void RemovePatches(params IPatch[] patches);

        bool IsEmpty();

        #endregion

        [NotNull]
        IEnumerable<IPatchMessage> PatchMessages { get; }

        IPatchMessage AddPatchMessage(Action<IPatchMessage> initPatchMessage);

        IPatchMessage AddPatchMessage([NotNull] string message);

        void ClearPatchMessages();

        void ClearPatchMessages(PatchMessageTarget target);

        void RemovePatchMessages(params IPatchMessage[] patchMessages);
    }
}
