/*
 * Keeps items in a SortedSet, so Dequeue returns and removes the smallest item according to the
 * given comparer or the default ordering.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace update.Lib.Collections
{
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix")]
    public class PriorityQueue<T> : ICollection, IEnumerable<T>
    {
        private readonly SortedSet<T> _items = new SortedSet<T>();

        public PriorityQueue() { _items = new SortedSet<T>(); }

        public PriorityQueue(IComparer<T> comparer) { _items = new SortedSet<T>(comparer); }

        /// <summary>
        /// SortedSet.Add ignores an item that compares equal to one already queued, so of two items
        /// with equal priority only the first is kept.
        /// </summary>
        public void Enqueue(T item) { _items.Add(item); }

        public T Dequeue()
        {
            // An empty queue throws here, before First() could fail on an empty sequence.
            if (_items.Count <= 0)
                throw new InvalidOperationException(
                    "'Dequeue' must not be called on an empty queue!");
            // First() yields the minimum: with 5, 2 and 9 enqueued as ints, Dequeue returns 2,
            // then 5.
            var item = _items.First();
            _items.Remove(item);
            return item;
        }

        IEnumerator IEnumerable.GetEnumerator() { return _items.GetEnumerator(); }

        public void CopyTo(Array array, int index) { ((ICollection)_items).CopyTo(array, index); }

        public void CopyTo(T[] array, int index) { _items.CopyTo(array, index); }

        public int Count { get { return _items.Count; } }

        public object SyncRoot { get { return ((ICollection)_items).SyncRoot; } }

        public bool IsSynchronized { get { return ((ICollection)_items).IsSynchronized; } }
        public IEnumerator<T> GetEnumerator() { return _items.GetEnumerator(); }
    }
}
