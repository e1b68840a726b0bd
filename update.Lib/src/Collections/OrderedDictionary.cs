/*
 * Keeps a dictionary for lookups and a list of keys for order. Every member that adds or removes
 * changes both, so the list holds each key of the dictionary exactly once. Lookups go through the
 * dictionary, while enumeration, copying, Values and the int indexer walk the key list and fetch
 * each value.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using update.Lib.Contracts.Collections;

namespace update.Lib.Collections
{
    /// <summary>
    /// A dictionary that enumerates its entries in the order they were added.
    /// </summary>
    public class OrderedDictionary<TKey, TValue> : IOrderedDictionary<TKey, TValue>
    {
        private readonly Dictionary<TKey, TValue> _values = new Dictionary<TKey, TValue>();
        private readonly List<TKey> _keys = new List<TKey>();

        public TValue this[TKey key]
        {
            get { return _values[key]; }
            set
            {
                // Only a new key is appended; assigning to an existing key keeps its original
                // position.
                if (!_values.ContainsKey(key)) _keys.Add(key);
                _values[key] = value;
            }
        }

        /// <summary>
        /// The value at the position in the order of adding.
        /// </summary>
        public TValue this[int index]
        {
            // Index is a position in the key list; out of range throws
            // ArgumentOutOfRangeException, and the setter can only replace an existing value.
            get { return _values[_keys[index]]; }
            set { _values[_keys[index]] = value; }
        }

        public ICollection<TKey> Keys
        {
            get { return _keys.AsReadOnly(); }
        }

        public ICollection<TValue> Values
        {
            // A snapshot in key order, not a live view like Keys.
            get { return _keys.Select(k => _values[k]).ToList(); }
        }

        public int Count
        {
            get { return _keys.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public void Add(TKey key, TValue value)
        {
            // The dictionary add comes first, so a duplicate key throws ArgumentException before
            // the key list changes.
            _values.Add(key, value);
            _keys.Add(key);
        }

        public void Add(KeyValuePair<TKey, TValue> item)
        {
            Add(item.Key, item.Value);
        }

        public void Clear()
        {
            _values.Clear();
            _keys.Clear();
        }

        public bool Contains(KeyValuePair<TKey, TValue> item)
        {
            return ((ICollection<KeyValuePair<TKey, TValue>>)_values).Contains(item);
        }

        public bool ContainsKey(TKey key)
        {
            return _values.ContainsKey(key);
        }

        public void CopyTo(KeyValuePair<TKey, TValue>[] array, int arrayIndex)
        {
            _keys.Select(k => new KeyValuePair<TKey, TValue>(k, _values[k])).ToList().CopyTo(array, arrayIndex);
        }

        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
        {
            // Lazy: adding or removing keys while enumerating throws InvalidOperationException,
            // but assigning to an existing key does not.
            return _keys.Select(k => new KeyValuePair<TKey, TValue>(k, _values[k])).GetEnumerator();
        }

        public bool Remove(TKey key)
        {
            // Returns false at once for an absent key; the list removal is a linear scan.
            return _values.Remove(key) && _keys.Remove(key);
        }

        public bool Remove(KeyValuePair<TKey, TValue> item)
        {
            // Removes only when the stored value also equals the pair's value.
            return Contains(item) && Remove(item.Key);
        }

        public bool TryGetValue(TKey key, out TValue value)
        {
            return _values.TryGetValue(key, out value);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}

namespace update.Lib.Collections
{
    /// <summary>
    /// A dictionary that keeps the order in which its entries were added.
    /// </summary>
    public class OrderPreservingDictionary<TKey, TValue> : OrderedDictionary<TKey, TValue>
    {
    }
}
