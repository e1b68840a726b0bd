/*
 * Holds one catalog's values in the order they were added and finds them by numeric code, by text
 * or display text, or by external key. Values come in only through Add, and Count and the lookups
 * treat a collection with nothing added as empty. The first code or external-key lookup on more
 * than ten values builds an index dictionary, and later lookups of that kind use it. Shorter
 * lists, and every text lookup, are searched by walking the list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using update.Crm.Contracts;
using update.Crm.Contracts.Catalogs;
using update.Lib.Contracts;

namespace update.Crm.Catalogs
{
    internal sealed class CatalogValueCollection : ICatalogValueCollection
    {
        #region members - fields

        private readonly ICatalog _catalog;
        /// <summary>
        /// Stays null until the first Add or the first enumeration creates it.
        /// </summary>
        private IList<ICatalogValue> _values;

        // for higher performance, ensures lazy dictionary creation :
        private IDictionary<int, ICatalogValue> _valuesByCode;
        /// <summary>
        /// Both index dictionaries stay null until a lookup runs on a list longer than the
        /// threshold.
        /// </summary>
        private IDictionary<string, ICatalogValue> _valuesByExternalKey;
        /// <summary>
        /// With 10 values, lookups scan the list on every call; with 11, the first lookup builds
        /// the index.
        /// </summary>
        private const int DictionaryCreateThreshold = 10;

        #endregion

        public CatalogValueCollection(ICatalog catalog)
        {
            if (catalog == null)
                throw new ArgumentNullException("catalog");

            _catalog = catalog;
        }

        public ICatalog Catalog
        {
            get { return _catalog; }
        }

        public int Count
        {
            get 
            {
                if (_values == null)
                    return 0;

                return _values.Count;
            }
        }

        /// <summary>
        /// Calls TryFromCode and turns a miss into an ArgumentException that names the code.
        /// </summary>
        public ICatalogValue FromCode(int catalogCode)
        {
            ICatalogValue catalogValue;
            if (!TryFromCode(catalogCode, out catalogValue))
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "The numeric code {0} is not defined in this catalog.", catalogCode));

            return catalogValue;
        }

        public bool TryFromCode(int catalogCode, out ICatalogValue catalogValueFound)
        {
            catalogValueFound = null;

            if (_values == null)  // in case nothing was added
                return false;

            #region create dictionary if appropriate

            // The index is built from the list as it is at the moment of this call.
            if ((_valuesByCode == null) && (_values.Count > DictionaryCreateThreshold))  // only create dictionary if list is non-trivial in length
                CreateDictionaryByCode();

            #endregion

            #region try to look up value from dictionary

            if (_valuesByCode != null)  // dictionary was created
            {
                // Once the index exists, only it answers; the list is not searched again.
                return _valuesByCode.TryGetValue(catalogCode, out catalogValueFound);
            }

            #region search through list sequentially (list is probably short)

            // If two values share a code, this scan returns the earliest one, while the index
            // keeps the latest.
            catalogValueFound = _values.FirstOrDefault(v => v.Code == catalogCode);
            return catalogValueFound != null;

            #endregion

            #endregion
        }

        public ICatalogValue FromText(string catalogText)
        {
            if (catalogText == null) throw new ArgumentNullException("catalogText");

            ICatalogValue catalogValue;
            if (!TryFromText(catalogText, out catalogValue))
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "The text value '{0}' is not defined in this catalog.", catalogText));

            return catalogValue;
        }

        /// <summary>
        /// Returns false for a null text, where FromText throws ArgumentNullException.
        /// </summary>
        public bool ContainsText(string catalogText)
        {
            ICatalogValue catalogValue;
            return TryFromText(catalogText, out catalogValue);
        }

        public bool TryFromExternalKey(string externalKey, out ICatalogValue catalogValueFound)
        {
            catalogValueFound = null;

            // A null or empty key never matches, just as the index leaves out values that have no
            // external key.
            if (string.IsNullOrEmpty(externalKey))
                return false;

            if (_values == null)  // in case nothing was added
                return false;

            #region create dictionary if appropriate

            if ((_valuesByExternalKey == null) && (_values.Count > DictionaryCreateThreshold))  // only create dictionary if list is non-trivial in length
                CreateDictionaryByExternalKey();

            #endregion

            #region try to look up value from dictionary

            if (_valuesByExternalKey != null)  // dictionary was created
            {
                return _valuesByExternalKey.TryGetValue(externalKey, out catalogValueFound);
            }

            #region search through list sequentially (list is probably short)

            // The string == here compares ordinally, like the StringComparer.Ordinal used by the
            // index, so both paths give the same matches.
            catalogValueFound = _values.FirstOrDefault(v => v.ExternalKey == externalKey);
            return catalogValueFound != null;

            #endregion

            #endregion
        }

        public ICatalogValue FromExternalKey(string externalKey)
        {
            ICatalogValue catalogValue;
            if (!TryFromExternalKey(externalKey, out catalogValue))
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "The external key '{0}' is not defined in this catalog.", externalKey));

            return catalogValue;
        }

        /// <summary>
        /// Creates an empty list so the enumerator is never null; Count still reports 0.
        /// </summary>
        public IEnumerator<ICatalogValue> GetEnumerator()
        {
            if (_values == null)
                _values = new List<ICatalogValue>();

            return _values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            if (_values == null)
                _values = new List<ICatalogValue>();

            return _values.GetEnumerator();
        }

        #region methods

        /// <summary>
        /// Always scans the list and never builds an index; the comparison is ordinal and
        /// case-sensitive.
        /// </summary>
        public bool TryFromText(string catalogText, out ICatalogValue catalogValueFound)
        {
            catalogValueFound = null;

            if (catalogText == null)
                return false;

            // Make compare with both text and display text

            if (_values == null)
                return false;

            // Each value is tested against both Text and DisplayText, and the first value in list
            // order that matches either one is returned.
            foreach (var catalogValue in _values)
                if ((catalogValue.Text == catalogText) || (catalogValue.DisplayText == catalogText))
                {
                    catalogValueFound = catalogValue;
                    return true;
                }

            return false;
        }

        internal void Add(ICatalogValue catalogValue)
        {
            if (catalogValue == null)
                throw new ArgumentNullException("catalogValue");

            if (_values == null)
                _values = new List<ICatalogValue>();

            // Add does not touch an index that already exists.
            _values.Add(catalogValue);
        }

        private void CreateDictionaryByCode()
        {
            _valuesByCode = new Dictionary<int, ICatalogValue>();

            if (_values == null)
                return;

            foreach (ICatalogValue catalogValue in _values)
                _valuesByCode[catalogValue.Code] = catalogValue;
        }

        private void CreateDictionaryByExternalKey()
        {
            // Ordinal comparison keeps keys that differ only in case as separate entries.
            _valuesByExternalKey = new Dictionary<string, ICatalogValue>(StringComparer.Ordinal);

            if (_values == null)
                return;

            foreach (ICatalogValue catalogValue in _values)
                if (!string.IsNullOrEmpty(catalogValue.ExternalKey))
                    _valuesByExternalKey[catalogValue.ExternalKey] = catalogValue;
        }

        #endregion
    }
}
