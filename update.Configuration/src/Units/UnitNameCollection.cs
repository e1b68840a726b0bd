/*
 * Holds a set of IUnitName values in which two entries count as equal when their unit type, name
 * and sub-name all match, regardless of which object instance they are. A HashSet does the
 * storage, using a private comparer for equality and hashing. Adding an equal item a second time
 * leaves the collection unchanged. The enumeration order is whatever order the HashSet yields.
 */
using System.Collections.Generic;
using update.Configuration.Contracts;
namespace update.Configuration.Units
{
    
    
    internal class UnitNameCollection: ICollection<IUnitName>
    {
        #region Construction

        public UnitNameCollection()
        {
        }

        #endregion

        #region Fields and Constants

        /// <summary>
        /// The comparer has no state, so one static instance is shared by every collection.
        /// </summary>
        private static readonly UnitNameComparer _comparer = new UnitNameComparer();

        private readonly HashSet<IUnitName> _items = new HashSet<IUnitName>(_comparer);

        #endregion

        #region ICollection<IUnitName> Members

        public void Add(IUnitName item)
        {
            // When an equal item is already present, the existing instance is kept and the new one
            // is dropped without any error.
            if (_items.Contains(item))
            {
                return;
            }
            _items.Add(item);
        }

        public void Clear()
        {
            _items.Clear();
        }

        public bool Contains(IUnitName item)
        {
            return _items.Contains(item);
        }

        public void CopyTo(IUnitName[] array, int arrayIndex)
        {
            _items.CopyTo(array, arrayIndex);
        }

        public bool Remove(IUnitName item)
        {
            return _items.Remove(item);
        }

        public int Count
        {
            get { return _items.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public IEnumerator<IUnitName> GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        #endregion

        #region Private Classes

        private class UnitNameComparer : IEqualityComparer<IUnitName>
        {
            /// <summary>
            /// The strings are compared with string.Compare, which is culture-sensitive and
            /// case-sensitive. Two null names count as equal, but a null sub-name and an empty
            /// sub-name do not.
            /// </summary>
            public bool Equals(IUnitName x, IUnitName y)
            {
                // Quick drop out when not the same type
                if (x.UnitType != y.UnitType)
                {
                    return false;
                }
                if (string.Compare(x.UnitName, y.UnitName) != 0)
                {
                    return false;
                }
                if (string.Compare(x.UnitSubName, y.UnitSubName) != 0)
                {
                    return false;
                }
                return true;
            }

            public int GetHashCode(IUnitName obj)
            {
                // The hash is the type hash plus 337 times the name hash, where a null name counts
                // as 0. For example, a type hash of 2 and a name hash of 10 give 3372.
                var ret = obj.UnitType.GetHashCode() + 337 * (obj.UnitName == null ? 0 : obj.UnitName.GetHashCode());
                // A null or empty sub-name adds nothing to the hash. Such items can therefore
                // share a bucket with items whose names match, and Equals then tells them apart.
                if (!string.IsNullOrEmpty(obj.UnitSubName))
                {
                    ret += obj.UnitSubName.GetHashCode() * 159;
                }
                return ret;
            }
        }

        #endregion
    }
}
