/*
 * Checks whether a StringBuilder begins with a given string by comparing characters one by one,
 * ordinally, without copying the builder to a string.
 */
using System.Text;

namespace update.Lib.Web.Json {
    internal static class StringBuilderExtensions {
        public static bool StartsWith(this StringBuilder sb, string value) {
            // A null or empty builder gives false, even for an empty value. value must not be
            // null.
            if (sb == null || sb.Length <= 0) {
                return false;
            }
            if (value.Length > sb.Length) {
                return false;
            }

            for (var i = 0; i < value.Length; i++) {
                if (sb[i] != value[i]) {
                    return false;
                }
            }
            return true;
        }
    }
}
