/*
 * Receives a file posted by an offline client and stores it under the station's input
 * communication path. Non-POST requests return after the authentication check without any effect.
 * The name must be a relative path without ".." segments. By default the file goes into an
 * "additionalFiles" subfolder next to the mapped path, while CommunicationUploadFile passes false
 * to keep the mapped path. The body is saved to a ".part" file, moved over the target, checked
 * against an optional MD5 and decompressed in place when compressed.
 */
using System;
using System.IO;
using System.Web;
using update.Lib.Contracts;
using update.Lib.Cryptography;
using update.Lib.Extensions;
using update.Lib.IO;
using update.Lib.Logging;
using update.Web.Contracts.Offline;

namespace update.Web.Offline.Requests
{
    [Export(Name = "OfflineRequest/UploadFile", Scope = "$transient")]
    internal class UploadFile : OfflineRequestBase
    {
        public UploadFile(HttpContext context)
            : base(context)
        {
        }

        public override void Execute()
        {
            Execute(true);
        }

        protected void Execute(bool isAdditionalFile)
        {
            AssertAuthenticated();

            if (Request.HttpMethod != "POST")
            {
                return;
            }

            var request = new UploadFileRequest().FromUrlParameters(Request.Params);
            string requestFilename = request.FileName;
            int requestClientStationNumber = request.ClientStationNumber;
            string requestChecksum = request.MD5;

            if (string.IsNullOrWhiteSpace(requestFilename))
            {
                throw new ArgumentException("Missing or empty request parameter 'Filename'.");
            }

            // Validation runs before MapInputCommunicationPath, so a rejected name is never mapped
            // to a path.
            if (!IsRelativeWithoutParentSegments(requestFilename))
            {
                throw new ArgumentException("The request parameter 'Filename' must be a relative path without parent directory segments.");
            }

            string saveAsFile = OfflineServerManager.MapInputCommunicationPath(requestFilename, requestClientStationNumber);
            string saveAsTempFile;

            if (isAdditionalFile)
            {
                // If the mapped path is <dir>/data.zip, the file goes to
                // <dir>/additionalFiles/data.zip, and any subfolders in the requested name are
                // dropped.
                string offlineInDirectory = Path.Combine(PathTools.GetDirectoryName(saveAsFile), "additionalFiles");
                if (!Directory.Exists(offlineInDirectory))
                {
                    Directory.CreateDirectory(offlineInDirectory);
                }
                saveAsFile = Path.Combine(offlineInDirectory, PathTools.GetFileName(saveAsFile));
            }

            Log.Info("Saving file to '{0}'.", saveAsFile);

            // Saving to a ".part" file first means the target name appears only after the whole
            // body has been written.
            saveAsTempFile = saveAsFile + ".part";

            Request.SaveAs(saveAsTempFile, false);

            // The existing target is removed because File.Move fails when the destination already
            // exists.
            OfflineTools.DeleteFile(saveAsFile);

            File.Move(saveAsTempFile, saveAsFile);

            // The checksum is compared as an exact string after the move. On a mismatch the file
            // stays in place, and the IOException reaches the client as a 400 with this message.
            if (!string.IsNullOrEmpty(requestChecksum) && Checksums.GetMd5(saveAsFile, false) != requestChecksum)
            {
                throw new IOException("The checksum of the uploaded file doesn't match the checksum of the original file.");
            }

            // Decompression comes after the checksum check, so the MD5 is taken over the bytes as
            // transferred.
            if (CompressionTools.IsCompressed(saveAsFile))
            {
                CompressionTools.DecompressFile(saveAsFile);
            }
        }

        private static bool IsRelativeWithoutParentSegments(string fileName)
        {
            // Rejects names with invalid path characters, rooted names and any name containing a
            // colon, such as a drive-qualified path.
            if (fileName.IndexOfAny(Path.GetInvalidPathChars()) >= 0 || Path.IsPathRooted(fileName) || fileName.IndexOf(':') >= 0)
            {
                return false;
            }
            // Both separator characters are split on, and segments are trimmed, so "a/../b" and
            // "a\ ..\b" are rejected while "a/..b" passes.
            foreach (string segment in fileName.Split(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar))
            {
                if (segment.Trim() == "..")
                {
                    return false;
                }
            }
            return true;
        }
    }
}
