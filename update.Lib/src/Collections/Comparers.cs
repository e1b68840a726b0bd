/*
 * Builds a comparer that orders items by a string derived from each one, with default-valued items
 * compared as null strings.
 */
using System;
using System.Collections.Generic;

namespace update.Lib.Collections
{
    public static class Comparers
    {
        public static IComparer<T> Create<T>(Func<T, string> mapper,
            StringComparison comparison = StringComparison.Ordinal)
        {
            return new DelegateComparer<T>((item1, item2) =>
            {
                // A default item (null for reference types) never reaches mapper, and
                // string.Compare sorts null before any string.
                var m1 = EqualityComparer<T>.Default.Equals(item1, default(T)) ? null : mapper(item1);
                var m2 = EqualityComparer<T>.Default.Equals(item2, default(T)) ? null : mapper(item2);
                return string.Compare(m1, m2, comparison);
            });
        }
    }
}
