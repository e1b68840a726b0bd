/*
 * Keeps an ordered list of field IDs to output. The list may hold duplicates added through Add and
 * Insert, while Include adds an ID only if it is absent. IDs can also be added by field name,
 * resolved through the schema of the info area given to the constructor; without one, name-based
 * adds throw.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using update.Crm.Contracts.InfoAreaServices;

namespace update.Crm.InfoAreaServices
{
    public class OutputFieldsCollection : IOutputFieldsCollection
    {
        private readonly IInfoAreaService _infoArea;
        private readonly List<int> _fields = new List<int>();

        public OutputFieldsCollection()
        {
        }

        public OutputFieldsCollection(IInfoAreaService infoArea)
        {
            _infoArea = infoArea;
        }

        /// <summary>
        /// AddRange rejects a null fieldIds with ArgumentNullException.
        /// </summary>
        public OutputFieldsCollection(IInfoAreaService infoArea, IEnumerable<int> fieldIds)
        {
            this._infoArea = infoArea;
            this._fields.AddRange(fieldIds);
        }

        public int Count
        {
            get { return _fields.Count; }
        }

        public void Clear()
        {
            _fields.Clear();
        }

        public void Add(params int[] fieldIds)
        {
            if (fieldIds == null)
            {
                throw new ArgumentNullException("fieldIds");
            }

            _fields.AddRange(fieldIds);
        }

        public void Add(IEnumerable<int> fieldIds)
        {
            if (fieldIds == null)
            {
                throw new ArgumentNullException("fieldIds");
            }

            _fields.AddRange(fieldIds);
        }

        /// <summary>
        /// Names are resolved through the schema and added one at a time, in the order given.
        /// </summary>
        public void Add(params string[] fieldNames)
        {
            if (fieldNames == null)
            {
                throw new ArgumentNullException("fieldNames");
            }

            if (_infoArea == null)
            {
                throw new InvalidOperationException("If you want to set output fields using their field names, you will have to provide an argument of type IInfoAreaService in the constructor of OutputFields.");
            }

            foreach (string fieldName in fieldNames)
            {
                _fields.Add(_infoArea.Schema.ToFieldId(fieldName));
            }
        }

        /// <summary>
        /// The index may range from 0 to Count; Insert(0, 5, 9) on [1] gives [5, 9, 1].
        /// </summary>
        public void Insert(int index, params int[] fieldIds)
        {
            if (fieldIds == null)
            {
                throw new ArgumentNullException("fieldIds");
            }

            _fields.InsertRange(index, fieldIds);
        }

        /// <summary>
        /// Linear scan over the enumerator, so each call costs time proportional to Count.
        /// </summary>
        public bool Contains(int fieldId)
        {
            foreach (int currentFieldId in this)
            {
                if (currentFieldId == fieldId)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Calls the params int overload, which appends at the end: Include(4) on [4, 7] leaves it
        /// unchanged, and Include(8) gives [4, 7, 8].
        /// </summary>
        public void Include(int fieldId)
        {
            if (Contains(fieldId)) return;

            Add(fieldId);
        }

        #region IEnumerable<int> Members

        public IEnumerator<int> GetEnumerator()
        {
            return _fields.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _fields.GetEnumerator();
        }

        #endregion

        /// <summary>
        /// Returns the first position of the ID, or -1 when it is absent.
        /// </summary>
        public int IndexOf(int fieldId)
        {
            return _fields.IndexOf(fieldId);
        }

        /// <summary>
        /// Joins the IDs with commas and no spaces, so [4, 12, 7] gives "4,12,7" and an empty list
        /// gives an empty string.
        /// </summary>
        public override String ToString()
        {
            var sb = new StringBuilder();
            bool isFirst = true;

            foreach (var fid in _fields)
            {
                if (isFirst)
                {
                    isFirst = false;
                }
                else
                {
                    sb.Append(',');
                }

                sb.Append(fid.ToString(CultureInfo.CurrentCulture));
            }

            return sb.ToString();
        }
    }
}
