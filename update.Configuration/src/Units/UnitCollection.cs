/*
 * Keeps the units of one configuration in an ordered list, tagged with a configuration id and a
 * unit type. Add and Insert reject any non-null unit whose type differs from the collection's,
 * unless the collection's type is Undefined; they throw InvalidOperationException. Every other
 * member passes straight through to the inner list, so order, index ranges and enumeration follow
 * List rules, and changing the collection while enumerating it throws.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using update.Configuration.Contracts;

namespace update.Configuration.Units
{
    
    
    /// <summary>
    /// List of units for one configuration, restricted to one unit type unless the type is
    /// Undefined.
    /// </summary>
    internal class UnitCollection: IUnitCollection<UnitBase>
    {
        private readonly List<UnitBase> _units = new List<UnitBase>();

        /// <summary>
        /// The configuration id is only stored; nothing here checks that added units belong to it.
        /// </summary>
        public UnitCollection(int configurationId, UnitType unitType)
        {
            ConfigurationId = configurationId;
            UnitType = unitType;
        }

        public int ConfigurationId { get; private set; }
        public UnitType UnitType { get; private set; }

        public IEnumerator<UnitBase> GetEnumerator()
        {
            return _units.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return _units.GetEnumerator();
        }

        #region CRUD

        /// <summary>
        /// A null sequence adds nothing. Each item goes through the single-item Add, so a
        /// wrong-typed item throws partway through and leaves the items before it in the
        /// collection.
        /// </summary>
        public void Add(IEnumerable<UnitBase> items)
        {
            if (items == null)
            {
                return;
            }
            foreach (var item in items)
            {
                Add(item);
            }
        }

        public void Add(UnitBase item)
        {
            // Null items pass the type check and are stored; an Undefined collection accepts any
            // type.
            if (item != null && UnitType != UnitType.Undefined && item.UnitType != UnitType)
            {
                throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, "You cannot add a unit of type '{0}' to a collection of type '{1}'.", item.UnitType, UnitType));
            }
            _units.Add(item);
        }

        public void Clear()
        {
            _units.Clear();
        }

        public bool Contains(UnitBase item)
        {
            return _units.Contains(item);
        }

        public void CopyTo(UnitBase[] array, int arrayIndex)
        {
            _units.CopyTo(array, arrayIndex);
        }

        public bool Remove(UnitBase item)
        {
            return _units.Remove(item);
        }

        public int Count
        {
            get { return _units.Count; }
        }
        
        public bool IsReadOnly
        {
            get { return false; }
        }

        public int IndexOf(UnitBase item)
        {
            return _units.IndexOf(item);
        }

        /// <summary>
        /// The type check runs before the index is used, so a wrong-typed item throws
        /// InvalidOperationException even when the index is also out of range. Valid indexes run
        /// from 0 to Count inclusive; Count appends.
        /// </summary>
        public void Insert(int index, UnitBase item)
        {
            if (item != null && UnitType != UnitType.Undefined && item.UnitType != UnitType)
            {
                throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, "You cannot insert a unit of type '{0}' to a collection of type '{1}'.", item.UnitType, UnitType));
            }
            _units.Insert(index, item);
        }

        /// <summary>
        /// RemoveAt shifts later units down by one, so indexes taken earlier from IndexOf no longer
        /// point to the same units.
        /// </summary>
        public void RemoveAt(int index)
        {
            _units.RemoveAt(index);
        }

        public UnitBase this[int index]
        {
            get { return _units[index]; }
            // The indexer setter skips the type check that Add and Insert apply.
            set { _units[index] = value; }
        }

        #endregion
    }
}
