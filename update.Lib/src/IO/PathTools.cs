/*
 * Converts between file names, XPath expressions, URIs and file-system paths, and answers
 * questions about paths. ValidateFileName is the shared escaping step: XPathToPath and UriToPath
 * pass each segment through it before joining segments with the platform separator. RelativePathTo
 * compares paths segment by segment, and RelativeFilePathTo builds on it for files. Split and
 * DirectorySeparatorChars supply the segment splitting that PathToUri and RelativePathTo rely on.
 * The remaining helpers resolve, compare and contain paths, and build temporary or restrained
 * ones.
 */
using System;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Security;
using System.Text;
using update.Lib.Contracts.Annotations;

namespace update.Lib.IO
{
    public static class PathTools
    {
        /// <summary>
        /// Escapes each character from Path.GetInvalidFileNameChars as '%' plus its code in
        /// lower-case hex, with at least two digits. Where ':' is invalid, as on Windows, "a:b"
        /// becomes "a%3ab". A name with nothing to escape is returned as the same string without a
        /// copy being built. A null name throws.
        /// </summary>
        public static string ValidateFileName(string fileName)
        {
            var builder = new StringBuilder();
            var invalidChars = Path.GetInvalidFileNameChars();
            var start = 0;
            while (true)
            {
                var pos = fileName.IndexOfAny(invalidChars, start);
                if (pos < 0)
                {
                    // start > 0 means at least one character was escaped, so the rest of the name
                    // is appended below; start == 0 means the whole name was clean.
                    if (start > 0)
                        break;

                    return fileName;
                }

                if (pos > start)
                {
                    builder.Append(fileName, start, pos - start);
                }

                var ch = fileName[pos];
                builder.Append('%');
                builder.Append(((int)ch).ToString("x2"));
                // Searching resumes after the escaped character; when that was the last character,
                // start equals Length and the next IndexOfAny returns -1.
                start = pos + 1;
            }

            if (start < fileName.Length)
            {
                builder.Append(fileName, start, fileName.Length - start);
            }

            return builder.ToString();
        }

        public static string XPathToPath(string xpath)
        {
            var builder = new StringBuilder();
            var parts = xpath.Split('/');
            foreach (var part in parts)
            {
                if (part.StartsWith("@", StringComparison.CurrentCulture))
                {
                    // ignore xpath attribute references
                    break;
                }

                if (@"." == part)
                {
                    continue;
                }

                var key = part;
                var pos = key.IndexOf('[');
                // A step that begins with '[' has no element name to keep, so the whole expression
                // is rejected.
                if (0 == pos)
                {
                    throw new ArgumentException("invalid XPATH expression '" + xpath + "'");
                }

                if (pos > 0)
                {
                    key = key.Substring(0, pos);
                }

                key = key.Replace(':', '_');

                // While the builder is still empty no separator is added, so an empty first step
                // from a leading '/' leaves no leading separator.
                if (builder.Length > 0)
                    builder.Append(Path.DirectorySeparatorChar);

                builder.Append(ValidateFileName(key));
            }

            return builder.ToString();
        }

        /// <summary>
        /// Maps a URI or path-like string to a file path. Text without "://" is URL-decoded, which
        /// also turns '+' into a space, and '/' becomes the platform separator. A file URI gives
        /// its LocalPath. Any other URI gives the escaped host followed by each non-empty escaped
        /// path segment, so a URI with host h and path /a/b becomes h\a\b on Windows; the port,
        /// query and fragment are dropped.
        /// </summary>
        public static string UriToPath(string uri)
        {
            if (string.IsNullOrEmpty(uri))
            {
                // should not happen anyway
                return uri;
            }

            if (-1 == uri.IndexOf(Uri.SchemeDelimiter, StringComparison.Ordinal))
            {
                // looks like a file path
                uri = WebUtility.UrlDecode(uri);
                if ('/' != Path.DirectorySeparatorChar)
                {
                    uri = uri.Replace('/', Path.DirectorySeparatorChar);
                }
                return uri;
            }

            // new Uri throws UriFormatException when text that contains "://" is not a valid
            // absolute URI.
            var u = new Uri(uri);
            if (u.IsFile)
                return u.LocalPath;

            var builder = new StringBuilder();
            builder.Append(ValidateFileName(u.Host));
            foreach (var part in u.LocalPath.Split('/'))
            {
                if (string.IsNullOrEmpty(part))
                {
                    continue;
                }
                builder.Append(Path.DirectorySeparatorChar);
                builder.Append(ValidateFileName(part));
            }

            return builder.ToString();
        }

