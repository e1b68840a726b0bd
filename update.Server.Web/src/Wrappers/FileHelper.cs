/*
 * Takes the file name from a URL path for DownloadTransmitter.
 */
using System.Diagnostics.CodeAnalysis;
using System.IO;
using update.Server.Web.Interfaces;

namespace update.Server.Web.Wrappers
{
   class FileHelper : IFileHelper
   {
      [ExcludeFromCodeCoverage]
      public string GetFileName(string path)
      {
         // Path.GetFileName returns the part after the last separator, so "/files/setup.exe" gives
         // "setup.exe".
         return Path.GetFileName(path);
      } // GetFileName
   } // class FileHelper
} // namespace update.Server.Web.Wrappers
