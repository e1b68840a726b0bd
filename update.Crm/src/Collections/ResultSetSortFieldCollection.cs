/*
 * Keeps an ordered list of sort fields of type T and exposes list-style add, insert, remove, index
 * and enumerate operations over it. ToString joins the fields' text with commas. Clone creates a
 * new collection and fills it through BuildClone with a clone of each field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using update.Crm.Contracts.Collections;
using update.Lib.Extensions;

namespace update.Crm.Collections
{
    public partial class ResultSetSortFieldCollection<T> : 
        IResultSetSortFieldCollection<T> where T : IResultSetSortField
    {
        /// <summary>
        /// Insertion order is kept; Add appends and Insert places a field before the one at the
        /// given index.
        /// </summary>
        private readonly List<T> _fields = 
            new List<T>();

        public int Count
        {
            get { return _fields.Count; }
        }

        /// <summary>
        /// Read-only access; an index outside 0..Count-1 throws from the underlying List.
        /// </summary>
        public T this[int index]
        {
            get { return _fields[index]; }
        }

        public void Clear()
        {
            _fields.Clear();
        }

        public void Add(T sortField)
        {
            _fields.Add(sortField);
        }

        public void Insert(int index, T sortField)
        {
            _fields.Insert(index, sortField);
        }

        /// <summary>
        /// Removes only the first match under T's default equality, and does nothing if the field
        /// is absent.
        /// </summary>
        public void Remove(T sortField)
        {
            _fields.Remove(sortField);
        }

        public void RemoveAt(int index)
        {
            _fields.RemoveAt(index);
        }

        public int IndexOf(T sortField)
        {
            return _fields.IndexOf(sortField);
        }

        public IEnumerator<T> GetEnumerator()
        {
            return _fields.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return _fields.GetEnumerator();
        }

        /// <summary>
        /// Joins the fields' ToString values with commas.
        /// </summary>
        public override string ToString()
        {
            return this.Select(f => f.ToString()).Join(',');
        }

        /// <summary>
        /// Copying the fields into the clone is left to BuildClone.
        /// </summary>
        public virtual object Clone()
        {
            // The new collection is always of this base type, even when Clone runs on a derived
            // instance.
            var clone = new ResultSetSortFieldCollection<T>();
            BuildClone(clone);
            return clone;
        }

        /// <summary>
        /// Adds a clone of each field to the given collection.
        /// </summary>
        protected void BuildClone(ResultSetSortFieldCollection<T> clone)
        {
            foreach (var field in _fields)
            {
                // The cast assumes each field's Clone returns a T; any other type throws
                // InvalidCastException.
                clone.Add((T)field.Clone());
            }
        }
    }
}