        /// <summary>
        /// Goes the other way from UriToPath. A rooted path becomes an absolute URI through
        /// System.Uri, such as a file URI for a drive path. A relative path is split on both
        /// separators with empty segments dropped, and each segment is percent-escaped and joined
        /// with '/', so "a b\c" gives "a%20b/c".
        /// </summary>
        public static string PathToUri(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return path;
            }

            if (Path.IsPathRooted(path))
            {
                var uri = new Uri(path);
                return uri.ToString();
            }
            var parts = Split(path);
            return string.Join("/", parts.Select(p => Uri.EscapeDataString(p)));

        }

        /// <summary>
        /// Builds the path from fromDirectory to toPath: one '..' for each segment of fromDirectory
        /// past the common prefix, then the remaining segments of toPath. Segments are compared
        /// ignoring case, and empty segments from doubled or trailing separators are ignored. From
        /// C:\a\b to C:\a\c\d.txt the common prefix ends at 'a', giving ..\c\d.txt; equal paths
        /// give an empty string.
        /// </summary>
        public static string RelativePathTo(string fromDirectory, string toPath)
        {
            if (fromDirectory == null)
            {
                throw new ArgumentNullException("fromDirectory");
            }
            if (toPath == null)
            {
                throw new ArgumentNullException("toPath");
            }

            // When both paths are rooted but their roots differ, no relative path exists, so
            // toPath comes back unchanged; if only one is rooted, the segment walk still runs.
            if (Path.IsPathRooted(fromDirectory)
                && Path.IsPathRooted(toPath)
                && (0 != string.Compare(
                    Path.GetPathRoot(fromDirectory),
                    Path.GetPathRoot(toPath),
                    StringComparison.OrdinalIgnoreCase)))
            {
                // not the same drive, bailing
                return toPath;
            }

            var relativeParts = new StringCollection();

            var fromParts = fromDirectory.Split(DirectorySeparatorChars, StringSplitOptions.RemoveEmptyEntries);
            var toParts = toPath.Split(DirectorySeparatorChars, StringSplitOptions.RemoveEmptyEntries);

            var length = Math.Min(fromParts.Length, toParts.Length);
            var lastCommonRoot = -1;

            // find common root
            for (var i = 0; i < length; i++)
            {
                if (0 != string.Compare(fromParts[i], toParts[i], StringComparison.OrdinalIgnoreCase))
                {
                    break;
                }
                lastCommonRoot = i;
            }

            // add relative folders in from path
            for (var i = lastCommonRoot + 1; i < fromParts.Length; i++)
            {
                if (fromParts[i].Length > 0)
                {
                    relativeParts.Add("..");
                }
            }

            // add to folder path
            for (var i = lastCommonRoot + 1; i < toParts.Length; i++)
            {
                relativeParts.Add(toParts[i]);
            }

            // create relative path
            var relativePathParts = new string[relativeParts.Count];
            relativeParts.CopyTo(relativePathParts, 0);
            return string.Join(Path.DirectorySeparatorChar.ToString(CultureInfo.InvariantCulture), relativePathParts);
        }

