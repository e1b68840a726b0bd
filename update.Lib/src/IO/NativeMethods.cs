using System;
using System.IO;
using System.Text;

namespace update.Lib.IO
{
    /// <summary>
    /// Reads INI files the way the Windows profile API does, in managed code so it also runs where
    /// there is no kernel32.
    /// </summary>
    internal static class NativeMethods
    {
        /// <summary>
        /// Copies the value of <paramref name="key"/> in [<paramref name="section"/>] (names compared
        /// without case) into <paramref name="returnedString"/>, cut to <paramref name="size"/> - 1
        /// characters; the default when the file, section or key is missing. Returns the length copied.
        /// </summary>
        public static int GetPrivateProfileString(string section, string key, string defaultValue, StringBuilder returnedString, int size, string fileName)
        {
            var value = defaultValue ?? string.Empty;

            if (File.Exists(fileName))
            {
                string current = null;
                foreach (var rawLine in File.ReadAllLines(fileName))
                {
                    var line = rawLine.Trim();
                    if (line.StartsWith("[", StringComparison.Ordinal) && line.EndsWith("]", StringComparison.Ordinal))
                    {
                        current = line.Substring(1, line.Length - 2).Trim();
                        continue;
                    }

                    var equals = line.IndexOf('=');
                    if (equals > 0 && string.Equals(current, section, StringComparison.OrdinalIgnoreCase)
                        && string.Equals(line.Substring(0, equals).Trim(), key, StringComparison.OrdinalIgnoreCase))
                    {
                        value = line.Substring(equals + 1).Trim();
                        break;
                    }
                }
            }

            if (value.Length > size - 1) value = value.Substring(0, Math.Max(0, size - 1));
            returnedString.Length = 0;
            returnedString.Append(value);
            return value.Length;
        }
    }
}
