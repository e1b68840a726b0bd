using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;

namespace update.Lib.Collections
{
  /// <summary>
  /// A set of index-based items. Add or remove items using the indexer.
  /// </summary>
  /// <typeparam name="T">The type of items the set holds.</typeparam>
  public sealed class IndexedSet<T> : ICloneable
    where T : class, ICloneable
  {
    /// <summary>
    /// The number of low index items.
    /// </summary>
    private const int NumberOfLowIndexItems = 200;

    /// <summary>
    /// Size of the low array, fixed at construction; indexes below it go to the array, all others
    /// to the sorted list.
    /// </summary>
    private readonly int _numberOfLowIndexItems;

    // The index of the high index items is not necessarily the key.
    private SortedList<int, T> _highItems;

    /// <summary>
    /// Number of non-null entries in the low array, kept in step by the setter so Count needs no
    /// scan.
    /// </summary>
    private int _lowCount;
    private T[] _lowItems;
    /// <summary>
    /// Highest low index ever set; Clear resets it, but setting null never lowers it.
    /// </summary>
    private int _maxLowIndex;

    /// <summary>
    /// Initializes a new instance of the <see cref="IndexedSet{T}"/> class.
    /// </summary>
    /// <param name="numberOfLowIndexItems">The number of items that are initialized right from the start.</param>
    public IndexedSet(int numberOfLowIndexItems = NumberOfLowIndexItems)
    {
      _numberOfLowIndexItems = numberOfLowIndexItems;
    }

    /// <summary>
    /// Gets the count.
    /// </summary>
    /// <value>The count.</value>
    public int Count
    {
      // Sums both parts; null slots are never counted because the setter only counts non-null
      // values.
      get
      {
        int count = _lowCount;
        if (_highItems != null)
        {
          count += _highItems.Count;
        }
        return count;
      }
    }

    /// <summary>
    /// Gets or sets the item with the specified index.
    /// </summary>
    public T this[int index]
    {
      get
      {
        // Negative indexes are rejected rather than treated as missing, so a read of -1 throws
        // instead of returning null.
        if (index < 0)
        {
          throw new ArgumentOutOfRangeException("index", string.Format(CultureInfo.InvariantCulture, "Invalid index '{0}'. Indexes must not be negative !", index));
        }

        // Check inside boundaries ?
        T result = null;

        // An index in range but never set returns null, the same as a removed item.
        if (index < _numberOfLowIndexItems)
        {
          if (_lowItems != null)
          {
            result = _lowItems[index];
          }
        }
        else if (_highItems != null)
        {
          _highItems.TryGetValue(index, out result);
        }

        return result;
      }
      set
      {
        if (index < 0)
        {
          throw new ArgumentOutOfRangeException("index", string.Format(CultureInfo.InvariantCulture, "Invalid index '{0}'. Indexes must not be negative !", index));
        }

        // Low index item ?
        if (index < _numberOfLowIndexItems)
        {
          if (_lowItems == null)
          {
            // The low array is allocated lazily on the first low write, so an empty set holds no
            // array.
            _lowItems = new T[_numberOfLowIndexItems];
          }

          // Only a null to non-null change raises the count and only the reverse lowers it;
          // replacing one item with another leaves it unchanged.
          if (_lowItems[index] == null && value != null)
          {
            _lowCount++;
          }
          else
          {
            if (_lowItems[index] != null && value == null)
            {
              _lowCount--;
            }
          }

          _lowItems[index] = value;

          if (index > _maxLowIndex)
          {
            _maxLowIndex = index;
          }
        }
        else
        {
          if (_highItems == null)
          {
            _highItems = new SortedList<int, T>();
          }

          // Setting null removes the key, so the sorted list never holds null values and its Count
          // matches the number of high items.
          if (value == null)
          {
            _highItems.Remove(index);
          }
          else
          {
            _highItems[index] = value;
          }
        }
      }
    }

    /// <summary>
    /// Gets the items.
    /// </summary>
    public IEnumerable<T> Items
    {
      get
      {
        if (_lowItems != null)
        {
          // Yields low items in index order, then high items in ascending key order, skipping
          // nulls; gaps in the indexes are not visible to callers.
          foreach (T item in _lowItems)
          {
            if (item != null)
            {
              yield return item;
            }
          }
        }

        // Is there more than the best ?
        if (_highItems != null)
        {
          foreach (T item in _highItems.Values)
          {
            if (item != null)
            {
              yield return item;
            }
          }
        }
      }
    }

    /// <summary>
    /// Removes everything from this set.
    /// </summary>
    public void Clear()
    {
      // Dropping both containers returns the set to its freshly constructed state; the next write
      // reallocates.
      _lowItems = null;
      _highItems = null;
      _lowCount = 0;
      _maxLowIndex = 0;
    }

    #region ICloneable Members

    /// <summary>
    /// Returns a clone of this instance.
    /// </summary>
    public object Clone()
    {
      // Deep copy: each item is cloned through ICloneable, so the clone shares no item instances
      // with this set.
      var clone = new IndexedSet<T>(_numberOfLowIndexItems);

      // Clone low array.
      if (_lowItems != null)
      {
        clone._lowItems = new T[_lowItems.Length];
        clone._lowCount = _lowCount;
        for (int i = 0; i < _lowItems.Length; i++)
        {
          clone._lowItems[i] = _lowItems[i] == null ? null : (T)_lowItems[i].Clone();
        }
      }
      clone._maxLowIndex = _maxLowIndex;

      // Clone high list.
      if (_highItems != null)
      {
        clone._highItems = new SortedList<int, T>();
        foreach (var kvp in _highItems)
        {
          // Values here are never null because the setter removes keys on null, so Clone is called
          // safely.
          clone._highItems.Add(kvp.Key, (T)kvp.Value.Clone());
        }
      }

      return clone;
    }
    #endregion
  }
}
