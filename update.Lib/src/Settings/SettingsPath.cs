/*
 * Joins and splits slash-separated settings paths that may carry a colon-terminated schema prefix.
 */
namespace update.Lib.Settings
{
    public static class SettingsPath
    {
        public const char SectionSeparatorChar = '/';
        public const char SchemaSeparatorChar = ':';

        public static string Combine(string path1, string path2)
        {
            return path1 + SectionSeparatorChar + path2;
        }

        public static string GetName(string path)
        {
            // GetName("a/b/c") returns "c"; a path without a slash is returned whole.
            var index = path.LastIndexOf(SectionSeparatorChar);
            if (index < 0) return path;

            return path.Substring(index + 1);
        }

        public static string GetSection(string path)
        {
            var index = path.LastIndexOf(SectionSeparatorChar);
            // A slash at index 0, as in "/x", or no slash gives null; "a/b/c" gives "a/b".
            if (index <= 0) return null;

            return path.Substring(0, index);
        }
        
        public static string GetSchema(string path)
        {
            var index = path.IndexOf(SchemaSeparatorChar);
            if (index <= 0) return null;

            // The schema keeps its colon: "xs:a/b" gives "xs:".
            return path.Substring(0, index + 1);
        }
    }
}
