/*
 * Runs the configuration subsystem as an exported application component. InitApplication wraps the
 * ASP.NET runtime cache, builds the settings from the XML section, registers this assembly's unit
 * services and the JSON converters; LoadApplication starts the statement protocol handler when
 * enabled; Unload and Uninitialize undo these steps. In between, the class is the shared cache
 * front: entries live under paths built from a configuration id or from this type's name, objects
 * are created once per path under per-path locks, and removal can target one path, one
 * configuration, one entity type or everything. Global entity caches are stored under a dummy
 * configuration and are also tracked per entity type through weak references. Unit services come
 * from a factory and are then initialized with a service locator and, when one is given, a
 * configuration.
 */
namespace update.Configuration
{
    using global::update.Configuration.Caches;
    using global::update.Configuration.Contracts;
    using global::update.Configuration.Contracts.Services;
    using global::update.Configuration.Data;
    using global::update.Configuration.Dao;
    using global::update.Configuration.Entities;
    using global::update.Configuration.Exceptions;
    using global::update.Configuration.Extensions;
    using global::update.Configuration.Json;
    using global::update.Configuration.Lib;
    using global::update.Configuration.UnitServices;
    using global::update.Lib.ComponentModel;
    using global::update.Lib.Contracts;
    using global::update.Lib.Contracts.Annotations;
    using global::update.Lib.Contracts.Services;
    using global::update.Lib.Extensions;
    using global::update.Lib.Logging;
    using global::update.Lib.Xml;

    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Web;
    using System.Xml;
    using ConfigurationInfo = update.Configuration.Entities.ConfigurationInfo;

