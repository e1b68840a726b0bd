/*
 * Unpacks a zip archive into a directory, recreating its folder tree and replacing files already
 * there.
 */
using System.IO;
using System.IO.Compression;

namespace update.Lib.Compression.Zip
{
    public static class ZipTools
    {
        /// <summary>
        /// Extracts every entry of the zip file below the target directory, overwriting existing files.
        /// </summary>
        public static void Unzip(string zipFilePath, string targetDirectory)
        {
            using (var archive = ZipFile.OpenRead(zipFilePath))
            {
                foreach (var entry in archive.Entries)
                {
                    var path = Path.GetFullPath(Path.Combine(targetDirectory, entry.FullName));
                    // An entry with an empty Name is a folder entry whose full name ends in a
                    // slash, so only its directory is made.
                    if (string.IsNullOrEmpty(entry.Name))
                    {
                        Directory.CreateDirectory(path);
                        continue;
                    }

                    // ExtractToFile does not create folders, and an archive may hold files without
                    // entries for their folders.
                    Directory.CreateDirectory(Path.GetDirectoryName(path));
                    entry.ExtractToFile(path, true);
                }
            }
        }
    }
}
