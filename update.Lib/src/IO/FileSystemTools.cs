using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Threading;
using Microsoft.Win32.SafeHandles;
using update.Lib.Contracts.Annotations;

namespace update.Lib.IO
{
    public static class FileSystemTools
    {
        public static void MoveDirectoryContents(string sourceDirectory, string destinationDirectory, bool overwrite,
                                                 bool recursive)
        {
            if (!Directory.Exists(sourceDirectory))
            {
                return;
            }

            if (0 == string.Compare(sourceDirectory, destinationDirectory, StringComparison.OrdinalIgnoreCase))
                return;

            var files = Directory.GetFiles(sourceDirectory, "*.*");
            foreach (var file in files)
            {
                var newDestinationFilePath = Path.Combine(destinationDirectory, Path.GetFileName(file));
                if (File.Exists(newDestinationFilePath))
                {
                    if (!overwrite)
                        continue;
                    File.Delete(newDestinationFilePath);
                }

                File.Move(file, newDestinationFilePath);
            }

            if (!recursive)
                return;

            var subDirectories = Directory.GetDirectories(sourceDirectory, "*.*");
            foreach (var folder in subDirectories)
            {
                var newDestinationDirectory = Path.Combine(destinationDirectory, Path.GetFileName(folder));
                if (!Directory.Exists(newDestinationDirectory))
                    Directory.CreateDirectory(newDestinationDirectory);
                MoveDirectoryContents(folder, newDestinationDirectory, overwrite, true);
            }
        }

        public static void CopyDirectoryContents(string sourceDirectory, string destinationDirectory, bool overwrite,
                                                 bool recursive)
        {
            if (!Directory.Exists(sourceDirectory))
            {
                return;
            }

            if (0 == string.Compare(sourceDirectory, destinationDirectory, StringComparison.OrdinalIgnoreCase))
                return;

            var files = Directory.GetFiles(sourceDirectory, "*.*");
            foreach (var file in files)
            {
                var newDestinationFilePath = Path.Combine(destinationDirectory, Path.GetFileName(file));
                if (File.Exists(newDestinationFilePath))
                {
                    if (!overwrite)
                        continue;
                    File.Delete(newDestinationFilePath);
                }

                File.Copy(file, newDestinationFilePath);
            }

            if (!recursive)
                return;

            var subDirectories = Directory.GetDirectories(sourceDirectory, "*.*");
            foreach (var folder in subDirectories)
            {
                var newDestinationDirectory = Path.Combine(destinationDirectory, Path.GetFileName(folder));
                if (!Directory.Exists(newDestinationDirectory))
                    Directory.CreateDirectory(newDestinationDirectory);
                CopyDirectoryContents(folder, newDestinationDirectory, overwrite, true);
            }
        }