    [Export(typeof(IConfigurationApplication))]
    [SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly")]
    internal sealed class ConfigurationApplication : ApplicationBase<IConfigurationApplication>, IConfigurationApplication, ICacheInvalidationService
    {
        /// <summary>
        /// Hands out one lock object per cache path, so creating the object for one path does not
        /// block creation for other paths.
        /// </summary>
        private readonly CacheLocker _cacheLocker = new CacheLocker();

        /// <summary>
        /// For each entity type, a weak reference to the global entity cache last handed out, so
        /// GetEntityCache can skip the shared-cache lookup while that cache object is alive; access
        /// is guarded by locking on this dictionary.
        /// </summary>
        private readonly IDictionary<Type, WeakReference> _entityCaches = new Dictionary<Type, WeakReference>();

        /// <summary>
        /// Wraps HttpRuntime.Cache. It is set in InitApplication and cleared on shutdown, so
        /// methods that use it directly must run between those two points.
        /// </summary>
        private Cache _cache;

        /// <summary>
        /// Created on first use by DummyConfiguration; its id is the path under which the global
        /// entity caches are stored.
        /// </summary>
        private Configuration _dummyConfiguration;

        /// <summary>
        /// The same instance as Settings.Current once CreateSettings has run.
        /// </summary>
        private Settings _settings;

        private StatementProtocolHandler _statementProtocolHandler;

        public ConfigurationApplication()
        {
            this.ServiceScope = "update/Application/Configuration";
        }

        /// <summary>
        /// Narrows the base class's current instance to this type; the cast throws if the current
        /// application is another implementation.
        /// </summary>
        internal static new ConfigurationApplication Current
        {
            get
            {
                return (ConfigurationApplication)ApplicationBase<IConfigurationApplication>.Current;
            }
        }

        public bool IsOffline
        {
            get
            {
                // Reads the process-wide Settings.Current rather than _settings; after
                // CreateSettings both refer to the same object.
                return Settings.Current.ConfigurationFromXmlStorage;
            }
        }

        public bool IsDesigner
        {
            get
            {
                return this.Services.HasScope("/Application/Designer");
            }
        }

        internal IUnitServiceFactory UnitServiceFactory { get; set; }

        /// <summary>
        /// A non-null path switches configuration loading to the XML storage at that path, and null
        /// switches it off. The whole cache is then invalidated, so nothing loaded from the
        /// previous source is served afterwards.
        /// </summary>
        public void SetStoragePath(string storagePath)
        {
            this._settings.XmlStoragePath = storagePath;
            this._settings.ConfigurationFromXmlStorage = storagePath != null;
            this.InvalidateCache();
        }

        public update.Configuration.Contracts.Maintenance.ICatalogsProvider CatalogsProvider
        {
            get { return Services.Get<update.Configuration.Contracts.Maintenance.ICatalogsProvider>(); }
        }

        public IConfiguration GetConfiguration(int configurationId, LanguageUid crmLanguage)
        {
            return Configuration.Create(configurationId, crmLanguage, null, -1);
        }

        public IEnumerable<IConfiguration> GetAlternativeConfigurations(
            int configurationId,
            ICollection<string> roleNames,
            LanguageUid crmLanguage)
        {
            // Fetched through GetEntityCache, so this throws when DisableCaches is set.
            var configInfosCache = this.GetEntityCache<ConfigurationInfo, ConfigurationInfoCache>();

            configInfosCache.AssertAlternatives();
            ConfigurationInfo configInfo;
            configInfosCache.TryGetConfigurationInfo(configurationId, out configInfo);

            var alts = ConfigurationInfoCache.GetAlternatives(configInfo, roleNames);
            // Because this method is an iterator, none of the lookups above run until the caller
            // starts enumerating; each alternative then yields a newly created configuration.
            foreach (var configurationInfo in alts)
            {
                yield return Configuration.Create(configurationInfo.Id, crmLanguage, null, -1);
            }
        }

        /// <summary>
        /// The public factory methods use the application's own service locator, and the internal
        /// overloads below take a locator from the caller; every one of them ends in
        /// OnCreateUnitService.
        /// </summary>
        public TService CreateUnitService<TService>(IConfiguration config) where TService : IUnitService
        {
            // The cast throws InvalidCastException if the factory returns an instance of another
            // type.
            var o = (TService)UnitServiceFactory.CreateInstance(typeof(TService));
            OnCreateUnitService(config, o, Services);
            return o;
        }

        public IUnitService<TUnit> CreateUnitServiceByUnitType<TUnit>(IConfiguration config) where TUnit : UnitBase, new()
        {
            var o = (IUnitService<TUnit>)UnitServiceFactory.CreateInstanceByUnitType(typeof(TUnit));
            OnCreateUnitService(config, o, Services);
            return o;
        }

        public IUnitService CreateUnitServiceByUnitType(IConfiguration config, UnitType unitType)
        {
            var o = UnitServiceFactory.CreateInstanceByUnitType(unitType);
            OnCreateUnitService(config, o, Services);
            return o;
        }

        internal TService CreateUnitService<TService>(IConfiguration config, IServiceLocator services) where TService : IUnitService
        {
            var o = (TService)UnitServiceFactory.CreateInstance(typeof(TService));
            OnCreateUnitService(config, o, services);
            return o;
        }

        internal IUnitService<TUnit> CreateUnitServiceByUnitType<TUnit>(IConfiguration config, IServiceLocator services) where TUnit : UnitBase, new()
        {
            var o = (IUnitService<TUnit>)UnitServiceFactory.CreateInstanceByUnitType(typeof(TUnit));
            OnCreateUnitService(config, o, services);
            return o;
        }

        internal IUnitService CreateUnitServiceByUnitType(IConfiguration config, UnitType unitType, IServiceLocator services)
        {
            var o = UnitServiceFactory.CreateInstanceByUnitType(unitType);
            OnCreateUnitService(config, o, services);
            return o;
        }

        /// <summary>
        /// Initialization has two steps: every IInitable is given the services first, and then,
        /// only when config is not null, an IInitWithConfig is given the configuration. The cast
        /// requires config to be the concrete Configuration class.
        /// </summary>
        private static void OnCreateUnitService(IConfiguration config, IUnitService unitService, IServiceLocator services)
        {
            var initable = unitService as IInitable;
            if (initable != null)
            {
                initable.Init(services);
            }
            if (config != null)
            {
                var initWithConfig = unitService as IInitWithConfig;
                if (initWithConfig != null)
                {
                    initWithConfig.Init((Configuration)config);
                }
            }
        }

        /// <summary>
        /// Stops the handler started in LoadApplication; clearing the field makes a repeated unload
        /// do nothing.
        /// </summary>
        protected override void UnloadApplication(ComponentShutdownReason reason)
        {
            if (this._statementProtocolHandler != null)
            {
                this._statementProtocolHandler.Stop();
                this._statementProtocolHandler = null;
            }
        }

        protected override void UninitializeApplication(ComponentShutdownReason reason)
        {
            if (reason == ComponentShutdownReason.AppDomainDisposed)
            {
                // Do not dispose cache in that case (someone else took control over the cache and will dispose it sooner or later).
                this._cache = null;
                this._settings = null;
                return;
            }

            // Removes the JSON converters registered in InitApplication before the cache is
            // disposed, with a log line on each side of the disposal.
            BuiltInJsonSerializers.Unregister();
            BuiltInJsonDeserializers.Unregister();

            this._settings = null;

            var log = Log.Current;
            if (this._cache != null)
            {
                log.Info(LogFacilities.Default, "Disposing configuration cache.");
                this._cache.Dispose();
                log.Info(LogFacilities.Default, "Configuration cache has been disposed.");
                this._cache = null;
            }
        }

        /// <summary>
        /// Behaves exactly like passing null to the request overload.
        /// </summary>
        public void InvalidateCache()
        {
            this.InvalidateCache(new InvalidateCacheRequest());
        }

        public void InvalidateCache(int configId)
        {
            this.InvalidateCache(new InvalidateCacheRequest { ConfigId = configId });
        }

        /// <summary>
        /// The request picks the scope. With a unit type, the global entity cache of the matching
        /// entity type is dropped, and for a non-negative ConfigId that configuration's entry for
        /// the type is removed too. Without a unit type, a non-negative ConfigId removes the path
        /// of that configuration; otherwise the whole cache, every entity cache and the catalog
        /// cache are cleared.
        /// </summary>
        public void InvalidateCache(InvalidateCacheRequest request)
        {
            if (request == null)
            {
                request = new InvalidateCacheRequest();
            }

            if (request.UnitType != UnitType.None)
            {
                // A unit type that maps to no entity type leaves everything in place.
                var entityType = request.UnitType.ToEntityType();
                if (entityType != null)
                {
                    this.InvalidateEntityCaches(entityType);
                }

                if (request.ConfigId >= 0 && entityType != null)
                {
                    // A vertical without an id (None, as a designer's change of a base unit carries it) is the application's, as for a configuration.
                    var verticalId = request.Vertical.ToVerticalId();
                    var configAndVerticalId = new ConfigAndVerticalId { ConfigId = request.ConfigId, VerticalId = verticalId < 0 ? Settings.Current.VerticalId : verticalId };
                    // The key combines the entity type with the config and vertical ids, so only
                    // that pair's entry under ConfigId's path is removed. Example: ConfigId 12
                    // with vertical None gives the pair (12, Settings.Current.VerticalId).
                    this.InvalidateCache(Cache.CreateCachePath(request.ConfigId, Cache.CreateCacheKey(entityType, (IConfigAndVerticalId)configAndVerticalId)));
                }
            }
            else
            {
                if (request.ConfigId >= 0)
                {
                    // Removes the entry at the path built from the configuration id alone.
                    this.InvalidateCache(Cache.CreateCachePath(request.ConfigId));
                }
                else
                {
                    // Clears the underlying cache, then the weak-reference map (which also removes
                    // the dummy configuration's path), then the catalog cache.
                    this._cache.Invalidate();
                    this.InvalidateEntityCaches();
                    CatalogCache.Current.Invalidate();
                }
            }
        }

        /// <summary>
        /// Application-wide external objects are keyed by this type's name with an "_External_"
        /// prefix, apart from the per-configuration entries of the config overload. Example: "Foo"
        /// is stored under CreateCachePath("ConfigurationApplication", "_External_Foo"), which
        /// GetFromCache(string) reads back.
        /// </summary>
        public void AddToCache(string objectName, object cachedValue)
        {
            if (objectName == null)
            {
                throw new ArgumentNullException("objectName");
            }

            var cachePath = Cache.CreateCachePath(GetType().Name, String.Format(CultureInfo.CurrentCulture, "_External_{0}", objectName));
            this._cache[cachePath] = cachedValue;
        }

        /// <summary>
        /// Reads what AddToCache(config, ...) stored under the configuration's id; config must not
        /// be null.
        /// </summary>
        public object GetFromCache(IConfiguration config, string objectName)
        {
            if (objectName == null)
            {
                throw new ArgumentNullException("objectName");
            }

            var cachePath = Cache.CreateCachePath(config.Id, String.Format(CultureInfo.CurrentCulture, "_External_{0}", objectName));
            return this._cache[cachePath];
        }

        /// <summary>
        /// Removes a single path from the underlying cache; every invalidation below ends here.
        /// </summary>
        public void InvalidateCache(string cachePath)
        {
            this._cache.Remove(cachePath);
        }

        /// <summary>
        /// Tolerates a missing cache, for the GetOrCreateCachedObject methods: before
        /// InitApplication or after shutdown, reads yield null and writes are dropped, so those
        /// methods still return a new object on every call.
        /// </summary>
        internal object this[string cachePath]
        {
            get
            {
                if (this._cache == null)
                {
                    return null;
                }

                return this._cache[cachePath];
            }

            set
            {
                if (this._cache != null)
                {
                    this._cache[cachePath] = value;
                }
            }
        }

        public void AddToCache(IConfiguration config, string objectName, object cachedValue)
        {
            if (objectName == null)
            {
                throw new ArgumentNullException("objectName");
            }

            if (config == null)
            {
                throw new ArgumentNullException("config");
            }
            var cachePath = Cache.CreateCachePath(config.Id, String.Format(CultureInfo.CurrentCulture, "_External_{0}", objectName));
            this._cache[cachePath] = cachedValue;
        }

        public object GetFromCache(string objectName)
        {
            if (objectName == null)
            {
                throw new ArgumentNullException("objectName");
            }

            var cachePath = Cache.CreateCachePath(this.GetType().Name, String.Format(CultureInfo.CurrentCulture, "_External_{0}", objectName));
            return this._cache[cachePath];
        }

        /// <summary>
        /// Double-checked creation: a read without locking, then a second read under the per-path
        /// lock, so only one thread runs createCallback for a path and later callers receive the
        /// stored object. Because of "as T", an entry of another type at the same path counts as
        /// missing and is overwritten.
        /// </summary>
        [NotNull]
        internal T GetOrCreateCachedObject<T>(string objectName, CreateCachedObjectHandler<T> createCallback)
            where T : class, new()
        {
            var cachePath = Cache.CreateCachePath(this.GetType().Name, objectName);
            var obj = this[cachePath] as T;
            if (obj == null)
            {
                lock (this.GetCacheLockObject(cachePath))
                {
                    obj = this[cachePath] as T;
                    if (obj == null)
                    {
                        obj = createCallback();
                        this[cachePath] = obj;
                    }
                }
            }

            return obj;
        }

        /// <summary>
        /// Same pattern keyed by the configuration's path; the new object is stored only after
        /// Init(config) has completed inside the lock.
        /// </summary>
        [NotNull]
        internal T GetOrCreateCachedObject<T>(Configuration config, string objectName, CreateCachedObjectHandler<T> createCallback)
            where T : class, IInitWithConfig
        {
            var cachePath = Cache.CreateCachePath(config, objectName);
            var obj = this[cachePath] as T;
            if (obj == null)
            {
                lock (this.GetCacheLockObject(cachePath))
                {
                    obj = this[cachePath] as T;
                    if (obj == null)
                    {
                        obj = createCallback();
                        obj.Init(config);
                        this[cachePath] = obj;
                    }
                }
            }

            return obj;
        }

        /// <summary>
        /// Without a cacheKey the key is derived from T, which gives one instance per type and
        /// configuration, built by T's parameterless constructor.
        /// </summary>
        internal T GetOrCreateCachedObject<T>(Configuration config, string cacheKey) where T : class, IInitWithConfig, new()
        {
            var cachePath = Cache.CreateCachePath(config, cacheKey ?? Cache.CreateCacheKey(typeof(T)));
            var obj = this[cachePath] as T;
            if (obj == null)
            {
                lock (this.GetCacheLockObject(cachePath))
                {
                    obj = this[cachePath] as T;
                    if (obj == null)
                    {
                        obj = new T();
                        obj.Init(config);
                        this[cachePath] = obj;
                    }
                }
            }

            return obj;
        }

        /// <summary>
        /// Equal paths always get the same object for the lifetime of this application, so it can
        /// serve as a lock target; lock objects are never removed.
        /// </summary>
        public ICacheLock GetCacheLockObject(string cachePath)
        {
            return _cacheLocker[cachePath];
        }

        /// <summary>
        /// When true, GetEntityCache throws and the entity-cache invalidation methods return
        /// without doing anything.
        /// </summary>
        internal bool DisableCaches { get; set; }

        internal IEntityCollection<T> GetCachedEntities<T>() where T : EntityBase, new()
        {
            return this.GetEntityCache<T>().Entities;
        }

        internal IEntityCache<T> GetEntityCache<T>() where T : EntityBase, new()
        {
            return this.GetEntityCache<T, IEntityCache<T>>();
        }

        /// <summary>
        /// Returns the global cache for TEntity, first through the weak reference. If that
        /// reference is missing, collected or points to a disposed cache, it gets or creates the
        /// cache in the shared cache under the dummy configuration and refreshes the weak
        /// reference. Everything runs under the dictionary lock, taken before the per-path lock
        /// inside GetOrCreateCachedObject. Requests with different TCache types share one cache per
        /// entity, so the cast throws if the stored cache is not a TCache.
        /// </summary>
        [NotNull]
        internal TCache GetEntityCache<TEntity, TCache>()
            where TEntity : EntityBase, new()
            where TCache : class, IEntityCache<TEntity>
        {
            if (this.DisableCaches)
            {
                throw new InvalidOperationException("Caches are disabled.");
            }

            // Entity types kept in the per-configuration cache are rejected here.
            if (!EntityCache.IsGlobal<TEntity>())
            {
                throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, "Failed to get global entity cache! Entities of type {0} are not stored in the global but in the per-configuration cache.", typeof(TEntity).Name));
            }

            lock (this._entityCaches)
            {
                WeakReference weakReferenceCache;
                IEntityCache<TEntity> cache = null;

                if (this._entityCaches.TryGetValue(typeof(TEntity), out weakReferenceCache))
                {
                    if (weakReferenceCache.IsAlive)
                    {
                        cache = (TCache)weakReferenceCache.Target;
                    }
                }

                if (cache == null || cache.IsDisposed)
                {
                    var cacheKey = Cache.CreateCacheKey(typeof(TEntity));
                    // EntityCache.Create is the creation callback; GetOrCreateCachedObject
                    // initializes the new cache with the dummy configuration before storing it.
                    cache = this.GetOrCreateCachedObject<IEntityCache<TEntity>>(DummyConfiguration, cacheKey, EntityCache.Create<TEntity>);
                    this._entityCaches[typeof(TEntity)] = new WeakReference(cache);
                }

                return (TCache)cache;
            }
        }

