namespace update.Configuration.Entities
{
    using System.Collections;
    using System.Linq;

    using update.Lib.ComponentModel;
    using update.Lib.Contracts.Annotations;
    using update.Lib.Extensions;

    using System;
    using System.Collections.Generic;

    /// <summary>
    /// A collection of fields. Delegates most methods to a list of fields.
    /// </summary>
    internal sealed class FieldCollection : IList<Field>, ICloneable
    {
        #region Fields

        /// <summary>
        /// Order matters: FromId relies on it in the enterprise version, and the other lookups
        /// return the first match.
        /// </summary>
        private readonly List<Field> _fields = new List<Field>();

        #endregion
        #region IList<Field> Implementation

        /// <summary>
        /// The non-generic enumerator is routed to the generic one so both iterate _fields.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Returns an enumerator that iterates through the collection.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.Collections.Generic.IEnumerator`1"/> that can be used to iterate through the collection.
        /// </returns>
        /// <filterpriority>1</filterpriority>
        public IEnumerator<Field> GetEnumerator()
        {
            return _fields.GetEnumerator();
        }

        /// <summary>
        /// Adds an item to the <see cref="T:System.Collections.Generic.ICollection`1"/>.
        /// </summary>
        /// <param name="item">The object to add to the <see cref="T:System.Collections.Generic.ICollection`1"/>.</param>
        public void Add(Field item)
        {
            // Appends to the end without checking for a duplicate Id or keeping the Id order.
            _fields.Add(item);
        }

        /// <summary>
        /// Removes all items from the <see cref="T:System.Collections.Generic.ICollection`1"/>.
        /// </summary>
        public void Clear()
        {
            _fields.Clear();
        }

        /// <summary>
        /// Determines whether the <see cref="T:System.Collections.Generic.ICollection`1"/> contains a specific value.
        /// </summary>
        /// <returns>
        /// true if <paramref name="item"/> is found in the <see cref="T:System.Collections.Generic.ICollection`1"/>; otherwise, false.
        /// </returns>
        /// <param name="item">The object to locate in the <see cref="T:System.Collections.Generic.ICollection`1"/>.</param>
        public bool Contains(Field item)
        {
            // Membership uses Field equality, not any of the Id lookups.
            return _fields.Contains(item);
        }

        /// <summary>
        /// Copies to.
        /// </summary>
        /// <param name="array">The array.</param>
        /// <param name="arrayIndex">Index of the array.</param>
        public void CopyTo(Field[] array, int arrayIndex)
        {
            // Copies in list order. The target array must have room from arrayIndex onward, or the
            // inner list throws.
            _fields.CopyTo(array, arrayIndex);
        }

        /// <summary>
        /// Removes the first occurrence of a specific object from the <see cref="T:System.Collections.Generic.ICollection`1"/>.
        /// </summary>
        /// <returns>
        /// true if <paramref name="item"/> was successfully removed from the <see cref="T:System.Collections.Generic.ICollection`1"/>; otherwise, false. This method also returns false if <paramref name="item"/> is not found in the original <see cref="T:System.Collections.Generic.ICollection`1"/>.
        /// </returns>
        /// <param name="item">The object to remove from the <see cref="T:System.Collections.Generic.ICollection`1"/>.</param>
        public bool Remove(Field item)
        {
            // Removing an element keeps the remaining elements in order, so a sorted list stays
            // sorted.
            return _fields.Remove(item);
        }

