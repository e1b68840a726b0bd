using System.Text;

namespace update.Lib.Web.Css
{
    // These methods avoid the allocation of a string when calling ToString.
    // Note that (currently) the runtime's StringBuilder's do not have any constraints on the maximum capacity
    // so StartsWith and IsEqualTo do not need to worry about it.

    internal static class StringBuilderExtensions
    {
        /// <summary>Compares the string to <paramref name="value" />.</summary>
        /// <param name="sb">This instance.</param>
        /// <param name="value">The string to compare to.</param>
        /// <returns><c>true</c> if this instance is equal to <see name="value" />; otherwise, <c>false</c>.</returns>
        public static bool IsEqualTo(this StringBuilder sb, string value)
        {
            // The length check comes after the prefix check, so equality means the same prefix and
            // no extra characters.
            return StartsWith(sb, value) && sb.Length == value.Length;
        }

        /// <summary>Returns a value indicating whether the beginning of this instance matches the specified string.</summary>
        /// <param name="sb">This instance.</param>
        /// <param name="value">The string to look for.</param>
        /// <returns><c>true</c> if this instance starts with <paramref name="value" />; otherwise <c>false</c>.</returns>
        public static bool StartsWith(this StringBuilder sb, string value)
        {
            // A null or empty builder never matches, even if the value is empty.
            if (sb == null || sb.Length <= 0)
            {
                return false;
            }

            if (value.Length > sb.Length)
            {
                return false;
            }

            int length = value.Length;

            for (int index = 0; index < length; index++)
            {
                if (sb[index] != value[index])
                    return false;
            }

            return true;
        }
    }
}
