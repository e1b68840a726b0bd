using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using update.Crm.Contracts.Data;
using update.Crm.Extensions;

namespace update.Crm.Data
{
    /// <summary>Contains a set of <see cref="IQueryField">IQueryField</see> objects.</summary>
    public sealed class QueryOutputFieldCollection : IQueryOutputFieldCollection, ICloneable
    {

        #region Public Properties
        /// <summary>Gets a value indicating the number of fields within this collection.</summary>
        /// <value>The number of fields within this collection.</value>
        public int Count => _fields.Count;

        /// <summary>Gets the element at the specified index.</summary>
        /// <param name="index">The zero-based index of the element to get.</param>
        /// <returns>Resulting <see cref="IQueryField">IQueryField</see> object.</returns>
        public IQueryField this[int index] => _fields[index];
        #endregion Public Properties

        #region Public Methods
        /// <summary>Clears the whole collection.</summary>
        public void Clear()
        {
            // Removes the field references only. The removed fields themselves are left unchanged.
            _fields.Clear();
        }

        /// <summary>Adds a new element to this collection.</summary>
        /// <param name="field">The <see cref="IQueryField">IQueryField</see> object to add.</param>
        public void Add(IQueryField field)
        {
            // Null entries are rejected so that ToString and Clone can dereference every element.
            if (field == null)
                throw new ArgumentNullException(nameof(field));
            _fields.Add(field);
        }

        /// <summary>Inserts a new element at the specified index.</summary>
        /// <param name="index">The zero-based index at which <paramref name="field"/> should be inserted.</param>
        /// <param name="field">The <see cref="IQueryField"/> object to insert.</param>
        public void Insert(int index, IQueryField field)
        {
            if(field == null)
                throw new ArgumentNullException(nameof(field));
            // The index follows List<T>.Insert: any value from 0 to Count is allowed, and anything
            // else throws ArgumentOutOfRangeException.
            _fields.Insert(index, field);
        }

        /// <summary>Removes an element from this collection.</summary>
        /// <param name="field">The <see cref="IQueryField">IQueryField</see> object to remove.</param>
        public void Remove(IQueryField field)
        {
            // Removes the first match using the fields' equality. A field that is not present is
            // ignored silently.
            _fields.Remove(field);
        }

        /// <summary>Determines the index of a specific item in this collection.</summary>
        /// <param name="field">The <see cref="IQueryField">IQueryField</see> object to locate in the collection.</param>
        /// <returns>The index of item if found in the list; otherwise, -1.</returns>
        public int IndexOf(IQueryField field)
        {
            return _fields.IndexOf(field);
        }
        #region IEnumerable
        /// <summary>Enumerates all <see cref="IQueryField">IQueryField</see> elements.</summary>
        /// <returns>An enumerator for this collection.</returns>
        public IEnumerator<IQueryField> GetEnumerator()
        {
            // Hands out the list enumerator directly, so changing the collection while enumerating
            // throws InvalidOperationException.
            return _fields.GetEnumerator();
        }

        /// <summary>Enumerates all elements within this collection.</summary>
        /// <returns>An enumerator for the collection.</returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return _fields.GetEnumerator();
        }
        #endregion IEnumerable
        #region Object
        /// <summary>Converts the value of this collection to its equivalent string representation.</summary>
        /// <returns>String representation of the value of this collection.</returns>
        public override string ToString()
        {
            // Joins each field's string form with commas. An empty collection gives an empty
            // string.
            StringBuilder sb = new StringBuilder();
            bool first = true;
            foreach (IQueryField field in _fields)
            {
                if (first)
                    first = false;
                else
                    sb.Append(',');
                sb.Append(field);
            }
            return sb.ToString();
        }
        #endregion Object

        #endregion Public Methods

        #region Private Data
        readonly List<IQueryField> _fields = new List<IQueryField>();
        #endregion Private Data

        #region ICloneable Members

        /// <summary>
        /// Deep copy: each field is cloned, so changing an alias in the copy does not affect this
        /// collection.
        /// </summary>
        public object Clone()
        {
            QueryOutputFieldCollection coll = new QueryOutputFieldCollection();
            coll.Clear();
            foreach (IQueryField field in _fields)
            {
                coll.Add((IQueryField)field.Clone());
            }
            return coll;
        }

        #endregion
    }
}
