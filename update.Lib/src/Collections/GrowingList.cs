/*
 * A list of references whose positions may have gaps. Indexes below a fixed threshold live in an
 * array allocated on first use, and indexes at or above it live in a sorted list keyed by index.
 * The indexer stores and clears every item and keeps the counters that Add, RemoveAt and Count
 * rely on. Enumeration yields only non-null items, array slots first and then high keys in order,
 * so the positions used by IndexOf, Remove and CopyTo are ranks among stored items.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;

namespace update.Lib.Collections
{
  /// <summary>
  /// Has two parts, one with the first X items in an array and then all the rest in a dictionary.
  /// Optimized for sequential access up to X.
  /// </summary>
  [SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix", Justification = "This IS an IList.")]
  public class GrowingList<T> : IList<T>, IList, ICloneable where T : class
  {
    /// <summary>
    /// With the default of 10, index 9 goes into the array and index 10 into the sorted list.
    /// </summary>
    private readonly int _numberOfLowIndexItems;

    // The index of the high index items is not necessarily the key.
    private SortedList<int, T> _highIndexItems;

    /// <summary>
    /// Number of non-null array slots, maintained by the indexer setter.
    /// </summary>
    private int _lowIndexCount;
    private T[] _lowIndexItems;
    /// <summary>
    /// Highest array index set, lowered by RemoveAt. It starts at 0, so it cannot tell "index 0
    /// set" from "nothing set", which is why Add also checks _lowIndexCount.
    /// </summary>
    private int _maxLowIndex;

    /// <summary>
    /// Initializes a new instance of the <see cref="GrowingList{T}"/> class.
    /// </summary>
    public GrowingList() : this(10)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="GrowingList{T}"/> class.
    /// </summary>
    /// <param name="numberOfLowIndexItems">The number of low index items.</param>
    public GrowingList(int numberOfLowIndexItems)
    {
      _numberOfLowIndexItems = numberOfLowIndexItems;
    }

    #region ICloneable Members

    /// <summary>
    /// Returns a clone of this instance.
    /// </summary>
    public object Clone()
    {
      // A shallow copy: the array and the sorted list are duplicated, but the items are shared
      // with the original.
      var gl = new GrowingList<T>(_numberOfLowIndexItems);

      if (_lowIndexItems != null)
      {
        gl._lowIndexItems = (T[])_lowIndexItems.Clone();
      }

      gl._lowIndexCount = _lowIndexCount;
      gl._maxLowIndex = _maxLowIndex;

      if (_highIndexItems != null)
      {
        gl._highIndexItems = new SortedList<int, T>(_highIndexItems);
      }

      return gl;
    }
    #endregion

    #region Implementation of IEnumerable<T>

    /// <summary>
    /// Null slots are skipped, so gaps left by the indexer never appear.
    /// </summary>
    public IEnumerator<T> GetEnumerator()
    {
      if (_lowIndexItems != null)
        foreach (T t in _lowIndexItems)
          if (t != null)
            yield return t;

      if (_highIndexItems != null)
        foreach (var t in _highIndexItems.Values)
          if (t != null)
            yield return t;
    }

    #endregion

    #region Implementation of IEnumerable

    IEnumerator IEnumerable.GetEnumerator()
    {
      return GetEnumerator();
    }
    #endregion

    #region Implementation of ICollection<T>

    public void Add(T item)
    {
      // Appends after the highest index set, so with gaps no existing item is overwritten.
      if (_highIndexItems != null && _highIndexItems.Count > 0)
      {
        // One past the largest key; for example, keys 10 and 15 put the new item at 16.
        this[_highIndexItems.Keys[_highIndexItems.Count - 1] + 1] = item;
      }
      else
      {
        // An empty array starts at 0. Otherwise the item goes one past _maxLowIndex, which can
        // reach the threshold and so land in the sorted list.
        this[_lowIndexCount == 0 ? 0 : _maxLowIndex + 1] = item;
      }
    }

    /// <summary>
    /// The array is dropped and reallocated on the next low write, while the sorted list is emptied
    /// but kept.
    /// </summary>
    public void Clear()
    {
      _maxLowIndex = 0;
      _lowIndexCount = 0;
      _lowIndexItems = null;
      if (_highIndexItems != null)
      {
        _highIndexItems.Clear();
      }
    }

    public bool Contains(T item)
    {
      return IndexOf(item) >= 0;
    }

    /// <summary>
    /// Copies in enumeration order and stops when the target is full instead of throwing.
    /// </summary>
    public void CopyTo(T[] array, int arrayIndex)
    {
      foreach (var item in this)
      {
        if (arrayIndex >= array.Length)
        {
          break;
        }
        array[arrayIndex++] = item;
      }
    }

    public bool Remove(T item)
    {
      int i = IndexOf(item);
      if (i < 0)
      {
        return false;
      }
      RemoveAt(i);
      return true;
    }

    public int Count
    {
      get
      {
        int previous = _lowIndexCount;
        if (_highIndexItems != null)
        {
          previous += _highIndexItems.Count;
        }
        return previous;
      }
    }

    public bool IsReadOnly
    {
      get { return false; }
    }

    #endregion

    #region Implementation of IList<T>

    /// <summary>
    /// Matches by reference, not Equals. The returned rank equals the indexer index only when
    /// stored items fill indexes 0 upward without gaps.
    /// </summary>
    public int IndexOf(T item)
    {
      int i = 0;
      foreach (var check in this)
      {
        if (ReferenceEquals(check, item))
        {
          return i;
        }
        i++;
      }
      return -1;
    }

    public void Insert(int index, T item)
    {
      throw new NotSupportedException("Inserting is not supported by this array.");
    }

    /// <summary>
    /// Within the array, later slots shift down by one; for example, removing index 1 from items at
    /// 0, 1 and 2 moves the old 2 to 1 and sets _maxLowIndex to 1. Higher indexes remove only that
    /// key, and later keys do not shift.
    /// </summary>
    public void RemoveAt(int index)
    {
      if (index < 0)
      {
        throw new ArgumentOutOfRangeException("index");
      }
      if (index <= _maxLowIndex && _lowIndexItems != null)
      {
        for (int i = index; i < _maxLowIndex; i++)
        {
          _lowIndexItems[i] = _lowIndexItems[i + 1];
        }
        _lowIndexItems[_maxLowIndex] = null;
        _maxLowIndex--;
        _lowIndexCount--;
      }
      else
      {
        _highIndexItems.Remove(index);
      }
    }

    /// <summary>
    /// Reading an unset index returns null; only a negative index throws.
    /// </summary>
    public T this[int index]
    {
      get
      {
        if (index < 0)
        {
          throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Invalid index '{0}'. The index must not be negative !", index));
        }

        T result = null;

        if (index < _numberOfLowIndexItems)
        {
          if (_lowIndexItems != null)
          {
            result = _lowIndexItems[index];
          }
        }
        else if (_highIndexItems != null)
        {
          _highIndexItems.TryGetValue(index, out result);
        }

        return result;
      }
      set
      {
        if (index < 0)
        {
          throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Invalid index '{0}'. The index must not be negative !", index));
        }

        if (index < _numberOfLowIndexItems)
        {
          if (_lowIndexItems == null)
          {
            // Allocated at the full threshold size on the first low write.
            _lowIndexItems = new T[_numberOfLowIndexItems];
          }

          // The count changes only when a slot switches between null and non-null, so overwriting
          // an item or clearing an empty slot leaves it unchanged.
          if (_lowIndexItems[index] == null && value != null)
          {
            _lowIndexCount++;
          }
          else
            if (_lowIndexItems[index] != null && value == null)
            {
              _lowIndexCount--;
            }

          _lowIndexItems[index] = value;

          if (index > _maxLowIndex)
          {
            _maxLowIndex = index;
          }
        }
        else
        {
          if (_highIndexItems == null)
          {
            _highIndexItems = new SortedList<int, T>();
          }

          // Null removes the key, so the sorted list never holds nulls and its Count equals the
          // number of high items.
          if (value == null)
          {
            _highIndexItems.Remove(index);
          }
          else
          {
            _highIndexItems[index] = value;
          }
        }
      }
    }

    #endregion

    #region Implementation of ICollection

    /// <summary>
    /// Same truncating copy as the generic CopyTo, using SetValue so the target can be an array of
    /// any element type.
    /// </summary>
    void ICollection.CopyTo(Array array, int index)
    {
      foreach (var item in this)
      {
        if (index >= array.Length)
        {
          break;
        }
        array.SetValue(item, index++);
      }
    }

    public object SyncRoot
    {
      get { return this; }
    }

    public bool IsSynchronized
    {
      get { return false; }
    }

    #endregion

    #region Implementation of IList

    /// <summary>
    /// Returns the new Count, not the position Add chose; a value that is not a T throws
    /// InvalidCastException.
    /// </summary>
    int IList.Add(object value)
    {
      Add((T)value);
      return Count;
    }

    bool IList.Contains(object value)
    {
      return Contains((T)value);
    }

    int IList.IndexOf(object value)
    {
      return IndexOf((T)value);
    }

    void IList.Insert(int index, object value)
    {
      Insert(index, (T)value);
    }

    /// <summary>
    /// Ignores the result of the typed Remove, so a missing item has no effect.
    /// </summary>
    public void Remove(object value)
    {
      Remove((T)value);
    }

    object IList.this[int index]
    {
      get { return this[index]; }
      set { this[index] = (T)value; }
    }

    public bool IsFixedSize
    {
      get { return false; }
    }
    #endregion
  }
}
