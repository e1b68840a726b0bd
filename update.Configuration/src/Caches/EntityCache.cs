/*
 * Creates and initializes caches of entity records, one per configuration. The static EntityCache
 * picks a specialized cache class for registered entity types and a plain EntityCache<T> for all
 * others; it separately reports which types are global. EntityCache<T>.Init may run once. It binds
 * the cache to a configuration id and loads all records of T, except for the dummy configuration,
 * whose cache stays empty. Dispose clears the loaded collection.
 */
namespace update.Configuration.Caches
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using update.Configuration.Entities;

    internal static class EntityCache
    {
        #region Static Fields

        /// <summary>
        /// Maps entity types to factories of specialized caches; types not listed here fall back to
        /// the plain generic cache.
        /// </summary>
        private static readonly IDictionary<Type, Func<object>> _creators =
            new Dictionary<Type, Func<object>>();

        /// <summary>
        /// Filled independently of _creators: some global types have no specialized cache, and some
        /// specialized types are not global.
        /// </summary>
        private static readonly ISet<Type> _globalCacheTypes = new HashSet<Type>();

        #endregion

        #region Constructors and Destructors

        [SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline")]
        static EntityCache()
        {
            _creators[typeof(TextGroup)] = () => new TextGroupCache();
            _creators[typeof(Catalog)] = () => new CatalogCache();
            _creators[typeof(ConfigurationInfo)] = () => new ConfigurationInfoCache();
            _creators[typeof(Table)] = () => new TableCache();
            _creators[typeof(CrmProcess)] = () => new CrmProcessCache();
            _creators[typeof(DefaultUserSetting)] = () => new DefaultUserSettingCache();
            _creators[typeof(Language)] = () => new LanguageCache();
            _creators[typeof(Query)] = () => new QueryCache<Query>();
            _creators[typeof(Filter)] = () => new QueryCache<Filter>();

            _globalCacheTypes.Add(typeof(Catalog));
            _globalCacheTypes.Add(typeof(ConfigurationInfo));
            _globalCacheTypes.Add(typeof(Table));
            _globalCacheTypes.Add(typeof(CrmProcess));
            _globalCacheTypes.Add(typeof(FieldControlTypeInfo));
            _globalCacheTypes.Add(typeof(WebConfigType));
            _globalCacheTypes.Add(typeof(AnalysisFlag));
            _globalCacheTypes.Add(typeof(AnalysisFieldType));
            _globalCacheTypes.Add(typeof(Language));
            _globalCacheTypes.Add(typeof(User));
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// The factory result is cast to IEntityCache&lt;T&gt;, so a registered cache that does not
        /// implement it for T throws InvalidCastException here. The returned cache is not yet
        /// initialized; Init still has to be called with a configuration.
        /// </summary>
        public static IEntityCache<T> Create<T>() where T : EntityBase, new()
        {
            Func<object> func;
            if (_creators.TryGetValue(typeof(T), out func))
            {
                return (IEntityCache<T>)func();
            }

            return new EntityCache<T>();
        }

        /// <summary>
        /// Only a lookup of T in the fixed set filled by the static constructor.
        /// </summary>
        public static bool IsGlobal<T>() where T : EntityBase, new()
        {
            return _globalCacheTypes.Contains(typeof(T));
        }

        #endregion
    }

    [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleClass", Justification = "Reviewed. Suppression is OK here.")]
    internal class EntityCache<T> : IEntityCache<T>, IInitWithConfig, IDisposable
        where T : EntityBase, new()
    {
        /// <summary>
        /// Set before loading starts, so Init cannot be repeated even if the load throws.
        /// </summary>
        private bool _isInitialized;

        public IEntityCollection<T> Entities { get; protected set; }

        public int ConfigId { get; protected set; }

        /// <summary>
        /// Throws ArgumentNullException for a null config and InvalidOperationException on a second
        /// call. Entities is replaced by a new collection; for a dummy configuration it stays
        /// empty. Subclasses override ReadAllEntities to change where the records come from.
        /// </summary>
        public virtual void Init(Configuration config)
        {
            if (config == null)
            {
                throw new ArgumentNullException("config");
            }

            if (_isInitialized)
            {
                throw new InvalidOperationException("Duplicate initialization of a cache object.");
            }

            _isInitialized = true;

            ConfigId = config.Id;
            this.Entities = EntityCollection.Create<T>();
            if (config.IsDummyConfiguration)
            {
                return;
            }

            this.Entities.Build(config, this.ReadAllEntities<T>(config));
        }

        public bool IsDisposed { get; private set; }

        /// <summary>
        /// Uses the current culture and the short type name, for example
        /// EntityCache&lt;Table&gt;(ConfigId: 3).
        /// </summary>
        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture, "EntityCache<{0}>(ConfigId: {1})", typeof(T).Name, ConfigId);
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual IEnumerable<TEntity> ReadAllEntities<TEntity>(Configuration config) where TEntity : EntityBase, new()
        {
            return EntityTools.Find<TEntity>(config, null);
        }

        /// <summary>
        /// A second or later call does nothing. Only the disposing path clears Entities, and the
        /// collection object stays assigned afterwards.
        /// </summary>
        protected virtual void Dispose(bool isDisposing)
        {
            if (!this.IsDisposed)
            {
                if (isDisposing)
                {
                    IEntityCollection<T> entities = this.Entities;
                    if (entities != null)
                    {
                        entities.Clear();
                    }
                }

                this.IsDisposed = true;
            }
        }
    }
}