        /// <summary>
        /// Compares the file with an array of byte values.
        /// </summary>
        /// <param name="fileName">The file name.</param>
        /// <param name="compareWith">The array of byte to compare with.</param>
        /// <param name="compareWithLength">The length of the array.</param>
        /// <returns>True if content is equal, false otherwise.</returns>
        public static bool EqualsFile(string fileName, byte[] compareWith, int compareWithLength)
        {
            using (FileStream fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                int fileLength = (int)fileStream.Length;
                if (fileLength != compareWithLength)
                    return false;

                int i = 0;
                byte[] buffer = new byte[Math.Min(fileLength, 65536)];
                while (true)
                {
                    int read = fileStream.Read(buffer, 0, buffer.Length);
                    if (0 >= read)
                        break;
                    for (int bufferIndex = 0; bufferIndex < read && i < compareWithLength; bufferIndex++, i++)
                    {
                        if (buffer[bufferIndex] != compareWith[i])
                            return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Compares the content of two files.
        /// </summary>
        /// <param name="fileName1">The first file.</param>
        /// <param name="fileName2">The second file.</param>
        /// <returns>True if content is equal, false otherwise.</returns>
        public static bool EqualsFile(string fileName1, string fileName2)
        {
            if (fileName1 == null)
            {
                throw new ArgumentNullException("fileName1");
            }
            if (fileName2 == null)
            {
                throw new ArgumentNullException("fileName2");
            }

            var buffer1 = new byte[8192];
            var buffer2 = new byte[8192];

            using (var fileStream1 = new FileStream(fileName1, FileMode.Open, FileAccess.Read))
            using (var fileStream2 = new FileStream(fileName2, FileMode.Open, FileAccess.Read))
            {
                for (; ; )
                {
                    var read1 = fileStream1.Read(buffer1, 0, buffer1.Length);
                    var read2 = fileStream2.Read(buffer2, 0, buffer2.Length);
                    if (read1 != read2)
                    {
                        return false;
                    }
                    if (0 >= read1)
                    {
                        break;
                    }
                    for (var i = 0; i < read1; i++)
                    {
                        if (buffer1[i] != buffer2[i])
                        {
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        public static long GetFileSize(string fileName)
        {
            var fi = new FileInfo(fileName);

            return fi.Length;
        }

        public static void CopyFileIfNewer(string sourceFileName, string targetFileName)
        {
            var targetInfo = new FileInfo(targetFileName);
            if (targetInfo.Exists)
            {
                var sourceInfo = new FileInfo(sourceFileName);
                if (sourceInfo.LastWriteTime <= targetInfo.LastWriteTime)
                {
                    return;
                }
            }
            File.Copy(sourceFileName, targetFileName, true);
        }

        public static Regex PatternToRegex(string pattern)
        {
            pattern = "^" + Regex.Escape(pattern).Replace("\\*", ".*");
            pattern = pattern.Replace("\\?", ".") + "$";
            return new Regex(pattern, RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline);
        }

        /// <summary>
        /// Returns a valid and safe file name to represent a given text.
        /// </summary>
        public static string ToFileName(this string text, char replacement = '_')
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }

            var safe = text;
            if (safe.Length > 255)
            {
                safe = safe.Substring(0, 255);
            }

            var invalidChars = Path.GetInvalidFileNameChars();
            foreach (var c in invalidChars)
            {
                safe = safe.Replace(c, replacement);
            }

            return safe;
        }

        [NotNull]
        public static string AssertPath([NotNull] this string path)
        {
            if (path == null)
            {
                throw new ArgumentNullException("path");
            }
            AssertPath(new DirectoryInfo(path));
            return path;
        }

        public static void AssertPath([NotNull] this DirectoryInfo directoryInfo)
        {
            if (directoryInfo == null)
            {
                throw new ArgumentNullException("directoryInfo");
            }
            if (directoryInfo.Parent != null && !directoryInfo.Exists)
            {
                AssertPath(directoryInfo.Parent);
            }

            if (directoryInfo.Exists)
            {
                return;
            }

            directoryInfo.Create();
            directoryInfo.Refresh();
        }

        public static IEnumerable<string> GetFilesRecursive(string folder, string pattern)
        {
            return GetFilesRecursive(folder, pattern, null);
        }

        public static IEnumerable<string> GetFilesRecursive(string folder, string pattern, Func<string, bool> directoryFilter)
        {
            pattern = pattern ?? "*.*";
            var files = Directory.GetFiles(folder, pattern);
            foreach (var file in files)
            {
                yield return file;
            }

            var directories = Directory.GetDirectories(folder);
            foreach (var directory in directories)
            {
                if (directoryFilter == null || directoryFilter(directory))
                {
                    foreach (var file in GetFilesRecursive(directory, pattern, directoryFilter))
                    {
                        yield return file;
                    }
                }
            }
        }

        public static bool IsDirectory(string path)
        {
            return !string.IsNullOrEmpty(path) && new DirectoryInfo(path).Exists;
        }

        /// <summary>
        /// Waits for exclusive access to the file at the given <paramref name="path"/>.
        /// </summary>
        /// <param name="path">the path to the file.</param>
        /// <param name="timeout">maximal time to wait.</param>
        /// <param name="fileAccess">the required file access.</param>
        /// <exception cref="System.IO.FileNotFoundException">if the file does not exist.</exception>
        /// <exception cref="System.IO.IOException">if the file cannot be accessed in the given time.</exception>
        /// <exception cref="System.UnauthorizedAccessException">if the caller does not have the required permission.</exception>
        /// <exception cref="System.TimeoutException">on timeout.</exception>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Interoperability", "CA1404:CallGetLastErrorImmediatelyAfterPInvoke")]
        public static Stream WaitForExclusiveFileAccess(string path, TimeSpan timeout, FileAccess fileAccess)
        {
            int errorCode;
            DateTime startTime = DateTime.Now;
            double timeoutInMilliseconds = timeout.TotalMilliseconds;

            NativeMethods.EFileAccess dwDesiredAccess = 0;
            if (fileAccess == FileAccess.Read || fileAccess == FileAccess.ReadWrite)
            {
                dwDesiredAccess |= NativeMethods.EFileAccess.GenericRead;
            }
            if (fileAccess == FileAccess.Write || fileAccess == FileAccess.ReadWrite)
            {
                dwDesiredAccess |= NativeMethods.EFileAccess.GenericWrite;
            }

            while (true)
            {
                var handle = NativeMethods.CreateFile(path, dwDesiredAccess, NativeMethods.EFileShare.None, IntPtr.Zero, NativeMethods.ECreationDisposition.OpenExisting, NativeMethods.EFileAttributes.Normal, IntPtr.Zero);
                if (handle != IntPtr.Zero && handle.ToInt64() != -1)
                {
                    return new FileStream(new SafeFileHandle(handle, true), FileAccess.ReadWrite);
                }
                errorCode = Marshal.GetLastWin32Error();
                if (errorCode != NativeMethods.ERROR_SHARING_VIOLATION)
                {
                    break;
                }
                if (timeoutInMilliseconds >= 0)
                {
                    if ((DateTime.Now - startTime).TotalMilliseconds > timeoutInMilliseconds)
                    {
                        break;
                    }
                }
                Thread.Sleep(100);
            }
            throw new IOException(new Win32Exception(errorCode).Message, errorCode);
        }

        [GeneratedCode("Windows SDK", "8.1")]
        static class NativeMethods
        {
            public const int ERROR_SHARING_VIOLATION = 0x20;

            // Disabled warning: "Any DLL imported should be used." - CreateFile IS used (from managed land).
#pragma warning disable 1607
            // Disabled warning: "This function or method has more than seven parameters." - this is imported from a Win32 DLL.
#pragma warning disable 1595
            // Disabled warning: "The system directory DLL name is missing or has not been specified. This indicates a potential security flaw." - that should not happen since we explicitly specify kernel32.
#pragma warning disable 1400
            [DllImport("kernel32.dll", EntryPoint = "CreateFileW", CharSet = CharSet.Unicode, SetLastError = true)]
            public static extern IntPtr CreateFile(string fileName, EFileAccess desiredAccess, EFileShare shareMode, IntPtr securityAttributes, ECreationDisposition creationDisposition, EFileAttributes flagsAndAttributes, IntPtr templateFile);
#pragma warning restore 1400
#pragma warning restore 1595
#pragma warning restore 1607

            [Flags]
            public enum EFileAccess : uint
            {
                GenericRead = 0x80000000,
                GenericWrite = 0x40000000
            }

            [Flags]
            public enum EFileShare : uint
            {
                None = 0x00000000
            }

            public enum ECreationDisposition : uint
            {
                OpenExisting = 3
            }

            [Flags]
            public enum EFileAttributes : uint
            {
                Normal = 0x00000080
            }
        }
    }
}
