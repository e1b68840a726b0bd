/*
 * Keeps one process-wide cache of catalogs and their values, loaded from the database or from a
 * configuration's XML storage, and keeps those values in step with the CRM catalogs provider.
 * Callers go through Current: AddCatalogsUsedBy preloads the catalogs a configuration uses,
 * GetValueOrDefault resolves a value by ID and loads its catalog on a miss, and
 * AssertValueByCrmCode finds a value by CRM code and stores it in the database if it has no ID
 * yet. The nested Catalogs class indexes catalogs by catalog ID and stored values by value ID.
 * Each CachedCatalog tracks whether its CRM values were refreshed, either without a parent or per
 * parent CRM code. Invalidate empties everything, so later calls reload.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Xml;
using update.Configuration.Contracts;
using update.Configuration.Contracts.Maintenance;
using update.Configuration.Dao;
using update.Configuration.Data;
using update.Configuration.Entities;
using update.Lib;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;
using update.Lib.Extensions;
using update.Lib.Logging;
using CatalogValue = update.Configuration.Entities.CatalogValue;
using CrmCatalogValue = update.Configuration.Contracts.Maintenance.CatalogValue;
using Field = update.Configuration.Entities.Field;

namespace update.Configuration.Caches
{
    internal class CatalogCache
    {
        #region Constants

        /// <summary>
        /// Name of the top-level XML element that holds a configuration's catalog usages; it is
        /// looked up via the configuration's XmlCache.GetRootNode.
        /// </summary>
        public const string CatalogUsagesElementName = "CatalogUsages";

        #endregion

        /// <summary>
        /// Index of all cached catalogs and values; it synchronizes internally, so code here takes
        /// no lock around calls to it.
        /// </summary>
        private readonly Catalogs _catalogs = new Catalogs();

        /// <summary>
        /// Keys from ToKey for configurations whose catalog usages were already loaded; read and
        /// written only under a lock on the set itself.
        /// </summary>
        private readonly ISet<string> _configUsagesCached = new HashSet<string>();

        private static readonly CatalogCache _current = new CatalogCache();

        #region Public members

        /// <summary>
        /// Accessor to singleton instance
        /// </summary>
        public static CatalogCache Current
        {
            get { return _current; }
        }

        /// <summary>
        /// Invalidates the current cache instance
        /// </summary>
        public void Invalidate()
        {
            // Drops every CachedCatalog, and with them all CRM refresh state and
            // stored-in-database flags.
            _catalogs.Clear();
            lock (_configUsagesCached)
            {
                // Forgetting the keys lets AddCatalogsUsedBy load each configuration's usages
                // again.
                _configUsagesCached.Clear();
            }
        }

        /// <summary>
        /// Adds catalogs to the cache that are used by the elements of the specified configuration.
        /// </summary>
        /// <param name="config">The config.</param>
        public void AddCatalogsUsedBy([NotNull] Configuration config)
        {
            // Dummy configurations contribute no catalogs and are not recorded.
            if (config.IsDummyConfiguration)
            {
                return;
            }
            IEnumerable<Catalog> catalogs;
            lock (_configUsagesCached)
            {
                // The key is recorded before loading, so each configuration loads at most once per
                // cache lifetime, even with concurrent callers. A caller that finds the key
                // returns without waiting for the first load to finish, and if that load throws,
                // the key stays until Invalidate.
                var key = ToKey(config);
                if (_configUsagesCached.Contains(key))
                {
                    return;
                }
                _configUsagesCached.Add(key);
            }
            // XML storage reads the catalogs from the configuration's CatalogUsages element;
            // otherwise the DAO queries the catalogs this configuration uses.
            if (Settings.Current.ConfigurationFromXmlStorage)
            {
                using (var reader = new XmlNodeReader(config.XmlCache.GetRootNode(CatalogUsagesElementName)))
                {
                    catalogs = EntityXmlTools.Read<Catalog>(reader, CatalogUsagesElementName);
                }
            }
            else
            {
                using (IDatabaseConnection dbc = Database.OpenConnection())
                {
                    catalogs = new CatalogDao(dbc).FindUsedCatalogs(config);
                }
            }
            // A null result adds nothing; any other result is merged into the cache by AddRange.
            if (catalogs != null)
            {
                AddRange(catalogs);
            }
        }

        /// <summary>
        /// Gets the catalog value with the specified id from the cache.
        /// </summary>
        /// <param name="valueId">The ID of the catalog value to get.</param>
        [CanBeNull]
        public CatalogValue GetValueOrDefault(int valueId)
        {
            CachedCatalog cachedCatalog;
            // Fast path: the value is already indexed by its ID.
            var value = _catalogs.GetValueOrDefault(valueId);

            if (value != null)
            {
                // An indexed value whose catalog is not cached is reported and treated as missing
                // rather than returned.
                cachedCatalog = _catalogs.GetCatalogOrDefault(value.CatalogId);
                if (cachedCatalog == null)
                {
                    Log.Current.WarningFormat(LogFacilities.Catalogs, "CatalogCache experienced an invalid internal state! A catalog value exists without the corresponding catalog (catalog value id {0}, catalog id {1}). The catalog value will be ignored.", value.Id, value.CatalogId);
                    return null;
                }
            }
            else
            {
                // Cache miss: load the whole catalog that contains the value. Under XML storage
                // this yields null, so there an unindexed ID always returns null.
                Catalog catalog = ReadCatalog(valueId);
                if (catalog == null)
                {
                    return null;
                }
                // AddRange either merges into an already cached catalog or adds a new one; either
                // way the catalog and the value are then read back from the index.
                AddRange(new[] { catalog });
                cachedCatalog = _catalogs.GetCatalogOrDefault(catalog.Id);
                if (cachedCatalog == null)
                {
                    Log.Current.Warning(LogFacilities.Catalogs, "CatalogCache experienced an invalid internal state! A catalog was not available in the cache right after it was added.");
                    return null;
                }
                value = _catalogs.GetValueOrDefault(valueId);
                if (value == null)
                {
                    Log.Current.Warning(LogFacilities.Catalogs, "CatalogCache experienced an unusual situation! An entity contains a catalog value id that is not available in the database/xml.");
                    return null;
                }
            }
            // Refreshes CRM data before returning. This check reads only the parent-less flag, so
            // for hierarchical catalogs it stays false, and UpdateCrmValues itself skips parents
            // that were already refreshed.
            if (!cachedCatalog.AreCrmValuesUpdated())
            {
                if (cachedCatalog.Catalog.IsHierarchical)
                {
                    // Resolves the parent recursively, which also refreshes the parent's catalog;
                    // if the parent cannot be resolved, no refresh happens for this value.
                    CatalogValue parentValue = GetValueOrDefault(value.ParentId);
                    if (parentValue != null)
                    {
                        cachedCatalog.UpdateCrmValues(parentValue);
                    }
                }
                else
                {
                    cachedCatalog.UpdateCrmValues(null);
                }
            }
            return value;
        }

        /// <summary>
        /// Gets value from the cache by the CRM code of the specified catalog.
        /// </summary>
        /// <param name="field">The field describing the catalog of the catalog value.</param>
        /// <param name="crmCode">The CRM code of the value to retrieve.</param>
        /// <returns>Returns the catalog value with the specified CRM code.
        /// Returns <c>null</c> if this catalog value cannot be found in the catalog described by <paramref name="field"/>.</returns>
        [CanBeNull]
        public CatalogValue AssertValueByCrmCode([NotNull] Field field, int crmCode)
        {
            if (field == null)
            {
                throw new ArgumentNullException("field");
            }
            // Gets the cached catalog or loads or creates it; this throws ArgumentException for
            // fields that map to a negative catalog ID.
            CachedCatalog cachedCatalog = GetCatalog(field);
            // Hierarchical catalogs can hold the same CRM code under different parents, so this
            // overload refuses them; the overload that takes a parent ID handles them.
            if (cachedCatalog.Catalog.IsHierarchical)
            {
                throw new InvalidOperationException("Asserting a catalog value for a hierarchical catalog requires the parent value to be specified.");
            }
            // Loads CRM values into the catalog the first time it is used here without a parent.
            if (!cachedCatalog.AreCrmValuesUpdated())
            {
                cachedCatalog.UpdateCrmValues(null);
            }
            CatalogValue value = cachedCatalog.Values.FromCrmCode(crmCode);
            // A miss may mean the provider gained the code since the last refresh. The code drops
            // the refresh state, reloads once, and returns null if the code is still absent.
            if (value == null)
            {
                cachedCatalog.InvalidateCrmValues();
                cachedCatalog.UpdateCrmValues(null);
                value = cachedCatalog.Values.FromCrmCode(crmCode);
                if (value == null)
                {
                    return null;
                }
            }
            // Gives the value a database ID, inserting it first if it came from the provider with
            // ID -1.
            cachedCatalog.AssertValue(value);
            return value;
        }

        /// <summary>
        /// Gets value from the cache by the CRM code of the specified catalog.
        /// </summary>
        /// <param name="field">The field describing the catalog of the catalog value.</param>
        /// <param name="crmCode">The CRM code of the value to retrieve.</param>
        /// <remarks>This is the getter of choice for certain fields of resources whose hierarchical catalog values may occur several times (in different sections of the hierarchy).</remarks>
        /// <returns>Returns the catalog value with the specified CRM code.
        /// If the catalog described by <paramref name="field"/> is hierarchical and <paramref name="parentCatalogValueId"/> is not <c>0</c>, the returned catalog value has the specified value as its parent.
        /// Returns <c>null</c> if this catalog value cannot be found in the catalog described by <paramref name="field"/>.</returns>
        [CanBeNull]
        public CatalogValue AssertValueByCrmCode([NotNull] Field field, int crmCode, int parentCatalogValueId)
        {
            if (field == null)
            {
                throw new ArgumentNullException("field");
            }
            // A parent ID of 0 means no parent. Any other parent must be resolvable by ID;
            // otherwise null is returned before the catalog is even looked up.
            CatalogValue parentValue = null;
            if (parentCatalogValueId != 0)
            {
                parentValue = GetValueOrDefault(parentCatalogValueId);
                if (parentValue == null)
                {
                    return null;
                }
            }
            // Unlike the two-argument overload, this one accepts hierarchical catalogs; with no
            // parent, the lookup spans the whole catalog.
            CachedCatalog cachedCatalog = GetCatalog(field);
            // Refresh state is tracked per parent CRM code, so each parent's children are fetched
            // from the provider separately.
            if (!cachedCatalog.AreCrmValuesUpdated(parentValue))
            {
                cachedCatalog.UpdateCrmValues(parentValue);
            }
            // With a parent, the lookup is narrowed by the parent's ID, so the same CRM code under
            // two parents resolves to different values.
            CatalogValue value = parentValue != null ? cachedCatalog.Values.FromCrmCode(crmCode, parentValue.Id) : cachedCatalog.Values.FromCrmCode(crmCode);
            if (value == null)
            {
                // InvalidateCrmValues clears the state for every parent and the parent-less flag,
                // but only this parent is reloaded now; the others reload on their next use.
                cachedCatalog.InvalidateCrmValues();
                cachedCatalog.UpdateCrmValues(parentValue);
                value = parentValue != null ? cachedCatalog.Values.FromCrmCode(crmCode, parentValue.Id) : cachedCatalog.Values.FromCrmCode(crmCode);
                if (value == null)
                {
                    return null;
                }
            }
            cachedCatalog.AssertValue(value);
            return value;
        }

        #endregion

        #region Private and internal

        /// <summary>
        /// Returns the cached catalog for the field's catalog ID. On a miss it reads the catalog
        /// from the database, falls back to a catalog built from the field, and adds the result to
        /// the index.
        /// </summary>
        [NotNull]
        private CachedCatalog GetCatalog([NotNull] Field field)
        {
            if (field == null)
            {
                throw new ArgumentNullException("field");
            }
            int catalogId = Catalog.ToCatalogId(field);
            if (catalogId < 0)
            {
                throw new ArgumentException("Failed to get catalog for non-catalog field.", "field");
            }
            CachedCatalog catalog = _catalogs.GetCatalogOrDefault(catalogId);
            if (catalog != null)
            {
                return catalog;
            }
            // Under XML storage ReadCatalog returns null, so there the catalog is always built
            // from the field metadata.
            Catalog item = ReadCatalog(field) ?? ToCatalog(field);
            return _catalogs.Add(item);
        }

        /// <summary>
        /// Reads the field's catalog from the database; returns null under XML storage so that
        /// GetCatalog falls back to ToCatalog.
        /// </summary>
        [CanBeNull]
        private static Catalog ReadCatalog(Field field)
        {
            if (Settings.Current.ConfigurationFromXmlStorage)
            {
                return null;
            }

            int catalogId = Catalog.ToCatalogId(field);
            // A field with a positive BaseCatalogNo is read with vertical 0, e.g. BaseCatalogNo 3
            // gives vertical 0 whatever the field's VerticalId; otherwise the field's own vertical
            // is used. ToCatalog applies the same rule.
            int verticalId = field.BaseCatalogNo > 0 ? 0 : field.VerticalId;

            //open database connection
            using (IDatabaseConnection dbc = Database.OpenConnection())
            {
                CatalogDao catalogDao = new CatalogDao { Connection = dbc };
                return catalogDao.ReadById(verticalId, catalogId);
            }
        }

        /// <summary>
        /// Finds the catalog that contains the given value ID; returns null under XML storage.
        /// </summary>
        [CanBeNull]
        private static Catalog ReadCatalog(int valueId)
        {
            if (Settings.Current.ConfigurationFromXmlStorage)
            {
                return null;
            }

            //open database connection
            using (IDatabaseConnection dbc = Database.OpenConnection())
            {
                CatalogDao catalogDao = new CatalogDao { Connection = dbc };
                return catalogDao.ReadByValueId(valueId);
            }
        }

        /// <summary>
        /// Builds a catalog entity from field metadata alone, setting only its ID, parent ID,
        /// vertical and catalog number.
        /// </summary>
        [NotNull]
        private static Catalog ToCatalog([NotNull] Field field)
        {
            int catalogId = Catalog.ToCatalogId(field);
            int verticalId = field.BaseCatalogNo > 0 ? 0 : field.VerticalId;
            // -1 means no parent catalog. An associated CRM field supplies the parent catalog ID
            // from the matching field in the same table, and Assumes.NotNull fails if the data
            // model lacks that field.
            int parentId = -1;
            if (field.AssociatedCrmFieldId >= 0)
            {
                Field parentField = TableCache.Current.GetFieldByCrmFieldId(field.TableId, field.AssociatedCrmFieldId);
                Assumes.NotNull(parentField, "Parent field of hierarchical catalog not found in the data model.");
                parentId = Catalog.ToCatalogId(parentField);
            }
            return new Catalog { Id = catalogId, ParentId = parentId, VerticalId = verticalId, CatalogNoVertical = field.CatalogNo };
        }

        /// <summary>
        /// Merges loaded catalogs into the cache. A catalog with a new ID is added as is. For a
        /// catalog whose ID is already cached, its values are merged into the cached instance and
        /// the incoming object is dropped, so references callers already hold stay current.
        /// </summary>
        private void AddRange([NotNull] IEnumerable<Catalog> catalogs)
        {
            if (catalogs == null)
            {
                throw new ArgumentNullException("catalogs");
            }

            foreach (Catalog catalog in catalogs)
            {
                CachedCatalog oldCatalog = _catalogs.GetCatalogOrDefault(catalog.Id);
                if (oldCatalog != null)
                {
                    // Catalog double check!
                    if (oldCatalog.Catalog.SyncMode == CatalogSyncMode.ExternalKey)
                    {
                        // For external-key catalogs, every incoming value needs an external key.
                        // The check runs before any value of this catalog is merged, but catalogs
                        // earlier in the sequence stay merged when it throws.
                        if (catalog.Values.Any(c => string.IsNullOrEmpty(c.ExternalKey)))
                        {
                            throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, "Catalog values without an external key must not be added to catalogs with SyncMode 'ExternalKey' (Catalog {0})!", oldCatalog));
                        }
                    }
                    foreach (CatalogValue value in catalog.Values)
                    {
                        oldCatalog.Values.TryAdd(value);
                    }
                }
                else
                {
                    _catalogs.Add(catalog);
                }
            }
        }

        /// <summary>
        /// Joins vertical and configuration ID with a slash, so the same configuration ID in two
        /// verticals gives two different keys.
        /// </summary>
        private static string ToKey(IConfiguration config)
        {
            return config.Vertical + "/" + config.Id;
        }

        #region Nested type: Catalogs

        /// <summary>
        /// Indexes cached catalogs by catalog ID and their values by value ID across all catalogs;
        /// both dictionaries are accessed only while holding _sync.
        /// </summary>
        private sealed class Catalogs
        {
            #region Fields

            private readonly IDictionary<int, CachedCatalog> _itemsById = new Dictionary<int, CachedCatalog>();

            /// <summary>
            /// Holds only values with a non-negative ID; values not yet stored in the database are
            /// added once their ID is assigned.
            /// </summary>
            private readonly IDictionary<int, CatalogValue> _valuesById = new Dictionary<int, CatalogValue>();

            private readonly object _sync = new object();

            #endregion

            #region Public Methods

            /// <summary>
            /// Removes all elements from the cache
            /// </summary>
            public void Clear()
            {
                lock (_sync)
                {
                    _itemsById.Clear();
                    _valuesById.Clear();
                }
            }

            /// <summary>
            /// Registers a catalog, replacing any catalog with the same ID. It wires the delegates
            /// that keep the value index current: the entity's Added and Removed, and the wrapper's
            /// ValueIdChanged, which AssertValue calls after assigning a database ID.
            /// </summary>
            public CachedCatalog Add(Catalog item)
            {
                lock (_sync)
                {
                    // hook up
                    item.Added = OnValueAdd;
                    item.Removed = OnValueRemove;

                    var cachedCatalog = new CachedCatalog(item)
                    {
                        ValueIdChanged = OnValueAdd
                    };
                    // handle internals
                    _itemsById[cachedCatalog.Id] = cachedCatalog;

                    // handle existing items
                    foreach (CatalogValue value in item.Values)
                    {
                        // OnValueAdd takes _sync again; C# Monitor locks are reentrant, so this
                        // does not block.
                        OnValueAdd(value);
                    }
                    return cachedCatalog;
                }
            }

            /// <summary>
            /// Indexes a value by ID, replacing any earlier value with that ID; negative IDs, such
            /// as -1 for values created from CRM data, are skipped.
            /// </summary>
            private void OnValueAdd(CatalogValue catalogValue)
            {
                if (catalogValue == null)
                {
                    throw new ArgumentNullException("catalogValue");
                }
                if (catalogValue.Id < 0)
                {
                    return;
                }
                lock (_sync)
                {
                    _valuesById[catalogValue.Id] = catalogValue;
                }
            }

            /// <summary>
            /// Drops a value from the index; negative IDs were never indexed and are ignored.
            /// </summary>
            [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
            private void OnValueRemove(CatalogValue catalogValue)
            {
                if (catalogValue == null)
                {
                    throw new ArgumentNullException("catalogValue");
                }
                if (catalogValue.Id < 0)
                {
                    return;
                }
                lock (_sync)
                {
                    _valuesById.Remove(catalogValue.Id);
                }
            }

            /// <summary>
            /// Returns the catalog value with the specified id.
            /// </summary>
            /// <param name="valueId">The ID of the catalog value to retrieve.</param>
            public CatalogValue GetValueOrDefault(int valueId)
            {
                lock (_sync)
                {
                    CatalogValue found;
                    if (! _valuesById.TryGetValue(valueId, out found))
                    {
                        return null;
                    }
                    return found;
                }
            }

            /// <summary>
            /// Returns the <seealso cref="CachedCatalog"/> object with the specified id.
            /// </summary>
            /// <param name="id">The ID of the catalog to retrieve.</param>
            public CachedCatalog GetCatalogOrDefault(int id)
            {
                lock (_sync)
                {
                    CachedCatalog found;
                    if (! _itemsById.TryGetValue(id, out found))
                    {
                        return null;
                    }
                    return found;
                }
            }

            #endregion
        }

        #endregion

        #region Nested type: CachedCatalog

        /// <summary>
        /// Wraps one catalog with its CRM refresh state and a flag recording whether this wrapper
        /// has written the catalog to the database; AssertValue and UpdateCrmValues lock on the
        /// instance.
        /// </summary>
        private class CachedCatalog
        {
            #region Fields

            /// <summary>
            /// Parent CRM codes whose child values were refreshed; null until the first refresh
            /// with a parent, and again after InvalidateCrmValues.
            /// </summary>
            private ISet<int> _crmValuesAreUpdatedFor;

            /// <summary>
            /// Any value should have the right CRM values?
            /// </summary>
            private bool _areCrmValuesUpdated;

            #endregion

            #region Construction

            public CachedCatalog(Catalog catalog)
            {
                Catalog = catalog;
            }

            #endregion

            #region Public Properties

            public int Id
            {
                get { return Catalog.Id; }
            }

            public CatalogValueCollection Values
            {
                get { return Catalog.Values; }
            }

            public Catalog Catalog { get; private set; }

            /// <summary>
            /// False for every new wrapper, so the first AssertValue through it calls
            /// CreateCatalogIfNotExists, even for catalogs that were read from the database.
            /// </summary>
            private bool IsStoredInDatabase { get; set; }

            /// <summary>
            /// Set by Catalogs.Add, so a value is indexed once AssertValue gives it a database ID.
            /// </summary>
            public Action<CatalogValue> ValueIdChanged { get; set; }

            #endregion

            #region Public Methods

            /// <summary>
            /// Verify that a value is stored in the database and received an ID.
            /// </summary>
            /// <param name="value">The value.</param>
            public void AssertValue(CatalogValue value)
            {
                // Has ID already?
                if (value.Id >= 0)
                {
                    return;
                }

                // This check comes after the ID check, so values that already have an ID pass even
                // under XML storage.
                if (Settings.Current.ConfigurationFromXmlStorage)
                {
                    throw new NotSupportedException("Asserting catalog values is not supported when operating on read-only configurations stored in XML files.");
                }

                // Locking the wrapper makes inserts for this catalog run one at a time;
                // UpdateCrmValues locks the same object.
                lock (this)
                {
                    // Has ID already? (Then another thread asserted this value previously.)
                    if (value.Id >= 0)
                    {
                        return;
                    }
                    int newValueId;
                    using (IDatabaseConnection dbc = Database.OpenConnection())
                    {
                        CatalogDao dao = new CatalogDao(dbc);
                        using (IDatabaseTransaction transaction = dbc.BeginTransaction())
                        {
                            Catalog catalog = Catalog;
                            if (! IsStoredInDatabase)
                            {
                                dao.CreateCatalogIfNotExists(catalog);
                            }
                            // Store value and remember ID.
                            value.CatalogId = catalog.Id;
                            value.VerticalId = catalog.VerticalId;
                            // The catalog's ID and vertical were copied onto the value just before
                            // this call, so the inserted row belongs to this catalog.
                            newValueId = dao.CreateValue(value);
                            transaction.Commit();
                        }
                    }
                    // Both are set only after Commit returned; if the insert or the commit throws,
                    // the value keeps its negative ID and the next call retries, including catalog
                    // creation.
                    IsStoredInDatabase = true;
                    value.Id = newValueId;
                }

                // Invoked after the lock is released; with the delegate from Catalogs.Add, this
                // adds the value to the ID index so GetValueOrDefault can find it.
                if (ValueIdChanged != null)
                {
                    ValueIdChanged(value);
                }
            }

            /// <summary>
            /// Updates CRM values from the catalogs provider.
            /// </summary>
            public void UpdateCrmValues([CanBeNull] CatalogValue parentValue)
            {
                // Rechecked under the lock, so concurrent callers fetch from the provider only
                // once per parent, or once without a parent.
                lock (this)
                {
                    if (AreCrmValuesUpdated(parentValue))
                    {
                        return;
                    }

                    ICatalogsProvider crmCatalogs = ConfigurationApplication.Current.Services.TryGet<ICatalogsProvider>();
                    if (crmCatalogs == null)
                    {
                        // Without a registered provider nothing is marked refreshed, so later
                        // calls try again.
                        return;
                    }

                    CatalogValueCollection values = Values;
                    int catalogId = Id;
                    LanguageUid languageUid = LanguageUid.Invalid;

                    IList<CrmCatalogValue> crmValues;
                    // A negative catalog ID selects the fixed-catalog call with the ID negated,
                    // e.g. -4 asks for fixed catalog 4; the parent is not passed to the provider
                    // in that case.
                    if (catalogId < 0)
                    {
                        crmValues = crmCatalogs.GetFixedCatalogValues(-catalogId, languageUid);
                    }
                    else
                    {
                        crmValues = parentValue != null
                                    ? crmCatalogs.GetCatalogValues(catalogId, parentValue.CrmCode, languageUid)
                                    : crmCatalogs.GetCatalogValues(catalogId, languageUid);
                    }

                    UpdateCrmValues(values, crmValues, parentValue);
                    // A refresh with a parent marks only that parent's CRM code, and one without
                    // marks only the parent-less flag; neither implies the other.
                    if (parentValue != null)
                    {
                        if (_crmValuesAreUpdatedFor == null)
                        {
                            _crmValuesAreUpdatedFor = new HashSet<int>();
                        }
                        _crmValuesAreUpdatedFor.Add(parentValue.CrmCode);
                    }
                    else
                    {
                        _areCrmValuesUpdated = true;
                    }
                }
            }

            /// <summary>
            /// Merges provider values into the collection: matched values are updated in place,
            /// unmatched ones are added under the given parent, and no value is removed. A null
            /// list does nothing.
            /// </summary>
            [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
            private static void UpdateCrmValues(CatalogValueCollection values, IEnumerable<CrmCatalogValue> crmValues, IEntity parentValue)
            {
                if (crmValues == null)
                {
                    return;
                }

                foreach (CrmCatalogValue crmValue in crmValues)
                {
                    // parentValue is typed IEntity; anything other than a CatalogValue is matched
                    // as if there were no parent.
                    CatalogValue value = values.Match(crmValue, parentValue as CatalogValue);
                    if (value == null)
                    {
                        // Missing value? Add it now.
                        value = new CatalogValue
                        {
                            Id = -1,
                            ParentId = parentValue == null ? -1 : parentValue.Id,
                            DefaultText = crmValue.DefaultText,
                            CrmCode = crmValue.Code,
                            TenantNo = crmValue.TenantNo,
                            ExternalKey = crmValue.ExternalKey,
                            Text = crmValue.Text,
                        };
                        // New values get ID -1, which keeps them out of the ID index until
                        // AssertValue stores them, and ParentId -1 when there is no parent.
                        values.Add(value);
                    }
                    else
                    {
                        // Update existing value.
                        values.UpdateValue(value, crmValue);
                    }
                }
            }

            /// <summary>
            /// With a parent, true only if that parent's CRM code was refreshed since the last
            /// invalidation; without one, returns the parent-less flag.
            /// </summary>
            public bool AreCrmValuesUpdated([CanBeNull] CatalogValue parentValue = null)
            {
                if (parentValue != null)
                {
                    return _crmValuesAreUpdatedFor != null && _crmValuesAreUpdatedFor.Contains(parentValue.CrmCode);
                }
                return _areCrmValuesUpdated;
            }

            /// <summary>
            /// Resets both kinds of refresh state, so the next update with any parent, or with
            /// none, calls the provider again.
            /// </summary>
            public void InvalidateCrmValues()
            {
                _areCrmValuesUpdated = false;
                _crmValuesAreUpdatedFor = null;
            }

            #endregion
        }

        #endregion

        #endregion
    }
}