        /// <summary>
        /// Drops both the weak reference and the shared-cache entry for one entity type, so the
        /// next GetEntityCache call has to create the cache again.
        /// </summary>
        internal void InvalidateEntityCache<TEntity>()
            where TEntity : EntityBase, new()
        {
            if (this.DisableCaches)
            {
                return;
            }

            if (!EntityCache.IsGlobal<TEntity>())
            {
                throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, "Failed to invalidate entity cache! Entities of type {0} are not stored in the global but in the per-configuration cache.", typeof(TEntity).Name));
            }

            // Uses the same lock as GetEntityCache, so a concurrent lookup cannot store a new weak
            // reference between the two removals.
            lock (this._entityCaches)
            {
                this._entityCaches.Remove(typeof(TEntity));

                // In case it was cached already...
                var cacheKey = Cache.CreateCacheKey(typeof(TEntity));
                var cachePath = Cache.CreateCachePath(this.DummyConfiguration, cacheKey);
                this.InvalidateCache(cachePath);
            }
        }

        /// <summary>
        /// Clears every type, then removes the path built from the dummy configuration's id alone.
        /// </summary>
        internal void InvalidateEntityCaches()
        {
            if (this.DisableCaches)
            {
                return;
            }

            lock (this._entityCaches)
            {
                this._entityCaches.Clear();

                // In case it was cached already...
                var cachePath = Cache.CreateCachePath(this.DummyConfiguration.Id);
                this.InvalidateCache(cachePath);
            }
        }

        /// <summary>
        /// Non-generic variant for an entity type known only at run time, used by
        /// InvalidateCache(request); unlike the generic one it does not check that the type is
        /// global.
        /// </summary>
        internal void InvalidateEntityCaches(Type type)
        {
            if (this.DisableCaches)
            {
                return;
            }

            lock (this._entityCaches)
            {
                this._entityCaches.Remove(type);

                // In case it was cached already...
                var cachePath = Cache.CreateCachePath(this.DummyConfiguration.Id, Cache.CreateCacheKey(type));
                this.InvalidateCache(cachePath);
            }
        }

        /// <summary>
        /// Created on first use and then kept for the application's lifetime.
        /// </summary>
        private Configuration DummyConfiguration
        {
            get
            {
                if (this._dummyConfiguration == null)
                {
                    this._dummyConfiguration = Configuration.CreateDummy();
                }

                return this._dummyConfiguration;
            }
        }

        /// <summary>
        /// The wrapped cache is created first, then the settings; the unit-service factory is
        /// fetched before this assembly's unit services are registered with it, and the JSON
        /// converters registered last are removed again in UninitializeApplication.
        /// </summary>
        protected override void InitApplication()
        {
            base.InitApplication();
            this._cache = new Cache(HttpRuntime.Cache);

            this.CreateSettings();
            this.UnitServiceFactory = Services.Get<IUnitServiceFactory>();
            this.UnitServiceFactory.Register(GetType().Assembly);
            BuiltInJsonSerializers.Register();
            BuiltInJsonDeserializers.Register();
        }

        protected override void LoadApplication()
        {
            // Reads _settings, which InitApplication has set by this point. The database version
            // returned below is not used, and the query runs only when configuration comes from
            // the database.
            if (this._settings.StatementProtocolSettings.Enabled)
            {
                this._statementProtocolHandler = new StatementProtocolHandler(
                    this.Services,
                    this._settings.StatementProtocolSettings);
                this._statementProtocolHandler.Start();
            }

            this.GetDatabaseVersion();
        }

        /// <summary>
        /// Checks if the expected version of the base configuration.
        /// </summary>
        /// <param name="expectedVersion">The expected version.</param>
        /// <exception cref="ConfigurationDatabaseException">The version of the base configuration (xxx) does not match the version of the application. (a vs. b)</exception>
        public void AssertConfigurationVersion(Version expectedVersion)
        {
            // Returns without checking when configuration does not come from the database or when
            // the check is disabled. A null expectedVersion also passes without a query; otherwise
            // the version is read for CheckConfigurationName and VerticalId, stored in the
            // settings and compared by Equals, and "<invalid>" is reported when nothing was read.
            if (!Settings.Current.ConfigurationFromDatabase)
            {
                return;
            }

            if (!this._settings.EnableVersionCheck)
            {
                return;
            }

            bool isValid = true;
            Version currentVersion = null;

            if (expectedVersion != null)
            {
                using (var connection = Database.OpenConnection())
                {
                    var dao = new ConfigurationInfoDao { Connection = connection };
                    currentVersion = dao.ReadConfigurationVersion(this._settings.CheckConfigurationName, this._settings.VerticalId);
                    this._settings.ConfigurationVersion = currentVersion;

                    isValid = currentVersion != null && currentVersion.Equals(expectedVersion);
                }
            }

            if (!isValid)
            {
                throw new ConfigurationDatabaseException(
                    String.Format(
                        CultureInfo.CurrentCulture,
                        "The version of the base configuration ({0}) does not match the version of the application. ({1} vs {2})",
                        this._settings.CheckConfigurationName,
                        currentVersion != null ? currentVersion.ToString() : "<invalid>",
                        expectedVersion));
            }
        }

        #region Enterprise

        /// <summary>
        /// Returns the highest version in PORTAL_DBVERSION, or null when configuration does not
        /// come from the database; the cast expects the query to produce a string.
        /// </summary>
        public string GetDatabaseVersion()
        {
            if (!Settings.Current.ConfigurationFromDatabase)
            {
                return null;
            }

            using (var connection = Database.OpenConnection())
            {
                return (string)connection.ExecuteQueryScalar("select max(version) from PORTAL_DBVERSION");
            }
        }

        #endregion Enterprise

        /// <summary>
        /// Throws when the section is missing. The Enterprise properties are assigned from the node
        /// before Settings is built from it, and Settings.Current is set before Load runs.
        /// </summary>
        private void CreateSettings()
        {
            var node = Services.Get<IXmlSettingsProvider>().GetConfigurationSection();

            if (node == null)
            {
                throw new InvalidOperationException(String.Format(CultureInfo.InvariantCulture, "Missing required configuration section '{0}'.", "update.configuration"));
            }

            // Assign Enterprise properties
            AssignEnterpriseProperties(node);

            this._settings = new Settings(node);
            Settings.Current = this._settings;

            if (this._settings.ConfigurationFromDatabase)
            {
                this._settings.Load();
            }
        }

        /// <summary>
        /// Copies element values, or each element's default when it is absent, onto static
        /// properties of Application through reflection; an empty serial stops there. Otherwise the
        /// serial is converted to plain text, and bit 2 of its character at index 25 sets
        /// IsEnterpriseVersion. The empty catch swallows every exception, so for example a plain
        /// serial shorter than 26 characters leaves the flag unset, and a failure part way through
        /// leaves the remaining properties unassigned.
        /// </summary>
        private static void AssignEnterpriseProperties(XmlNode node)
        {
            try
            {
                // Serial
                var serial = node.GetElementText("Serial", string.Empty);
                typeof(update.Lib.ComponentModel.Application).GetProperty("SerialNumber").SetValue(null, serial);

                // AuthService
                var authServiceEndpoint = node.GetElementText("AuthServiceEndpoint", "https://cloudbackup.example/AuthService/");
                typeof(update.Lib.ComponentModel.Application).GetProperty("AuthServiceEndpoint").SetValue(null, authServiceEndpoint);

                // OnDemand service
                var onDemandServiceEndpoint = node.GetElementText("OnDemandServiceEndpoint", "https://cloudbackup.example/OnDemandService/");
                typeof(update.Lib.ComponentModel.Application).GetProperty("OnDemandServiceEndpoint").SetValue(null, onDemandServiceEndpoint);

                // CrmWeb url, user name, password
                var crmWebUrl = node.GetElementText("CrmWebUrl", string.Empty);
                typeof(update.Lib.ComponentModel.Application).GetProperty("CrmWebUrl").SetValue(null, crmWebUrl);
                var crmWebUserName = node.GetElementText("CrmWebUserName", "SU");
                typeof(update.Lib.ComponentModel.Application).GetProperty("CrmWebUserName").SetValue(null, crmWebUserName);
                var crmWebPassword = node.GetElementText("CrmWebPassword", string.Empty);
                typeof(update.Lib.ComponentModel.Application).GetProperty("CrmWebPassword").SetValue(null, crmWebPassword);

                //determines the "Is Enterprise Version" state
                if (String.IsNullOrEmpty(serial))
                {
                    return;
                }

                var serialValidator = new SerialValidator(false, false, false);
                var plainSerial = serialValidator.GetPlain(serial);

                if (String.IsNullOrWhiteSpace(plainSerial))
                {
                    return;
                }

                if ((plainSerial[25] & 2) == 2)
                {
                    typeof(update.Lib.ComponentModel.Application).GetProperty("IsEnterpriseVersion").SetValue(null, true);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Handle returned per cache path; the instance itself is the Monitor target in the
        /// GetOrCreateCachedObject methods.
        /// </summary>
        public interface ICacheLock
        {
            bool IsLocked { get; set; }
        }

        /// <summary>
        /// Get-or-add of lock objects: a TryGetValue without locking first, then a second check
        /// under a lock on the dictionary, so two threads asking for a new path receive the same
        /// object.
        /// </summary>
        private class CacheLocker
        {
            private readonly ConcurrentDictionary<string, ICacheLock> _locks = new ConcurrentDictionary<string, ICacheLock>();

            public ICacheLock this[string cachePath]
            {
                get
                {
                    if (cachePath == null)
                    {
                        throw new ArgumentNullException("cachePath");
                    }

                    ICacheLock syncObject;
                    // A stored null counts as missing and is replaced.
                    if (!_locks.TryGetValue(cachePath, out syncObject) || syncObject == null)
                    {
                        lock (_locks)
                        {
                            if (!_locks.TryGetValue(cachePath, out syncObject) || syncObject == null)
                            {
                                syncObject = new CacheLock();
                                _locks[cachePath] = syncObject;
                            }
                        }
                    }

                    return syncObject;
                }
            }

            private class CacheLock : ICacheLock
            {
                public bool IsLocked { get; set; }
            }
        }
    }
}
