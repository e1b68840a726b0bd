using System;

namespace update.Lib
{
    /// <summary>
    /// Typed parsing of enum values.
    /// </summary>
    public static class Enum<T> where T : struct
    {
        public static T Parse(string value)
        {
            return Parse(value, false);
        }

        public static T Parse(string value, bool ignoreCase)
        {
            return (T)System.Enum.Parse(typeof(T), value, ignoreCase);
        }

        /// <summary>
        /// The parsed value, or <paramref name="defaultValue"/> for an empty or unknown text.
        /// </summary>
        public static T Parse(string value, T defaultValue)
        {
            T result;
            return TryParse(value, true, out result) ? result : defaultValue;
        }

        public static bool TryParse(string value, out T result)
        {
            return TryParse(value, false, out result);
        }

        public static bool TryParse(string value, bool ignoreCase, out T result)
        {
            return System.Enum.TryParse(value, ignoreCase, out result);
        }
    }
}
