/*
 * Presents an existing generic list as read-only. Counts, lookups, copying and enumeration are
 * passed to the wrapped list, and every member that would change contents throws
 * NotSupportedException with no condition. The wrapper holds a reference rather than a copy, so
 * edits made through the original list show up here.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace update.Lib.Collections
{
    [SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix", Justification = "It IS derived from IList ...")]
    public class ReadOnlyList<T> : IList<T>
    {
        private readonly IList<T> _underlying;

        public ReadOnlyList(IList<T> list)
        {
            // Rejecting null here lets every later member forward to the wrapped list without its
            // own check.
            if (list == null)
                throw new ArgumentNullException("list");

            _underlying = list;
        }

        /// <summary>
        /// True because no member of this wrapper can add or remove items, though the wrapped list
        /// may still change size through other references.
        /// </summary>
        public bool IsFixedSize
        {
            get { return true; }
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            // Writes into the caller's array from the wrapped list; the wrapped list itself is
            // untouched, so this is allowed.
            _underlying.CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get
            {
                return _underlying.Count;
            }
        }

        public T this[int index]
        {
            get
            {
                return _underlying[index];
            }
            // The setter exists because IList requires one, and it always throws.
            set
            {
                throw new NotSupportedException("This collection is read only and can not be modified");
            }
        }

        public void Add(T item)
        {
            throw new NotSupportedException("This collection is read only and can not be modified");
        }

        public void Clear()
        {
            throw new NotSupportedException("This collection is read only and can not be modified");
        }

        public bool Contains(T item)
        {
            return _underlying.Contains(item);
        }


        public int IndexOf(T item)
        {
            return _underlying.IndexOf(item);
        }

        public void Insert(int index, T item)
        {
            throw new NotSupportedException("This collection is read only and can not be modified");
        }

        public bool Remove(T item)
        {
            throw new NotSupportedException("This collection is read only and can not be modified");
        }

        public void RemoveAt(int index)
        {
            throw new NotSupportedException("This collection is read only and can not be modified");
        }

        public bool IsReadOnly
        {
            get { return true; }
        }

        public IEnumerator<T> GetEnumerator()
        {
            return _underlying.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return _underlying.GetEnumerator();
        }
    
    }
}
