/*
 * Wraps another generic dictionary and passes every lookup to it. Each call that would change the
 * contents first checks IsReadOnly and throws NotSupportedException while it is true. The
 * constructor sets that flag, but its public setter lets a holder switch it off and write through.
 * Nothing is copied except by Keys and Values, so changes made directly to the wrapped dictionary
 * show through the wrapper.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace update.Lib.Collections
{
    public class ReadOnlyDictionary<TKey, TValue> : IDictionary<TKey, TValue>
    {
        private readonly IDictionary<TKey, TValue> _underlying;

        public ReadOnlyDictionary(IDictionary<TKey, TValue> underlying)
        {
            _underlying = underlying;

            // Starts locked; the flag only governs writes made through this wrapper, not the
            // wrapped dictionary itself.
            IsReadOnly = true;
        }

        public bool ContainsKey(TKey key)
        {
            return _underlying.ContainsKey(key);
        }

        public void Add(TKey key, TValue value)
        {
            if (IsReadOnly)
            {
                throw new NotSupportedException();
            }

            _underlying.Add(key, value);
        }

        public bool Remove(TKey key)
        {
            if (IsReadOnly)
            {
                throw new NotSupportedException();
            }

            return _underlying.Remove(key);
        }

        public bool TryGetValue(TKey key, out TValue value)
        {
            return _underlying.TryGetValue(key, out value);
        }

        public TValue this[TKey key]
        {
            get { return _underlying[key]; }
            set
            {
                if (IsReadOnly)
                {
                    throw new NotSupportedException();
                }

                _underlying[key] = value;
            }
        }

        public ICollection<TKey> Keys
        {
            // Copies the keys into a new list on each call, so the result is a snapshot that
            // ignores later changes and rejects edits; Values below does the same.
            get { return new ReadOnlyCollection<TKey>(new List<TKey>(_underlying.Keys)); }
        }

        public ICollection<TValue> Values
        {
            get { return new ReadOnlyCollection<TValue>(new List<TValue>(_underlying.Values)); }
        }

        public void Add(KeyValuePair<TKey, TValue> item)
        {
            if (IsReadOnly)
            {
                throw new NotSupportedException();
            }
            _underlying.Add(item);
        }

        public void Clear()
        {
            if (IsReadOnly)
            {
                throw new NotSupportedException();
            }

            _underlying.Clear();
        }

        public bool Contains(KeyValuePair<TKey, TValue> item)
        {
            return _underlying.Contains(item);
        }

        public void CopyTo(KeyValuePair<TKey, TValue>[] array, int arrayIndex)
        {
            _underlying.CopyTo(array, arrayIndex);
        }

        public bool Remove(KeyValuePair<TKey, TValue> item)
        {
            if (IsReadOnly)
            {
                throw new NotSupportedException();
            }

            return _underlying.Remove(item);
        }

        public int Count
        {
            get { return _underlying.Count; }
        }

        /// <summary>
        /// Settable from outside, so read-only is only the starting state: setting false lets Add,
        /// Remove, Clear and the indexer setter reach the wrapped dictionary.
        /// </summary>
        public bool IsReadOnly { get; set; }

        IEnumerator<KeyValuePair<TKey, TValue>> IEnumerable<KeyValuePair<TKey, TValue>>.GetEnumerator()
        {
            return _underlying.GetEnumerator();
        }

        public IEnumerator GetEnumerator()
        {
            return _underlying.GetEnumerator();
        }
        /// <summary>
        /// Returns this same object typed as the interface, so callers still go through the
        /// read-only checks.
        /// </summary>
        public IDictionary<TKey, TValue> AsIDictionary()
        {
            return this;
        }
    }
}
