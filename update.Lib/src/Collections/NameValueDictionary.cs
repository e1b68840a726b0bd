/*
 * Presents a NameValueCollection as a string-to-object dictionary, reading and writing straight
 * through to the wrapped collection, so changes made on either side appear on the other. Values
 * cross the boundary as strings: Add and the setter cast to string, and lookups treat a null value
 * as an absent key. Keys and Values return fresh views over the same collection; they reject
 * changes and walk the collection by position.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using update.Lib.Contracts.Annotations;

namespace update.Lib.Collections
{
  /// <summary>
  /// Implementation of a dictionary on top of a NameValueCollection (needed for ASP.NET).
  /// </summary>
  public class NameValueDictionary : IDictionary<string, object>
  {
    #region IContainer Members

    private readonly NameValueCollection _collection;

    /// <summary>
    /// The collection is held by reference, not copied.
    /// </summary>
    public NameValueDictionary([NotNull] NameValueCollection collection)
    {
      if (collection == null)
      {
        throw new ArgumentNullException("collection");
      }
      _collection = collection;
    }
    #endregion

    #region IEnumerable<KeyValuePair<string,object>> Members

    IEnumerator IEnumerable.GetEnumerator()
    {
      return GetEnumerator();
    }

    /// <summary>
    /// Each key is paired with the collection's value for it; for a key added several times,
    /// NameValueCollection returns its values joined with commas.
    /// </summary>
    public IEnumerator<KeyValuePair<string, object>> GetEnumerator()
    {
      foreach (string key in _collection.Keys)
      {
        yield return new KeyValuePair<string,object>(key, _collection[key]);
      }
    }

    #endregion

    #region ICollection<KeyValuePair<string,object>> Members

    public void Add(KeyValuePair<string, object> item)
    {
      Add(item.Key, item.Value);
    }

    public void Clear()
    {
      _collection.Clear();
    }

    /// <summary>
    /// A value that is not a string becomes null and never matches, and a missing key gives false.
    /// </summary>
    public bool Contains(KeyValuePair<string, object> item)
    {
      var value = item.Value as string;
      string current = _collection[item.Key];
      return current == null ? false : current == value;
    }

    /// <summary>
    /// Pairs the key and value at each position i; an array that is too short raises
    /// IndexOutOfRangeException from the assignment.
    /// </summary>
    public void CopyTo(KeyValuePair<string, object>[] array, int arrayIndex)
    {
      for (int i = 0; i < _collection.Count; i++)
      {
        array[i + arrayIndex] = new KeyValuePair<string,object>(_collection.Keys[i], _collection[i]);
      }
    }

    /// <summary>
    /// Removes by key only, ignoring the value, and reports success by comparing Count before and
    /// after.
    /// </summary>
    public bool Remove(KeyValuePair<string, object> item)
    {
      int count = _collection.Count;
      _collection.Remove(item.Key);
      return _collection.Count != count;
    }

    public int Count
    {
      get { return _collection.Count; }
    }

    public bool IsReadOnly
    {
      get { return true; }
    }

    #endregion

    #region IDictionary<string,object> Members

    /// <summary>
    /// A key stored with a null value reads as absent here and in TryGetValue.
    /// </summary>
    public bool ContainsKey(string key)
    {
      return _collection[key] != null;
    }

    /// <summary>
    /// Rejects an existing key instead of appending a second value as NameValueCollection.Add
    /// would; a value that is not a string throws InvalidCastException from the cast.
    /// </summary>
    public void Add(string key, object value)
    {
      if (ContainsKey(key))
      {
        throw new ArgumentException("Duplicate key in dictionary.");
      }
      _collection.Add(key, (string)value);
    }

    public bool Remove(string key)
    {
      var count = _collection.Count;
      _collection.Remove(key);
      return _collection.Count != count;
    }

    public bool TryGetValue(string key, out object value)
    {
      value = _collection[key];
      return value != null;
    }

    /// <summary>
    /// Getting a missing key throws ArgumentOutOfRangeException; setting replaces all existing
    /// values for the key.
    /// </summary>
    public object this[string key]
    {
      get
      {
        object value;
        if (!TryGetValue(key, out value))
        {
          throw new ArgumentOutOfRangeException("key", "The requested key is not part of the dictionary.");
        }
        return value;
      }
      set { _collection[key] = (string)value; }
    }

    /// <summary>
    /// Each call builds a new view, which reads the live collection, so later changes show in it.
    /// </summary>
    public ICollection<string> Keys
    {
      get { return new KeyCollection(this); }
    }

    public ICollection<object> Values
    {
      get { return new ValueCollection(this); }
    }

    #endregion

    /// <summary>
    /// Key view whose Add, Clear and Remove throw NotSupportedException.
    /// </summary>
    private class KeyCollection : ICollection<string>
    {
      private readonly NameValueDictionary _dictionary;

      public KeyCollection(NameValueDictionary dictionary)
      {
        _dictionary = dictionary;
      }

      #region IEnumerable<string> Members

      IEnumerator IEnumerable.GetEnumerator()
      {
        return GetEnumerator();
      }

      public IEnumerator<string> GetEnumerator()
      {
        // NameValueCollection keys are untyped, hence the Cast to string.
        return _dictionary._collection.Keys.Cast<string>().GetEnumerator();
      }

      #endregion

      #region ICollection<string> Members

      public void Add(string item)
      {
        throw new NotSupportedException();
      }

      public void Clear()
      {
        throw new NotSupportedException();
      }

      public bool Contains(string item)
      {
        return _dictionary.ContainsKey(item);
      }

      public void CopyTo(string[] array, int arrayIndex)
      {
        var collection = _dictionary._collection.Keys;
        for (int i = 0; i < collection.Count; i++)
        {
          array[i + arrayIndex] = collection[i];
        }
      }

      public bool Remove(string item)
      {
        throw new NotSupportedException();
      }

      public int Count
      {
        get { return _dictionary.Count; }
      }

      public bool IsReadOnly
      {
        get { return true; }
      }

      #endregion
    }

    /// <summary>
    /// Value view, positionally aligned with the keys, whose Add, Clear and Remove throw
    /// NotSupportedException.
    /// </summary>
    private class ValueCollection : ICollection<object>
    {
      private readonly NameValueDictionary _dictionary;

      public ValueCollection(NameValueDictionary dictionary)
      {
        _dictionary = dictionary;
      }

      #region IEnumerable<object> Members

      IEnumerator IEnumerable.GetEnumerator()
      {
        return GetEnumerator();
      }

      public IEnumerator<object> GetEnumerator()
      {
        var col = _dictionary._collection;
        for (int i = 0; i < col.Count; i++)
        {
          yield return col[i];
        }
      }
      #endregion

      #region ICollection<object> Members

      public void Add(object item)
      {
        throw new NotSupportedException();
      }

      public void Clear()
      {
        throw new NotSupportedException();
      }

      /// <summary>
      /// Items that are not strings cannot match; stored values are compared by string equality one
      /// position at a time.
      /// </summary>
      public bool Contains(object item)
      {
        var value = item as string;
        if (value == null)
        {
          return false;
        }
        var col = _dictionary._collection;
        for (int i = 0; i < col.Count; i++)
        {
          if (col[i] == value)
          {
            return true;
          }
        }
        return false;
      }

      /// <summary>
      /// Copies values by position from arrayIndex onward; a target that is too short raises
      /// IndexOutOfRangeException.
      /// </summary>
      public void CopyTo(object[] array, int arrayIndex)
      {
        var col = _dictionary._collection;
        for (int i = 0; i < col.Count; i++)
        {
          array[i + arrayIndex] = col[i];
        }
      }

      public bool Remove(object item)
      {
        throw new NotSupportedException();
      }

      public int Count
      {
        get { return _dictionary.Count; }
      }

      public bool IsReadOnly
      {
        get { return true; }
      }
      #endregion
    }
  }
}
