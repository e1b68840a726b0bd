/*
 * Wraps a dictionary so that each read runs under a shared reader lock and each change runs under
 * an exclusive writer lock. Both go through the ReadLocked/WriteLocked helpers, which release the
 * lock even when the delegate throws. Keys, Values and enumeration return copies taken under the
 * read lock, so callers can iterate while other threads change the dictionary, though they see a
 * snapshot. Dispose releases only the lock and leaves the wrapped dictionary alone.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using update.Lib.Contracts.Annotations;

namespace update.Lib.Collections
{
    /// <summary>
    /// A thread-safe generic dictionary.
    /// </summary>
    /// <typeparam name="TKey">The key type.</typeparam>
    /// <typeparam name="TValue">The value type.</typeparam>
    public sealed class LockedDictionary<TKey, TValue> : IDictionary<TKey, TValue>, IDisposable
    {
        private readonly IDictionary<TKey, TValue> _dictionary;
        /// <summary>
        /// The default no-recursion policy applies, so a delegate run inside a helper must not call
        /// back into this dictionary on the same thread, or entering the lock again throws
        /// LockRecursionException.
        /// </summary>
        private readonly ReaderWriterLockSlim _lock = new ReaderWriterLockSlim();

        /// <summary>
        /// Initializes a new instance of the <see cref="LockedDictionary{TKey,TValue}"/> class.
        /// </summary>
        public LockedDictionary()
        {
            _dictionary = new Dictionary<TKey, TValue>();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LockedDictionary{TKey,TValue}"/> class 
        /// that uses a specified comparer.
        /// </summary>
        /// <param name="comparer">The comparer to use.</param>
        public LockedDictionary(IEqualityComparer<TKey> comparer)
        {
            _dictionary = new Dictionary<TKey, TValue>(comparer);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LockedDictionary{TKey,TValue}"/> class that is wrapping
        /// another dictionary implementation.
        /// </summary>
        /// <param name="dictionary"></param>
        public LockedDictionary([NotNull] IDictionary<TKey, TValue> dictionary)
        {
            if (dictionary == null)
                throw new ArgumentNullException("dictionary");
            // The given instance is stored as is, so code that keeps its own reference to it can
            // change it without taking this lock.
            _dictionary = dictionary;
        }

        public TValue this[TKey key]
        {
            // A missing key throws from the inner dictionary (KeyNotFoundException for the default
            // Dictionary), and the finally in ReadLocked still releases the lock.
            get { return ReadLocked(() => _dictionary[key]); }
            // Adds the key or overwrites its value under the write lock.
            set { WriteLocked(() => (_dictionary[key] = value)); }
        }

        /// <summary>
        /// ToList copies the values while the lock is held, so the returned collection does not
        /// change when the dictionary does.
        /// </summary>
        public ICollection<TValue> Values { get { return ReadLocked(() => _dictionary.Values.ToList()); } }

        public ICollection<TKey> Keys { get { return ReadLocked(() => _dictionary.Keys.ToList()); } }

        public bool ContainsKey(TKey key) { return ReadLocked(() => _dictionary.ContainsKey(key)); }

        public bool Remove(TKey key) { return WriteLocked(() => _dictionary.Remove(key)); }

        public bool TryGetValue(TKey key, out TValue value)
        {
            // An out parameter cannot be captured by a lambda, so the value goes through this
            // local and is copied out after the lock is released.
            TValue temp;
            temp = default(TValue);
            bool result = ReadLocked(() => _dictionary.TryGetValue(key, out temp));
            value = temp;
            return result;
        }

        public void Add(TKey key, TValue value) { WriteLocked(() => _dictionary.Add(key, value)); }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }

        /// <summary>
        /// The enumerator walks a List snapshot, so entries added or removed after this call are
        /// not seen and iteration cannot fail on concurrent changes.
        /// </summary>
        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator() { return ReadLocked(() => _dictionary.ToList()).GetEnumerator(); }

        public void Add(KeyValuePair<TKey, TValue> item) { WriteLocked(() => _dictionary.Add(item)); }

        public void Clear() { WriteLocked(() => _dictionary.Clear()); }

        public bool Contains(KeyValuePair<TKey, TValue> item) { return ReadLocked(() => _dictionary.Contains(item)); }

        /// <summary>
        /// An exception from the inner CopyTo, such as one for a too-small array, propagates after
        /// the read lock is released.
        /// </summary>
        public void CopyTo(KeyValuePair<TKey, TValue>[] array, int arrayIndex) { ReadLocked(() => _dictionary.CopyTo(array, arrayIndex)); }

        public bool Remove(KeyValuePair<TKey, TValue> item) { return WriteLocked(() => _dictionary.Remove(item)); }

        public int Count { get { return ReadLocked(() => _dictionary.Count); } }

        public bool IsReadOnly { get { return _dictionary.IsReadOnly; } }

        public void Dispose()
        {
            _lock.Dispose();
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Each helper enters the lock before the try, so the finally only exits a lock that was
        /// actually entered.
        /// </summary>
        private void ReadLocked(Action action)
        {
            _lock.EnterReadLock();

            try
            {
                action();
            }
            finally
            {
                _lock.ExitReadLock();
            }
        }

        private T ReadLocked<T>(Func<T> func)
        {
            _lock.EnterReadLock();

            try
            {
                return func();
            }
            finally
            {
                _lock.ExitReadLock();
            }
        }

        private void WriteLocked(Action action)
        {
            _lock.EnterWriteLock();

            try
            {
                action();
            }
            finally
            {
                _lock.ExitWriteLock();
            }
        }

        private T WriteLocked<T>(Func<T> func)
        {
            _lock.EnterWriteLock();

            try
            {
                return func();
            }
            finally
            {
                _lock.ExitWriteLock();
            }
        }
    }
}
