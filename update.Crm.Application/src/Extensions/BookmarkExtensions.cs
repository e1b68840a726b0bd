/*
 * Reorders a bookmark collection in place by name, then owner user name, then last write time,
 * then absolute URI. SortByName copies the items into a SortedList keyed by a private comparer,
 * clears the collection and then re-adds the sorted keys.
 */
using update.Crm.Contracts;
using System;
using System.Collections.Generic;

namespace update.Crm.Extensions
{
    public static class BookmarkExtensions
    {
        private static readonly BookmarkByNameComparer _compareByName = new BookmarkByNameComparer();

        static public void SortByName(this ICollection<IBookmark> bookmarks)
        {
            var sorted = new SortedList<IBookmark, IBookmark>(_compareByName);
            foreach (var bookmark in bookmarks)
            {
                // SortedList.Add throws when the comparer returns 0 against an existing key or
                // when the key is null. Two bookmarks equal on all four criteria, the same
                // bookmark added twice, or a null entry therefore make the sort throw.
                sorted.Add(bookmark, bookmark);
            }
            // Clear runs only after every item has gone into the sorted list, so a failing Add
            // leaves the input collection as it was.
            bookmarks.Clear();
            foreach (var bookmark in sorted.Keys)
            {
                bookmarks.Add(bookmark);
            }
        }

        private class BookmarkByNameComparer : IComparer<IBookmark>
        {
            /// <summary>
            /// Null sorts before any bookmark. Each tie falls through to the next key, so two
            /// bookmarks named "Report" with the same owner are ordered by the earlier
            /// LastWriteTime first.
            /// </summary>
            public int Compare(IBookmark x, IBookmark y)
            {
                if (x == null && y == null)
                    return 0;
                if (x == null)
                    return -1;
                if (y == null)
                    return 1;
                var result = String.Compare(x.Name, y.Name, StringComparison.CurrentCulture);
                if (result != 0)
                    return result;
                result = String.Compare(x.OwnerUserName, y.OwnerUserName, StringComparison.CurrentCulture);
                if (result != 0)
                    return result;
                result = DateTime.Compare(x.LastWriteTime, y.LastWriteTime);
                if (result != 0)
                    return result;
                return Uri.Compare(x.Uri, y.Uri, UriComponents.AbsoluteUri, UriFormat.SafeUnescaped, StringComparison.OrdinalIgnoreCase);
            }
        }
    }
}
