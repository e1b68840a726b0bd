using System.Collections.Generic;

namespace update.Lib.Collections
{
    /// <summary>
    /// Some methods for creating read-only lists.
    /// </summary>
    public static class ReadOnlyListTools
    {
        /// <summary>
        /// Returns a version wrapping the specified list that rejects all modification calls.
        /// </summary>
        /// <param name="list">The list to wrap.</param>
        /// <returns>A version wrapping the specified list that rejects all modification calls.</returns>
        public static ReadOnlyList<T> Create<T>(IList<T> list)
        {
            // Null is returned as null instead of throwing like the ReadOnlyList constructor, so
            // callers must check the result.
            if (list == null)
                return null;

            return new ReadOnlyList<T>(list);
        }
    }
}
