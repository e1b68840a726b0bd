/*
 * Holds a catalog's values in list order and keeps lazily built lookup indexes (by id, external
 * key, CRM code, and per-parent sub-collections) in step with every list change, so that incoming
 * values can be matched to existing ones. Each index stays null until its property is first read,
 * and is then built from the current list. Add, Insert, Remove, RemoveAt, the indexer and Clear
 * all go through OnAdd and OnRemove, which update only the indexes already built and report the
 * change to the owning Catalog. The catalog's current sync mode decides whether matching uses the
 * external key, the CRM code or the default text. Changing a stored value's CrmCode or ExternalKey
 * directly would leave the indexes stale, so UpdateValue does that and reindexes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using update.Configuration.Contracts;
using update.Configuration.Contracts.Maintenance;
using update.Lib.Contracts.Annotations;
using CrmCatalogValue = update.Configuration.Contracts.Maintenance.CatalogValue;

namespace update.Configuration.Entities
{
    internal sealed class CatalogValueCollection : IList<CatalogValue>
    {
        private readonly Catalog _catalog;
        private readonly IList<CatalogValue> _values = new List<CatalogValue>();
        private readonly int _parentId;
        private IDictionary<int, CatalogValue> _valueById;
        private IDictionary<int, CatalogValueCollection> _valuesByParentId;
        private IDictionary<string, CatalogValue> _valuesByExternalKey;
        private IDictionary<int, CatalogValue> _valuesByCrmCode;

        /// <summary>
        /// Always throws, so every usable instance has a non-null catalog.
        /// </summary>
        public CatalogValueCollection()
        {
            throw new InvalidOperationException("The parameterless constructor is only required for serialization. It must not be used!");
        }

        public CatalogValueCollection(Catalog catalog)
            : this(catalog, -1)
        {
        }

        /// <summary>
        /// The public constructor passes -1 for a top-level collection; GetValuesForParentId uses
        /// this one to build sub-collections for a positive parent id.
        /// </summary>
        private CatalogValueCollection(Catalog catalog, int parentId)
        {
            if (catalog == null) throw new ArgumentNullException("catalog");

            _catalog = catalog;
            _parentId = parentId;
        }

        public Catalog Catalog
        {
            get { return _catalog; }
        }

        public int ParentId
        {
            get { return _parentId; }
        }

        /// <summary>
        /// Negative ids are left out. If two values share an id, the later one in list order wins.
        /// </summary>
        private IDictionary<int, CatalogValue> ById
        {
            get
            {
                var idDictionary = _valueById;
                if (idDictionary == null)
                {
                    idDictionary = new Dictionary<int, CatalogValue>();
                    foreach (var val in this)
                    {
                        if (val.Id >= 0)
                        {
                            idDictionary[val.Id] = val;
                        }
                    }
                    _valueById = idDictionary;
                }
                return idDictionary;
            }
        }

        /// <summary>
        /// Keys are compared ordinally, so "A1" and "a1" are different entries; null and empty keys
        /// are skipped, and for duplicates the later value wins.
        /// </summary>
        private IDictionary<string, CatalogValue> ByExternalKey
        {
            get
            {
                var valuesByExternalKey = _valuesByExternalKey;
                if (valuesByExternalKey == null)
                {
                    valuesByExternalKey = new Dictionary<string, CatalogValue>(StringComparer.Ordinal);
                    foreach (var val in this)
                    {
                        if (String.IsNullOrEmpty(val.ExternalKey))
                            continue;
                        valuesByExternalKey[val.ExternalKey] = val;
                    }
                    _valuesByExternalKey = valuesByExternalKey;
                }
                return valuesByExternalKey;
            }
        }

        /// <summary>
        /// Every value is indexed, whatever its code; if two values share code 5, the later one in
        /// the list is the one returned for 5.
        /// </summary>
        private IDictionary<int, CatalogValue> ByCrmCode
        {
            get
            {
                var valuesByCrmCode = _valuesByCrmCode;
                if (valuesByCrmCode == null)
                {
                    valuesByCrmCode = new Dictionary<int, CatalogValue>();
                    foreach (var val in this)
                    {
                        valuesByCrmCode[val.CrmCode] = val;
                    }
                    _valuesByCrmCode = valuesByCrmCode;
                }
                return valuesByCrmCode;
            }
        }

        /// <summary>
        /// Starts empty and gets one sub-collection per parent id, added the first time
        /// GetValuesForParentId asks for that id.
        /// </summary>
        private IDictionary<int, CatalogValueCollection> ByParentId
        {
            get { return _valuesByParentId ?? (_valuesByParentId = new Dictionary<int, CatalogValueCollection>()); }
        }

        [CanBeNull]
        public CatalogValue FromCrmCode(int crmCode)
        {
            CatalogValue result;
            return ByCrmCode.TryGetValue(crmCode, out result) ? result : null;
        }

        /// <summary>
        /// Looks only among values whose ParentId equals parentValueId, using that parent's own
        /// cached sub-collection; throws for a parent id of zero or less.
        /// </summary>
        [CanBeNull]
        public CatalogValue FromCrmCode(int crmCode, int parentValueId)
        {
            return GetValuesForParentId(parentValueId).FromCrmCode(crmCode);
        }

        [CanBeNull]
        public CatalogValue FromExternalKey(string externalKey)
        {
            if (String.IsNullOrEmpty(externalKey))
                return null;
            CatalogValue result;
            return ByExternalKey.TryGetValue(externalKey, out result) ? result : null;
        }

        /// <summary>
        /// With a parent, a value under that parent with the same tenant and exactly equal default
        /// text is preferred; if none exists, any value with that tenant and text is taken. For
        /// example, text "Red" under parent 7 returns the child of 7 before a "Red" under parent 9.
        /// </summary>
        [CanBeNull]
        private CatalogValue FromText(string text, int tenantNo, [CanBeNull] CatalogValue parentValue)
        {
            if (parentValue != null)
            {
                return this.FirstOrDefault(v => v.ParentId == parentValue.Id && v.TenantNo == tenantNo
                                                && String.CompareOrdinal(v.DefaultText, text) == 0)
                       ?? this.FirstOrDefault(v => v.TenantNo == tenantNo
                                                   && String.CompareOrdinal(v.DefaultText, text) == 0);
            }
            return this.FirstOrDefault(v => v.TenantNo == tenantNo && String.CompareOrdinal(v.DefaultText, text) == 0);
        }

        /// <summary>
        /// Whether a value counts as already present depends on the sync mode, so the same value
        /// can be rejected in one mode and added in another.
        /// </summary>
        public bool TryAdd(CatalogValue value)
        {
            if (value == null)
                throw new ArgumentNullException("value");
            if (Match(value) != null)
                return false;
            Add(value);
            return true;
        }

        /// <summary>
        /// The parent value only matters in text mode; the key and CRM code lookups ignore it.
        /// </summary>
        [CanBeNull]
        public CatalogValue Match(CrmCatalogValue crmValue, CatalogValue parentValue)
        {
            if (crmValue == null)
                return null;
            switch (Catalog.CurrentSyncMode)
            {
                case CatalogSyncMode.ExternalKey: return FromExternalKey(crmValue.ExternalKey);
                case CatalogSyncMode.CrmKey: return FromCrmCode(crmValue.Code);
                default: return FromText(crmValue.DefaultText, crmValue.TenantNo, parentValue);
            }
        }

        /// <summary>
        /// In ExternalKey mode only the key is tried. Otherwise an id above zero is looked up
        /// first, then the CRM code or, in text mode, the tenant and text with no parent
        /// preference.
        /// </summary>
        [CanBeNull]
        public CatalogValue Match(CatalogValue value)
        {
            if (value == null)
                return null;
            var mode = Catalog.CurrentSyncMode;
            if (mode == CatalogSyncMode.ExternalKey)
                return FromExternalKey(value.ExternalKey);
            CatalogValue valueById;
            if (value.Id > 0 && ById.TryGetValue(value.Id, out valueById))
                return valueById;
            if (mode == CatalogSyncMode.CrmKey)
                return FromCrmCode(value.CrmCode);
            return FromText(value.DefaultText, value.TenantNo, null);
        }

        /// <summary>
        /// Both arguments are dereferenced, so neither may be null. Each old index entry is removed
        /// before the field changes, and the new one is added after it. A CRM code change also
        /// drops the cached sub-collection for the value's parent so that it is rebuilt with the
        /// new code. The text fields are copied without reindexing because text matching scans the
        /// list.
        /// </summary>
        public void UpdateValue(CatalogValue value, CrmCatalogValue crmValue)
        {
            if (value.CrmCode != crmValue.Code)
            {
                ByCrmCode.Remove(value.CrmCode);
                value.CrmCode = crmValue.Code;
                ByCrmCode[value.CrmCode] = value;
                if (_valuesByParentId != null)
                    _valuesByParentId.Remove(value.ParentId);
            }

            if (value.ExternalKey != crmValue.ExternalKey)
            {
                if (!String.IsNullOrEmpty(value.ExternalKey))
                    ByExternalKey.Remove(value.ExternalKey);
                value.ExternalKey = crmValue.ExternalKey;
                if (!String.IsNullOrEmpty(value.ExternalKey))
                    ByExternalKey[value.ExternalKey] = value;
            }

            value.DefaultText = crmValue.DefaultText;
            value.Text = crmValue.Text;
        }
        /// <summary>
        /// Built once per parent id by copying the matching values, then reused until an add, a
        /// remove or a CRM code change for that parent drops it. Copying goes through Add, so the
        /// catalog's OnValueAdd is called again for each copied value.
        /// </summary>
        [NotNull]
        private CatalogValueCollection GetValuesForParentId(int parentId)
        {
            if (parentId <= 0)
                throw new ArgumentOutOfRangeException("parentId", "The parent id must be greater than zero.");
            CatalogValueCollection result;
            if (!ByParentId.TryGetValue(parentId, out result))
            {
                result = new CatalogValueCollection(Catalog, parentId);
                foreach (var value in this)
                {
                    if (value.ParentId != parentId)
                        continue;
                    result.Add(value);
                }
                ByParentId.Add(parentId, result);
            }
            return result;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _values.GetEnumerator();
        }

        public IEnumerator<CatalogValue> GetEnumerator()
        {
            return _values.GetEnumerator();
        }

        public void Add(CatalogValue item)
        {
            if (item == null) throw new ArgumentNullException("item");

            _values.Add(item);
            OnAdd(item);
        }

        /// <summary>
        /// OnRemove runs for each value before the list is emptied, so the catalog is told about
        /// every removal. Indexes that were already built are emptied but kept, and later adds keep
        /// them current.
        /// </summary>
        public void Clear()
        {
            foreach (var val in _values)
            {
                OnRemove(val);
            }
            _values.Clear();
            if (_valueById != null)
                _valueById.Clear();
            if (_valuesByCrmCode != null)
                _valuesByCrmCode.Clear();
            if (_valuesByExternalKey != null)
                _valuesByExternalKey.Clear();
            if (_valuesByParentId != null)
                _valuesByParentId.Clear();
        }

        public bool Contains(CatalogValue item)
        {
            return _values.Contains(item);
        }

        public void CopyTo(CatalogValue[] array, int arrayIndex)
        {
            _values.CopyTo(array, arrayIndex);
        }

        public bool Remove(CatalogValue item)
        {
            var result = _values.Remove(item);
            if (result)
                OnRemove(item);
            return result;
        }

        public int Count
        {
            get { return _values.Count; }
        }
        public bool IsReadOnly
        {
            get { return false; }
        }

        public int IndexOf(CatalogValue item)
        {
            return _values.IndexOf(item);
        }

        public void Insert(int index, CatalogValue item)
        {
            _values.Insert(index, item);
            OnAdd(item);
        }

        public void RemoveAt(int index)
        {
            var item = _values[index];
            _values.RemoveAt(index);
            OnRemove(item);
        }

        public CatalogValue this[int index]
        {
            get { return _values[index]; }
            // Replacing a slot with the same instance causes no index or catalog update, because
            // OnChange returns early.
            set
            {
                var oldValue = _values[index];
                _values[index] = value;
                OnChange(oldValue, value);
            }
        }

        /// <summary>
        /// CRM code and key entries are removed only when they point to this very instance, so
        /// another value that shares the code or key stays indexed. Its parent's cached
        /// sub-collection is dropped so that it is rebuilt without this value.
        /// </summary>
        private void OnRemove(CatalogValue value)
        {
            CatalogValue indexed;
            if (_valuesByCrmCode != null && _valuesByCrmCode.TryGetValue(value.CrmCode, out indexed) && ReferenceEquals(indexed, value))
                _valuesByCrmCode.Remove(value.CrmCode);
            if (value.Id >= 0 && _valueById != null)
                _valueById.Remove(value.Id);
            if (!String.IsNullOrEmpty(value.ExternalKey) && _valuesByExternalKey != null
                && _valuesByExternalKey.TryGetValue(value.ExternalKey, out indexed) && ReferenceEquals(indexed, value))
                _valuesByExternalKey.Remove(value.ExternalKey);
            if (value.ParentId >= 0 && _valuesByParentId != null)
                _valuesByParentId.Remove(value.ParentId);

            _catalog.OnValueRemove(value);
        }

        /// <summary>
        /// A new value replaces any indexed value with the same CRM code, id or key. Its parent's
        /// cached sub-collection is dropped so that the next request rebuilds it with this value
        /// included.
        /// </summary>
        private void OnAdd(CatalogValue value)
        {
            if (_valuesByCrmCode != null)
                _valuesByCrmCode[value.CrmCode] = value;
            if (value.Id >= 0 && _valueById != null)
                _valueById[value.Id] = value;
            if (!String.IsNullOrEmpty(value.ExternalKey) && _valuesByExternalKey != null)
                _valuesByExternalKey[value.ExternalKey] = value;

            if (_valuesByParentId != null)
                _valuesByParentId.Remove(value.ParentId);

            _catalog.OnValueAdd(value);
        }

        private void OnChange(CatalogValue oldValue, CatalogValue value)
        {
            if (ReferenceEquals(oldValue, value))
                return;
            OnRemove(oldValue);
            OnAdd(value);
        }
    }
}
