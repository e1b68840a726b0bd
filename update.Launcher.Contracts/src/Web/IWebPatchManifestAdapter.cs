/*
 * Updates an existing patch manifest from a list of browsed files, the type
 * IWebApi.BrowseFilesAsync returns.
 */
#region Using Directives

using System.Collections.Generic;

using update.Launcher.Contracts.Patch;
using update.Web.Contracts.Offline;

#endregion

namespace update.Launcher.Contracts.Web
{
    public interface IWebPatchManifestAdapter
    {
        void Update(IPatchManifest manifest, IList<BrowsedFile> files);
    }
}