        /// <summary>
        /// Gets the number of elements contained in the <see cref="T:System.Collections.Generic.ICollection`1"/>.
        /// </summary>
        /// <returns>The number of elements contained in the <see cref="T:System.Collections.Generic.ICollection`1"/>.</returns>
        public int Count
        {
            get
            {
                return _fields.Count;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the <see cref="T:System.Collections.Generic.ICollection`1"/> is read-only.
        /// </summary>
        /// <returns>true if the <see cref="T:System.Collections.Generic.ICollection`1"/> is read-only; otherwise, false.</returns>
        public bool IsReadOnly
        {
            get
            {
                // The collection is always writable, so all IList mutators go straight to the
                // inner list.
                return false;
            }
        }

        /// <summary>
        /// Determines the index of a specific item in the <see cref="T:System.Collections.Generic.IList`1"/>.
        /// </summary>
        /// <returns>
        /// The index of <paramref name="item"/> if found in the list; otherwise, -1.
        /// </returns>
        /// <param name="item">The object to locate in the <see cref="T:System.Collections.Generic.IList`1"/>.</param>
        public int IndexOf(Field item)
        {
            // Uses Field equality and returns -1 when the item is not found.
            return _fields.IndexOf(item);
        }

        /// <summary>
        /// Inserts an item to the <see cref="T:System.Collections.Generic.IList`1"/> at the specified index.
        /// </summary>
        /// <param name="index">The zero-based index at which <paramref name="item"/> should be inserted.</param><param name="item">The object to insert into the <see cref="T:System.Collections.Generic.IList`1"/>.</param>
        public void Insert(int index, Field item)
        {
             // The item is placed at the given position with no re-sorting, which can break the
             // order FromId depends on.
             _fields.Insert(index, item);
        }

        /// <summary>
        /// Removes the <see cref="T:System.Collections.Generic.IList`1"/> item at the specified index.
        /// </summary>
        /// <param name="index">The zero-based index of the item to remove.</param>
        public void RemoveAt(int index)
        {
            // Shifts the later elements down by one, so any index held after this position becomes
            // stale.
            _fields.RemoveAt(index);
        }

        /// <summary>
        /// Gets or sets the element at the specified index.
        /// </summary>
        /// <returns>
        /// The element at the specified index.
        /// </returns>
        /// <param name="index">The zero-based index of the element to get or set.</param><exception cref="T:System.ArgumentOutOfRangeException">The <paramref name="index"/> is not a valid index in the <see cref="T:System.Collections.Generic.IList`1"/>.</exception><exception cref="T:System.NotSupportedException">The property is set and the <see cref="T:System.Collections.Generic.IList`1"/> is read-only.</exception>
        public Field this[int index]
        {
            get
            {
                return _fields[index];
            }
            set
            {
                // Replacing an element can also change the Id order that the enterprise FromId
                // search relies on.
                _fields[index] = value;
            }
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Gets a field with the specified extension id.
        /// </summary>
        /// <param name="fieldId">The field id.</param>
        /// <returns>
        /// The field with the specified extension id.
        /// </returns>
        [CanBeNull]
        public Field FromId(int fieldId)
        {
            // With the enterprise version, FromId binary-searches, so _fields must stay sorted by
            // ascending Id. Add and Insert do not enforce this, and an unsorted list can return
            // null for an Id that is present.
            if (Application.IsEnterpriseVersion)
            {
                // The comparer returns fieldId - f.Id: negative means search lower, positive means
                // search higher, zero is a hit. For example, fieldId 7 against Id 10 gives -3. Ids
                // far enough apart can overflow the subtraction and flip the sign.
                int index = _fields.BinarySearchIndexOf(f => fieldId - f.Id);

                if (index >= 0)
                {
                    return _fields[index];
                }

                return null;
            }

            // Otherwise a linear scan is used, which returns the first match when Ids repeat and
            // works on unsorted lists.
            return _fields.FirstOrDefault(f => f.Id == fieldId);
        }

        /// <summary>
        /// Gets a field with the specified crm extension id.
        /// </summary>
        /// <param name="crmFieldId">The crm field id.</param>
        /// <returns>
        /// The field with the specified crm extension id.
        /// </returns>
        [CanBeNull]
        public Field FromCrmId(int crmFieldId)
        {
            // Returns null when no field matches. When several fields share the CRM id, the first
            // one in list order is returned.
            return _fields.FirstOrDefault(f => f.CrmFieldId == crmFieldId);
        }

        /// <summary>
        /// Gets a field with the specified crm base  id.
        /// </summary>
        /// <param name="crmBaseFieldId">The crm base field id.</param>
        /// <returns>
        /// The field with the specified crm base id.
        /// </returns>
        [CanBeNull]
        public Field FromCrmBaseId(int crmBaseFieldId)
        {
            // Same rule as FromCrmId: the first match wins, and null means no match.
            return _fields.FirstOrDefault(f => f.CrmBaseFieldId == crmBaseFieldId);
        }

        #endregion

        #region Implementation of ICloneable

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>
        /// A new object that is a copy of this instance.
        /// </returns>
        public object Clone()
        {
            // The clone starts empty and is filled in the same order as the source.
            var clone = new FieldCollection();
            // Each Field is cloned, so changing a field in the copy does not touch the original.
            // The clone keeps the source order, so it stays sorted for FromId.
            foreach (var field in _fields)
            {
                // The cast assumes Field.Clone returns a Field; any other type throws
                // InvalidCastException.
                clone.Add((Field)field.Clone());
                
            }

            return clone;
        }

        #endregion
    }
}
