using System;
using System.IO;
using System.Linq;
using System.Reflection;

namespace update.Web.Lib
{
    /// <summary>
    /// The versions of the client parts that this server hands out, read from their assemblies in the web program's bin folder.
    /// </summary>
    internal static class BrowserPlugInTools
    {
        /// <summary>
        /// The launcher's version: that of the launcher contracts it shares with this server; null when they are not here.
        /// </summary>
        public static Version GetLauncherVersion()
        {
            return GetPlugInVersion("update.Launcher.Contracts");
        }

        /// <summary>
        /// The version of the plug-in assembly of that name in the bin folder, or null when there is none.
        /// </summary>
        public static Version GetPlugInVersion(string name)
        {
            var domain = AppDomain.CurrentDomain;
            var folder = string.IsNullOrEmpty(domain.RelativeSearchPath) ? domain.BaseDirectory : Path.Combine(domain.BaseDirectory, domain.RelativeSearchPath);
            var file = new[] { ".dll", ".exe" }.Select(extension => Path.Combine(folder, name + extension)).FirstOrDefault(File.Exists);
            return file == null ? null : AssemblyName.GetAssemblyName(file).Version;
        }
    }
}