        /// <summary>
        /// Gives filePath relative to the directory toPath, keeping the file name. A blank toPath
        /// returns filePath, and a bare file name with no directory part is returned alone. For
        /// C:\a\c\d.txt relative to C:\a\b, the directory part becomes ..\c and the result is
        /// ..\c\d.txt.
        /// </summary>
        public static string RelativeFilePathTo([NotNull] string filePath, string toPath)
        {
            if (filePath == null)
            {
                throw new ArgumentNullException("filePath");
            }

            if (string.IsNullOrEmpty(toPath))
            {
                return filePath;
            }

            // This check is reached only when toPath is non-empty; an empty filePath has no name
            // to keep.
            if (string.IsNullOrEmpty(filePath))
            {
                return string.Empty;
            }

            var fileName = Path.GetFileName(filePath);
            var directoryName = Path.GetDirectoryName(filePath);
            if (string.IsNullOrEmpty(directoryName))
            {
                return fileName;
            }

            var relativePath = RelativePathTo(toPath, directoryName);
            return Path.Combine(relativePath, fileName);
        }

        /// <summary>
        /// Returns null for null and drops empty segments, so "/a//b/" gives "a" and "b".
        /// </summary>
        public static string[] Split(string path)
        {
            if (path == null)
            {
                return null;
            }
            return path.Split(DirectorySeparatorChars, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        /// Holds the platform's primary and alternate separators, '\' and '/' on Windows, so every
        /// split here accepts either one.
        /// </summary>
        public static readonly char[] DirectorySeparatorChars = new[] { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar };

        /// <summary>
        /// Expands %NAME% environment variables first, so a variable that holds a rooted path is
        /// returned as is. A relative result is joined to baseDirectory, or to the AppDomain base
        /// directory when none is given, and '..' steps are not normalised. Null gives null.
        /// </summary>
        public static string MakeAbsolute(string path, string baseDirectory = null)
        {
            if (path == null)
            {
                return null;
            }

            path = Environment.ExpandEnvironmentVariables(path);

            if (Path.IsPathRooted(path))
            {
                return path;
            }

            var basePath = baseDirectory ?? AppDomain.CurrentDomain.BaseDirectory;

            path = Path.Combine(basePath, path);

            return path;
        }

        /// <summary>
        /// Two nulls are equivalent; a single null is not. Otherwise both paths are made full, with
        /// relative ones resolved against the current directory. A trailing '\' is trimmed and the
        /// texts are compared ignoring case, so C:\a\ and c:\A match.
        /// </summary>
        public static bool AreEquivalent(string path1, string path2)
        {
            if (path1 == null && path2 == null)
            {
                return true;
            }
            if (path1 == null || path2 == null)
            {
                return false;
            }
            return (0 == string.Compare(
                Path.GetFullPath(path1).TrimEnd('\\'),
                Path.GetFullPath(path2).TrimEnd('\\'),
                StringComparison.OrdinalIgnoreCase));
        }

        public static bool IsInside(string path, string folder)
        {
            // A null or empty path or folder is never inside anything.
            if (String.IsNullOrEmpty(path)
                || String.IsNullOrEmpty(folder))
            {
                return false;
            }
            var dirPath = new DirectoryInfo(path);
            var dirFolder = new DirectoryInfo(folder);
            return IsInside(dirPath, dirFolder);
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage(
            "Microsoft.Design",
            "CA1011:ConsiderPassingBaseTypesAsParameters",
            Justification =
                "We use 'DirectoryInfo' to stress that it has to be a directory."
        )]
        public static bool IsInside(DirectoryInfo path, DirectoryInfo folder)
        {
            if (path == null
                || folder == null)
            {
                return false;
            }

            // The walk starts at the parent, so a directory does not count as inside itself, and
            // each ancestor's FullName is compared with the folder's ignoring case. For C:\t\x\y
            // and the folder C:\t, the second ancestor matches.
            for (var dir = path.Parent; dir != null; dir = dir.Parent)
            {
                if (String.Equals(dir.FullName, folder.FullName, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }

        public static bool IsInsideTempPath(string path)
        {
            return IsInside(path, Path.GetTempPath());
        }

        /// <summary>
        /// Wraps Path.GetFileNameWithoutExtension so that a path it rejects with ArgumentException
        /// gives false and a null name instead of throwing; other exceptions still propagate.
        /// </summary>
        public static bool TryGetFileNameWithoutExtension(string path, out string baseName)
        {
            try
            {
                baseName = Path.GetFileNameWithoutExtension(path);
                return true;
            }
            catch (ArgumentException)
            {
                baseName = null;
                return false;
            }
        }

        /// <summary>
        /// Follows the same pattern as TryGetFileNameWithoutExtension, but returns the full file
        /// name.
        /// </summary>
        public static bool TryGetFileName(string path, out string baseName)
        {
            try
            {
                baseName = Path.GetFileName(path);
                return true;
            }
            catch (ArgumentException)
            {
                baseName = null;
                return false;
            }
        }

        /// <summary>
        /// Gets the filename portion of a path.
        /// </summary>
        /// <param name="path">A valid filesystem path.</param>
        /// <returns>A valid filename that can be safely used in argument.</returns>
        [NotNull]
        public static string GetFileName(string path)
        {
            // Path.GetFileName gives null only for a null path; its result passes through
            // Assumes.NotNull before being returned.
            return Assumes.NotNull(Path.GetFileName(path));
        }

        /// <summary>
        /// Gets the directory portion of a path.
        /// </summary>
        /// <param name="path">A valid filesystem path.</param>
        /// <returns>A valid directory name that can be safely used in argument.</returns>
        [NotNull]
        public static string GetDirectoryName(string path)
        {
            // Path.GetDirectoryName gives null for a root such as C:\ as well as for null, and an
            // empty string for a path with no directory part.
            return Assumes.NotNull(Path.GetDirectoryName(path));
        }

        /// <summary>
        /// Returns a random file path within the current temp directory with an additional extension.
        /// The file itself does not exist!
        /// </summary>
        public static string GetTempFileName(string prefix, string extensions)
        {
            // The GUID in its default 36-character hyphenated form makes the name unique. A null
            // extension becomes ".tmp", while an empty one gives no extension.
            return Path.Combine(Path.GetTempPath(), (prefix ?? string.Empty) + Guid.NewGuid() + (extensions ?? ".tmp"));
        }

        public static string GetTempFileName(string prefix)
        {
            return Path.Combine(Path.GetTempPath(), (prefix ?? string.Empty) + Guid.NewGuid());
        }


        /// <summary>
        /// Returns full path for a given target directory and path, unless the relative path gets you outta there.
        /// </summary>
        /// <param name="targetDirectory">Target directory</param>
        /// <param name="path">Relative path</param>
        /// <returns>Full path</returns>
        public static string RestrainedCombinePath(string targetDirectory, string path)
        {
            // Both paths are made full first, so '..' steps are resolved before the check;
            // Path.Combine returns a rooted path argument unchanged, and that path is checked the
            // same way.
            var fullTargetDir = Path.GetFullPath(targetDirectory);
            var fullPath = Path.GetFullPath(Path.Combine(fullTargetDir, path));
            // The prefix ends in a separator, so a sibling such as C:\data2 does not pass for the
            // target C:\data; the target itself is accepted through the equality check. For the
            // target C:\data and the path ..\etc, the full path is C:\etc and SecurityException is
            // thrown.
            var targetPrefix = fullTargetDir.EndsWith(Path.DirectorySeparatorChar.ToString(), StringComparison.Ordinal)
                ? fullTargetDir
                : fullTargetDir + Path.DirectorySeparatorChar;
            if (!fullPath.StartsWith(targetPrefix, StringComparison.OrdinalIgnoreCase)
                && !string.Equals(fullPath, fullTargetDir, StringComparison.OrdinalIgnoreCase))
            {
                throw new SecurityException(string.Format(CultureInfo.InvariantCulture, "You are not allowed to access: {0}.", fullPath));
            }
            return fullPath;
        }

    }
}
