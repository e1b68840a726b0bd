/*
 * Turns the Input option into a list of paths. A wildcard pattern is listed in its own directory,
 * and a directory is listed with the default pattern. Anything else is returned as a single path
 * without checking that it exists.
 */
using System;
using System.Collections.Generic;
using System.IO;


namespace update.Crypto
{
    internal static class Tools
    {
        private static readonly char[] _wildcardCharacters = { '*', '?' };
        
        public static IList<string> GetInputFiles(CryptoCommandLineOptions options, string defaultPattern)
        {
            var pattern = options.Input;
            if (string.IsNullOrEmpty(pattern))
            {
                pattern = defaultPattern;
            }
            string[] inputFiles;
            if (pattern.IndexOfAny(_wildcardCharacters) >= 0)
            {
                // A pattern without a folder part, such as "*.xml", is searched in the current
                // directory; "C:\in\*.xml" searches "C:\in" for "*.xml".
                var parentDir = Path.GetDirectoryName(pattern);
                if (string.IsNullOrEmpty(parentDir))
                {
                    parentDir = Environment.CurrentDirectory;
                }
                var filePattern = Path.GetFileName(pattern) ?? defaultPattern;
                inputFiles = Directory.GetFiles(parentDir, filePattern);
            }
            else if (Directory.Exists(pattern))
            {
                inputFiles = Directory.GetFiles(pattern, defaultPattern);
            }
            else
            {
                inputFiles = new[] 
                { 
                    pattern
                };
            }
            return inputFiles;
        }
    }
}
