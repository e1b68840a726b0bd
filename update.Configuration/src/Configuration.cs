/*
 * Represents one configuration in a parent chain, loading its metadata, parent, web config values
 * and per-type entity caches only when first needed. Most members call AssertInitialized first,
 * which runs Init once under a lock on the instance. Init reads the configuration record, builds
 * the parent Configuration from that record or from an explicit parent id list, initializes it,
 * and records the id hierarchy. Web config values are built once by merging this configuration's
 * own values over the parent's built dictionary, so a child name hides the parent's. Entity caches
 * are held through weak references and fetched again from the application's cache store when they
 * have been collected or disposed. Refresh clears the lazy fields so the next access rebuilds
 * them.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Xml;

using update.Configuration.Caches;
using update.Configuration.Contracts;
using update.Configuration.Contracts.Services;
using update.Configuration.Dao;
using update.Configuration.Entities;
using update.Configuration.Extensions;
using update.Configuration.Readers;
using update.Lib;
using update.Lib.Collections;
using update.Lib.ComponentModel;
using update.Lib.Compression.GZip;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Lib.Logging;
using ConfigurationInfo = update.Configuration.Entities.ConfigurationInfo;
using FieldLabel = update.Configuration.Contracts.FieldLabel;
using WebConfigParameter = update.Configuration.Entities.WebConfigParameter;

namespace update.Configuration
{
	[SuppressMessage("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces")]
	internal sealed class Configuration : IConfiguration, IWebConfigurationValueService, IConfigurationInfo, IConfigAndVerticalId, IConfigId, IVerticalId
	{
		#region Entity caching
		/// <summary>
		/// Returns the entity collection of the cache that GetEntityCache resolves, so it throws in
		/// the same cases.
		/// </summary>
		internal IEntityCollection<T> GetCachedEntities<T>() where T : EntityBase, new()
		{
			return GetEntityCache<T>().Entities;
		}

		internal IEntityCache<T> GetEntityCache<T>() where T : EntityBase, new()
		{
			return GetEntityCache<T, IEntityCache<T>>();
		}

		/// <summary>
		/// Global entity types go to the application-wide cache. Other types are looked up in
		/// _entityCaches by entity type, and if the weak reference has died or the cache is
		/// disposed, the cache is fetched or created in the application's store under a key built
		/// from the type and this configuration. Throws InvalidOperationException when the
		/// application disables caches, so callers must handle that mode separately.
		/// </summary>
		internal TCache GetEntityCache<TEntity, TCache>() where TEntity : EntityBase, new() where TCache : class, IEntityCache<TEntity>
		{
			if (_application.DisableCaches)
			{
				throw new InvalidOperationException("Caches are disabled.");
			}

			if (EntityCache.IsGlobal<TEntity>())
			{
				return _application.GetEntityCache<TEntity, TCache>();
			}

			// Loads the configuration before it is registered with the catalog cache and used to
			// build a cache key.
			AssertInitialized();

			#region Attaching associated catalogs to the cache

			// Double-checked flag: this instance's catalogs are added to the shared catalog cache
			// only once. The lock is on the shared CatalogCache, so registrations from different
			// configurations run one at a time.
			if (_isCatalogCacheInitialized == false)
			{
				CatalogCache catalogCache = CatalogCache.Current;
				lock (catalogCache)
				{
					if (_isCatalogCacheInitialized == false)
					{
						catalogCache.AddCatalogsUsedBy(this);

						// Ensure that everything above happens before the assignment below.
						Thread.MemoryBarrier();
						_isCatalogCacheInitialized = true;
					}
				}
			}

			#endregion

			Type entityType = typeof(TEntity);
			lock (_entityCaches)
			{
				IEntityCache<TEntity> cache = null;
				WeakReference cacheRef;
				// A dead weak reference and a disposed cache both fall through to the fetch below,
				// so either case is replaced without the caller noticing.
				if (_entityCaches.TryGetValue(entityType, out cacheRef) && cacheRef.IsAlive)
				{
					cache = (IEntityCache<TEntity>)cacheRef.Target;
				}
				if (cache == null || cache.IsDisposed)
				{
					string key = Cache.CreateCacheKey(typeof(TEntity), this);
					cache = _application.GetOrCreateCachedObject<IEntityCache<TEntity>>(this, key, EntityCache.Create<TEntity>);
					// The weak reference alone does not keep the cache alive; the local dictionary
					// only avoids a repeated store lookup.
					_entityCaches[entityType] = new WeakReference(cache);
				}
				// The cast throws InvalidCastException if the cached instance is not of the
				// requested TCache type.
				return (TCache)cache;
			}
		}

		/// <summary>
		/// Follows the same routing as GetEntityCache. It does nothing when caches are disabled and
		/// forwards global types to the application. Otherwise it drops the local weak reference
		/// and invalidates the application entry, so the next GetEntityCache call creates a new
		/// cache.
		/// </summary>
		internal void InvalidateEntityCache<TEntity>() where TEntity : EntityBase, new()
		{
			if (_application.DisableCaches)
			{
				return;
			}

			if (EntityCache.IsGlobal<TEntity>())
			{
				_application.InvalidateEntityCache<TEntity>();
				return;
			}

			lock (_entityCaches)
			{
				_entityCaches.Remove(typeof(TEntity));

				// The path is built from the same key GetEntityCache uses, so it targets the entry
				// that call would return.
				string cachePath = Cache.CreateCachePath(this, Cache.CreateCacheKey(typeof(TEntity), this));
				_application.InvalidateCache(cachePath);
			}
		}
		#endregion

		#region Entity cache fields
		/// <summary>
		/// Maps each entity type to a weak reference to its per-configuration cache; every access
		/// locks the dictionary itself.
		/// </summary>
		private readonly IDictionary<Type, WeakReference> _entityCaches = new Dictionary<Type, WeakReference>();
		/// <summary>
		/// Weak reference to the XmlCache; InvalidateCaches sets it to null.
		/// </summary>
		private WeakReference _xmlCache;
		/// <summary>
		/// Becomes true once this configuration's catalogs have been added to CatalogCache.Current.
		/// </summary>
		private bool _isCatalogCacheInitialized;
		#endregion

		#region Caching

		// NOTE: The following are marked internal since the configuration subsystem
		// implementation requires them. Please create wrappers if you need to use them
		// outside of the configuration subsystem.
		internal XmlCache XmlCache
		{
			// Uses the weak-reference pattern of the entity caches, but takes no lock and does not
			// check DisableCaches. A collected target is fetched again from the application store
			// by a key built from "XmlCache" and this configuration.
			get
			{
				XmlCache xmlCache = null;
				if (_xmlCache != null && _xmlCache.IsAlive)
				{
					xmlCache = (XmlCache)_xmlCache.Target;
				}
				if (xmlCache == null)
				{
					string key = Cache.CreateCacheKey("XmlCache", this);
					xmlCache = _application.GetOrCreateCachedObject<XmlCache>(this, key);
					_xmlCache = new WeakReference(xmlCache);
				}
				return xmlCache;
			}
		}

		/// <summary>
		/// Drops only the local references. The application's cache entries stay in place, so a
		/// later lookup can return the same cache objects if the store still holds them.
		/// </summary>
		private void InvalidateCaches()
		{
			lock (_entityCaches)
			{
				_entityCaches.Clear();
			}
			_xmlCache = null;
		}

		/// <summary>
		/// Drops the local reference for one entity type only; the application store is untouched.
		/// </summary>
		private void InvalidateCaches(Type type)
		{
			lock (_entityCaches)
			{
				_entityCaches.Remove(type);
			}
		}
		#endregion

		/// <summary>
		/// Enumerates lazily. Each value that implements IAssertValue refreshes its Value from the
		/// catalog cache just before it is yielded.
		/// </summary>
		public IEnumerable<WebConfigValue> WebConfigValues
		{
			get
			{
				var values = AssertWebConfig();
				foreach (WebConfigValue value in values.Values)
				{
					var assert = value as IAssertValue;
					if (assert != null)
					{
						assert.AssertValue(this);
					}
					yield return value;
				}
			}
		}

		public string this[string webConfigValueName]
		{
			get { return GetWebConfigValue(webConfigValueName, null); }
		}

		/// <summary>
		/// Returns defaultValue both when the name is unknown and when the stored value is null; an
		/// empty string is returned as is.
		/// </summary>
		public string GetWebConfigValue(string name, string defaultValue)
		{
			WebConfigValue param = GetWebConfigValue(name);
			if (param != null && param.Value != null)
			{
				return param.Value;
			}

			return defaultValue;
		}

		/// <summary>
		/// The lookup is ordinal and case-sensitive, matching the comparer in BuildWebConfigValues.
		/// Catalog-backed values are resolved again on every call, which mutates the shared
		/// dictionary entry in place.
		/// </summary>
		internal WebConfigValue GetWebConfigValue(string name)
		{
			if (AssertWebConfig().TryGetValue(name, out var param) == false)
			{
				return null;
			}

			if (param is IAssertValue assert)
			{
				assert.AssertValue(this);
			}

			return param;
		}

		[NotNull]
		private IDictionary<string, WebConfigValue> AssertWebConfig()
		{
			// The pattern works since reference reads and writes are atomic.
			IDictionary<string, WebConfigValue> values = _webConfigValues;
			// This instance lock is the same one AssertInitialized takes. C# locks are reentrant,
			// so the AssertInitialized call inside does not deadlock.
			if (values == null)
			{
				lock (this)
				{
					values = _webConfigValues;
					if (values == null)
					{
						AssertInitialized();

						// The field is assigned only after the full build, so other threads never
						// see a half-filled dictionary.
						values = _webConfigValues = BuildWebConfigValues();
					}
				}
			}
			return values;
		}

		[NotNull]
		private IDictionary<string, WebConfigValue> BuildWebConfigValues()
		{
			AssertInitialized();

			// Names compare ordinally, so "Foo" and "foo" are distinct entries.
			var list = new Dictionary<string, WebConfigValue>(StringComparer.Ordinal);

			// Parameter definitions are searched in this and the parent configurations, bypassing
			// caches whenever the application disables them.
			var lookup = new EntityLookupOptions<WebConfigParameter>(
				EntityLookupScope.ThisOrParentConfiguration, _application.DisableCaches ? CachePolicy.BypassCaches : CachePolicy.UseCaches);

			// Can be null; when it is, no value is filtered out as deleted.
			var sessionServices = Session.Current;

			// Get values from the web configs belonging to the config hierarchy.
			foreach (WebConfigParameterValue value in EntityTools.Find<WebConfigParameterValue>(this))
			{
				// We have to materialize the virtual value of the catalog or web configs without a catalog element.
				WebConfigValue virtualValue;
				// A positive CatalogValueId means the text comes from a catalog and is filled in
				// later by AssertValue. Otherwise the stored text is copied with trailing
				// whitespace trimmed, e.g. "42  " becomes "42".
				if (value.CatalogValueId > 0)
				{
					virtualValue = new CatalogWebConfigValue
					{
						ConfigurationId = _configId,
						UnitId = value.Id,
						UnitType = UnitType.WebConfig,
						Name = value.Name,
						CatalogValueId = value.CatalogValueId
					};
				}
				else
				{
					virtualValue = new WebConfigValue
					{
						ConfigurationId = _configId,
						UnitId = value.Id,
						UnitType = UnitType.WebConfig,
						Name = value.Name,
						Value = value.Value
					};
					if (virtualValue.Value != null)
					{
						virtualValue.Value = virtualValue.Value.TrimEnd();
					}
				}

				// Get the type, but allow a deleted element to act as a null placeholder.
				WebConfigParameter entity;
				EntityHierarchy.TryGetByName(this, virtualValue.Name, lookup, out entity);
				// The value is dropped only when its definition exists, has a non-negative
				// ProcessId, a session is current, and that session marks it Deleted. With no
				// session, even a deleted definition's value is kept. A missing definition leaves
				// Type null.
				if (entity == null || entity.ProcessId < 0 || sessionServices == null || entity.GetEntityState(sessionServices) != ProcessState.Deleted)
				{
					WebConfigType type = (entity != null) ? entity.GetParameterType(this) : null;
					virtualValue.Type = (type != null) ? type.Name : null;

					// A later value with the same name overwrites an earlier one, so the order
					// returned by EntityTools.Find decides which one wins.
					list[virtualValue.Name] = virtualValue;
				}
			}

			// Add values from the parent configuration, by only selecting the names from the parent list
			// that doesn't already exist in the child list.
			if (Parent != null)
			{
				// The parent's dictionary is built and cached through its own AssertWebConfig, so
				// the merge recurses up the chain. The parent's value objects are shared by
				// reference, not copied.
				foreach (var value in Parent.AssertWebConfig().Values)
				{
					if (!list.ContainsKey(value.Name))
					{
						list[value.Name] = value;
					}
				}
			}

			return list;
		}

		/// <summary>
		/// Web config value whose text is a catalog entry's CrmCode in invariant culture, resolved
		/// on each access rather than when the dictionary is built.
		/// </summary>
		private class CatalogWebConfigValue : WebConfigValue, IAssertValue
		{
			public int CatalogValueId { get; set; }

			public void AssertValue(Configuration config)
			{
				// Intentionally call the catalog cache directly.
				CatalogValue value = CatalogCache.Current.GetValueOrDefault(CatalogValueId);
				// When the catalog value is not found, Value keeps whatever it held before.
				if (value != null)
				{
					Value = value.CrmCode.ToString(CultureInfo.InvariantCulture);
				}
			}
		}


		/// <summary>
		/// Readonly identity: the id never changes after construction, and Refresh keeps it.
		/// </summary>
		private readonly int _configId = -1;
		/// <summary>
		/// -1 means no offline configuration; Init overwrites it from the configuration record.
		/// </summary>
		private int _offlineConfigId = -1;
		/// <summary>
		/// -2 marks the language id as not yet resolved by LanguageId.
		/// </summary>
		private int _dbLanguageId = -2;

		/// <summary>
		/// Records identity only; name, parent and the other metadata are loaded later by Init. A
		/// negative verticalId falls back to the vertical in the current settings. Dummy ids get
		/// the name "Dummy" and are updateable, but still go through Init on first access.
		/// </summary>
		private Configuration(int configId, LanguageUid crmLanguage, IEnumerable<int> parentIds = null, int verticalId = -1)
		{
			_application = ConfigurationApplication.Current;

			_configId = configId;
			_vertical = verticalId < 0 ? Settings.Current.VerticalId : verticalId;
			_language = crmLanguage;
			_parentIds = parentIds == null ? null : parentIds.ToArrayOrNull();

			// Trace logging for readers switches unit richness to Inefficient.
			if (Log.Current.IsLogged(LogFacilities.Readers, LogLevel.Trace))
			{
				UnitRichness = UnitRichnessType.Inefficient;
			}

			StaticParentId = -1;
			if (ConfigurationIds.IsDummyConfigurationId(configId))
			{
				_name = "Dummy";
				_isDummyConfiguration = true;
				_isUpdateable = true;
			}
		}

		/// <summary>
		/// Child with an already known parent. Init still runs on first access and replaces this
		/// parent with a new instance if the stored record names a parent with a non-negative id.
		/// </summary>
		private Configuration(Configuration parent, int configId)
			: this(configId, parent.Language)
		{
			_parent = parent;
		}


		/// <summary>
		/// Builds an in-memory dummy child that is already marked initialized, so Init never runs
		/// for it. It takes a new id from a static counter, and shares the parent's web config
		/// dictionary instance, language id and parent id list. Calling parent.AssertWebConfig here
		/// forces the parent's values to be built.
		/// </summary>
		private Configuration(Configuration parent, bool createWithDynamicParent, int staticParentConfigId)
		{
			if (parent == null)
			{
				throw new ArgumentNullException("parent");
			}

			_parent = parent;
			_application = parent._application;

			// Interlocked keeps ids unique across threads. Increment returns the new value, so the
			// first dummy gets 100000002.
			_configId = Interlocked.Increment(ref _nextDummyConfigurationId);
			_name = "Dummy";
			StaticParentId = staticParentConfigId;
			_vertical = parent._vertical;

			_language = parent._language;
			_isDummyConfiguration = true;
			_isInitialized = true;
			_createWithDynamicParent = createWithDynamicParent;
			_webConfigValues = parent.AssertWebConfig();
			_isUpdateable = true;
			_dbLanguageId = parent._dbLanguageId;
			_parentIds = parent._parentIds;

			if (Log.Current.IsLogged(LogFacilities.Readers, LogLevel.Trace))
			{
				UnitRichness = UnitRichnessType.Inefficient;
			}
		}


		/// <summary>
		/// Copies id, language and vertical into a new, uninitialized instance, optionally with a
		/// new parent id list. StaticParentId is copied only when the id counts as a dummy id.
		/// </summary>
		public static Configuration Create([NotNull] Configuration config, IEnumerable<int> parentIds = null)
		{
			Configuration instance = new Configuration(config.Id, config.Language, parentIds, config.Vertical);

			if (instance.IsDummyConfiguration)
			{
				instance.StaticParentId = config.StaticParentId;
			}

			return instance;
		}

		public static Configuration Create(
			int configId, LanguageUid crmLanguage, IEnumerable<int> parentIds = null, int verticalId = -1)
		{
			return new Configuration(configId, crmLanguage, parentIds, verticalId);
		}

		public static Configuration Create([NotNull] Configuration parent, int configId)
		{
			if (parent == null)
			{
				throw new ArgumentNullException("parent");
			}

			return new Configuration(parent, configId);
		}


		public static Configuration CreateDummy([NotNull] Configuration parent, bool createWithDynamicParent, int staticParentConfigId)
		{
			if (parent == null)
			{
				throw new ArgumentNullException("parent");
			}

			return new Configuration(parent, createWithDynamicParent, staticParentConfigId);
		}

		/// <summary>
		/// Uses DummyConfigurationId (-10) with an invalid language and the vertical from the
		/// current settings.
		/// </summary>
		public static Configuration CreateDummy()
		{
			return Create(DummyConfigurationId, LanguageUid.Invalid, null, -1);
		}

		/// <summary>
		/// Turns a dummy into a configuration with a user configuration id. If the dummy has a
		/// parent id list, that list and its vertical are kept. Otherwise its Parent is used, which
		/// may initialize the dummy, and the vertical comes from the current settings.
		/// </summary>
		public static Configuration CreateFromDummy([NotNull] Configuration dummy, int configId)
		{
			if (dummy == null)
			{
				throw new ArgumentNullException("dummy");
			}

			if (dummy.IsDummyConfiguration == false)
			{
				throw new ArgumentException(
					"Failed to create user configuration from a dummy configuration! The source " +
					"configuration is not a dummy configuration",
					"dummy");
			}

			if (ConfigurationIds.IsUserConfigurationId(configId) == false)
			{
				throw new ArgumentException(
					"Failed to create user configuration from a dummy configuration! The source " +
					"configuration is not a dummy configuration",
					"configId");
			}

			if (dummy._parentIds != null)
			{
				return new Configuration(configId, dummy.Language, dummy._parentIds, dummy._vertical);
			}

			return new Configuration(dummy.Parent, configId);
		}


		/// <summary>
		/// Same id, language, parents and static parent, but with vertical 0 instead of this
		/// instance's vertical.
		/// </summary>
		public IConfiguration CreateBaseConfiguration()
		{
			return new Configuration(_configId, _language, _parentIds, 0)
			{
				StaticParentId = StaticParentId
			};
		}


		internal ConfigurationApplication Application
		{
			get { return _application; }
		}

		public Configuration Parent
		{
			get
			{
				AssertInitialized();
				return _parent;
			}
		}

		public bool CreateWithDynamicParent
		{
			get { return _createWithDynamicParent; }
		}

		/// <summary>
		/// Reads DesignerConfiguration.PublicSaveConfiguration. When it is missing or resolves to
		/// -1, access goes to the parent, and further ancestors are searched only when
		/// DesignerConfiguration.AccessPublicParentConfigurations is "1" or "true". Any other id
		/// loads that configuration from the application in this language. The result is kept until
		/// Refresh with ClearCache.
		/// </summary>
		public UnitConfigurationAccessInfo PublicUnitConfigurationAccess
		{
			get
			{
				if (_isPublicUnitConfigurationAccessInitialized == false)
				{
					var configId = GetWebConfigValue(
						"DesignerConfiguration.PublicSaveConfiguration", "-1").TryParseInt32(-1);
					if (configId == -1)
					{
						AssertInitialized();
						var allowParentConfigs =
							this["DesignerConfiguration.AccessPublicParentConfigurations"];
						var scope = allowParentConfigs == "1" || allowParentConfigs == "true" ?
							EntityLookupScope.ThisOrParentConfiguration : EntityLookupScope.ThisConfigurationOnly;
						_publicUnitConfigurationAccess = new UnitConfigurationAccessInfo(Parent, scope);
					}
					else
					{
						_publicUnitConfigurationAccess = new UnitConfigurationAccessInfo(
							(Configuration)Application.GetConfiguration(configId, Language), EntityLookupScope.ThisConfigurationOnly);
					}

					_isPublicUnitConfigurationAccessInitialized = true;
				}
				return _publicUnitConfigurationAccess;
			}
		}

		public UnitRichnessType UnitRichness
		{
			get { return _unitRichness; }
			set { _unitRichness = value; }
		}

		IConfigurationApplication IConfiguration.Application
		{
			get { return _application; }
		}

		/// <summary>
		/// Read-only when the application is offline, when configuration is not read from the
		/// database, or when the record is not updateable. Only the last check forces
		/// initialization.
		/// </summary>
		public bool IsReadOnly
		{
			get
			{
				if (Application.IsOffline)
				{
					return true;
				}

				if (Settings.Current.ConfigurationFromDatabase == false)
				{
					return true;
				}

				return IsUpdateable == false;
			}
		}

		public int Id
		{
			get { return _configId; }
		}

		public string Name
		{
			get
			{
				AssertInitialized();
				return _name;
			}
		}

		public int ParentId
		{
			get
			{
				AssertInitialized();
				if (_parent != null)
				{
					return _parent.Id;
				}
				return -1;
			}
		}

		/// <summary>
		/// Stays -1 unless Init sets it from the record's parent id, a dummy constructor sets it,
		/// or Create copies it.
		/// </summary>
		public int StaticParentId { get; private set; }

		public string Description
		{
			get
			{
				AssertInitialized();
				return _description;
			}
		}

		public string OfflineName
		{
			get
			{
				AssertInitialized();
				if (_offlineConfig == null)
				{
					return null;
				}
				return _offlineConfig.Name;
			}
		}

		IConfiguration IConfiguration.Parent
		{
			get
			{
				AssertInitialized();
				return _parent;
			}
		}

		public int OfflineConfigurationId
		{
			get
			{
				AssertInitialized();
				return _offlineConfigId;
			}
		}

		/// <summary>
		/// Built only when the record names a non-negative offline id. It is constructed directly
		/// in this language, not obtained from the application.
		/// </summary>
		public IConfiguration OfflineConfiguration
		{
			get
			{
				AssertInitialized();
				if (_offlineConfig == null && _offlineConfigId >= 0)
				{
					_offlineConfig = new Configuration(_offlineConfigId, Language);
				}
				return _offlineConfig;
			}
		}

		public int Vertical
		{
			get { return _vertical; }
		}

		/// <summary>
		/// Resolved once through LanguageCache. Dummies made from a parent copy the parent's field,
		/// whether or not it was resolved.
		/// </summary>
		public int LanguageId
		{
			get
			{
				if (_dbLanguageId == -2)
				{
					AssertInitialized();
					_dbLanguageId = LanguageCache.Current.ToLanguageId(Language);
				}
				return _dbLanguageId;
			}
		}

		public LanguageUid Language
		{
			get { return _language; }
		}

		public bool IsUpdateable
		{
			get
			{
				AssertInitialized();
				return _isUpdateable;
			}
		}

		public bool IsDummyConfiguration
		{
			get { return _isDummyConfiguration; }
		}

		/// <summary>
		/// The suffix check is case- and culture-sensitive. User configuration ids short-circuit
		/// before Name forces initialization.
		/// </summary>
		public bool IsSelfAdminConfiguration
		{
			get { return ConfigurationIds.IsUserConfigurationId(_configId) == false && Name.EndsWith("_SelfAdmin", StringComparison.CurrentCulture); }
		}

		public bool IsSelfAdminDevConfiguration
		{
			get { return ConfigurationIds.IsUserConfigurationId(_configId) == false && Name.EndsWith("_SelfAdminDev", StringComparison.CurrentCulture); }
		}

		/// <summary>
		/// Created lazily; Refresh with ClearCache discards it.
		/// </summary>
		public IDatabaseSchemaLabels DatabaseSchemaLabels
		{
			get
			{
				if (_databaseSchemaLabels == null)
				{
					_databaseSchemaLabels = new Labels(this);
				}
				return _databaseSchemaLabels;
			}
		}

		int IConfigId.ConfigId
		{
			get { return Id; }
		}

		int IVerticalId.VerticalId
		{
			get { return Vertical; }
		}

		public IConfigAndVerticalIdHierarchy Hierarchy
		{
			get
			{
				AssertInitialized();
				return _hierarchy;
			}
		}


		public bool HasParent()
		{
			AssertInitialized();
			return _parent != null;
		}

		/// <summary>
		/// ClearCache resets the lazy fields, so the next access runs Init again and rebuilds web
		/// config values and label lookups. ApplicationCache also invalidates this id in the
		/// application, except for dummies. ParentConfiguration repeats the same options up the
		/// chain.
		/// </summary>
		public void Refresh(RefreshOptions options)
		{
			if ((options & RefreshOptions.ClearCache) == RefreshOptions.ClearCache)
			{
				_databaseSchemaLabels = null;
				_publicUnitConfigurationAccess = null;
				InvalidateCaches();
				_isInitialized = false;
				_webConfigValues = null;
				_isPublicUnitConfigurationAccessInitialized = false;
			}
			if (_isDummyConfiguration == false && ((options & RefreshOptions.ApplicationCache) == RefreshOptions.ApplicationCache))
			{
				Application.InvalidateCache(Id);
			}
			if ((options & RefreshOptions.ParentConfiguration) == RefreshOptions.ParentConfiguration && _parent != null)
			{
				_parent.Refresh(options);
			}
		}

		/// <summary>
		/// Narrower form: clears only the local cache for the entity type mapped from unitType, if
		/// one exists, and asks the application to invalidate by unit type.
		/// </summary>
		public void Refresh(UnitType unitType, RefreshOptions options)
		{
			if ((options & RefreshOptions.ClearCache) == RefreshOptions.ClearCache)
			{
				var type = unitType.ToEntityType();
				if (type != null)
				{
					InvalidateCaches(type);
				}
			}
			if (_isDummyConfiguration == false && ((options & RefreshOptions.ApplicationCache) == RefreshOptions.ApplicationCache))
			{
				Application.InvalidateCache(new InvalidateCacheRequest {UnitType = unitType});
			}
			if ((options & RefreshOptions.ParentConfiguration) == RefreshOptions.ParentConfiguration && _parent != null)
			{
				_parent.Refresh(unitType, options);
			}
		}

		/// <summary>
		/// Writes Config_&lt;id&gt;.xml, or Config_&lt;id&gt;.gz when compressing (e.g. Config_7.gz
		/// for id 7), then recurses up the parent chain if asked. When the parent has an offline
		/// configuration with a different id, that configuration is written instead of the parent.
		/// Only this configuration's own file name is returned.
		/// </summary>
		public IList<string> WriteToXmlFiles(string directoryPath, bool includeParentConfigurations, bool compressFiles)
		{
			string fileName = Path.Combine(directoryPath, String.Format(CultureInfo.CurrentCulture, "Config_{0}.xml", Id));

			XmlTextWriter writer = null;
			try
			{
				if (compressFiles)
				{
					fileName = Path.ChangeExtension(fileName, GzZipFileExtension);
					GZipOutputStream gzip = new GZipOutputStream(new FileStream(fileName, FileMode.Create, FileAccess.Write));
					// Compression level 6 on the GZip scale of 0 to 9.
					gzip.SetLevel(6);
					writer = new XmlTextWriter(gzip, Encoding.UTF8);
				}
				else
				{
					writer = new XmlTextWriter(fileName, Encoding.UTF8);
				}

				writer.Formatting = Formatting.Indented;
				using (WholeConfigurationReader reader = new WholeConfigurationReader {Configuration = this})
				{
					reader.Read(writer);
				}

				if (includeParentConfigurations == true && Parent != null)
				{
					int offlineId = Parent.OfflineConfigurationId;
					if (offlineId != _configId && offlineId >= 0)
					{
						Configuration offlineConfiguration = (Configuration)Parent.OfflineConfiguration;
						if (offlineConfiguration != null && offlineConfiguration.Id != Id)
						{
							offlineConfiguration.WriteToXmlFiles(directoryPath, true, compressFiles);
						}
					}
					else
					{
						Parent.WriteToXmlFiles(directoryPath, true, compressFiles);
					}
				}
			}
			finally
			{
				// Closing the writer closes the stream it writes to, and it runs even when reading
				// or recursion throws.
				if (writer != null)
				{
					writer.Close();
				}
			}

			return new[] { fileName };
		}

		/// <summary>
		/// On the first call, builds a map from id to configuration for this instance and every
		/// ancestor, then answers all calls from it. Ids outside the chain return null. A repeated
		/// id keeps the nearest configuration.
		/// </summary>
		public IConfiguration FindParent(int configId)
		{
			IConfiguration result;

			if (_parentsById == null)
			{
				IConfiguration currentConfig = Parent;

				_parentsById = new Dictionary<int, IConfiguration>
							  {
								  { Id, this }
							  };

				while (currentConfig != null)
				{
					if (!_parentsById.ContainsKey(currentConfig.Id))
					{
						_parentsById.Add(currentConfig.Id, currentConfig);
					}

					currentConfig = currentConfig.Parent;
				}
			}

			_parentsById.TryGetValue(configId, out result);

			return result;
		}

		/// <summary>
		/// Formats the id, or "id as name", followed by "-&gt;" and the parent's text, e.g. "12 as
		/// Base-&gt;3 as Root". It reads fields directly, so it never triggers initialization.
		/// </summary>
		public override string ToString()
		{
			string s = (_name == null) ? _configId.ToString(CultureInfo.InvariantCulture) : String.Format(CultureInfo.CurrentCulture, "{0} as {1}", _configId, _name);

			if (_parent == null)
			{
				return s;
			}

			return s + "->" + _parent;
		}

		/// <summary>
		/// Any scope other than the two named cases searches this and the parent configurations.
		/// </summary>
		public UnitConfigurationAccessInfo GetAccessInfo(UnitLookupScope scope)
		{
			switch (scope)
			{
				case UnitLookupScope.ThisConfigurationOnly:
					return new UnitConfigurationAccessInfo(this, EntityLookupScope.ThisConfigurationOnly);

				case UnitLookupScope.PublicConfiguration:
					return PublicUnitConfigurationAccess;

				default:
					return new UnitConfigurationAccessInfo(this, EntityLookupScope.ThisOrParentConfiguration);
			}
		}


		/// <summary>
		/// Yields config and then each ancestor reached through Parent; a null config yields
		/// nothing.
		/// </summary>
		internal static IEnumerable<IConfiguration> ChainToRoot(IConfiguration config)
		{
			if (config == null)
			{
				yield break;
			}

			yield return config;
			while (config.Parent != null)
			{
				IConfiguration parent = config.Parent;
				yield return parent;
				config = parent;
			}
		}

		/// <summary>
		/// Only the starting configuration is skipped when it is a dummy; ancestors are yielded
		/// whether or not they are dummies.
		/// </summary>
		internal static IEnumerable<IConfiguration> ChainToRootSkipDummy(IConfiguration config)
		{
			if (config == null)
			{
				yield break;
			}

			if (config.IsDummyConfiguration == false)
			{
				yield return config;
			}

			while (config.Parent != null)
			{
				IConfiguration parent = config.Parent;
				yield return parent;
				config = parent;
			}
		}
		
		#region Internal Methods
		/// <summary>
		/// Double-checked under the same instance lock as AssertWebConfig. The flag is set only
		/// after Init returns, so if Init throws, the flag stays false and the next call retries.
		/// </summary>
		private void AssertInitialized()
		{
			if (!_isInitialized)
			{
				lock (this)
				{
					if (!_isInitialized)
					{
						Init();
						_isInitialized = true;
					}
				}
			}
		}

		/// <summary>
		/// Loads the record for this id, then picks the parent. An explicit parent id list wins
		/// over the record's ParentId: its first entry becomes the parent, and the rest is passed
		/// down as that parent's list, so [5, 2] gives parent 5 with list [2]. The parent is
		/// initialized eagerly, so the whole chain loads here.
		/// </summary>
		private void Init()
		{
			ConfigurationInfo configInfo = TryGetConfigurationInfo(_configId);
			_offlineConfigId = -1;

			int subConfigId = -1;
			if (configInfo != null)
			{
				_name = configInfo.Name;
				// A record whose ParentId equals its own ConfigId has no parent.
				if (_parentIds == null && configInfo.ParentId != configInfo.ConfigId)
				{
					subConfigId = configInfo.ParentId;
				}
				StaticParentId = subConfigId;
				_offlineConfigId = configInfo.OfflineConfigId;
				_isUpdateable = configInfo.Updateable;
				_description = configInfo.Description;
			}

			IEnumerable<int> subParentConfigIds = null;

			if (_parentIds != null)
			{
				subConfigId = _parentIds[0];
				subParentConfigIds = _parentIds.Skip(1);
			}

			if (subConfigId >= 0)
			{
				// Offline, a root parent that names a different offline configuration is replaced
				// by that offline configuration.
				if (Application.IsOffline)
				{
					var parentConfigInfo = TryGetConfigurationInfo(subConfigId);
					if (parentConfigInfo != null && parentConfigInfo.ParentId < 0 && parentConfigInfo.OfflineConfigId >= 0
						 && parentConfigInfo.OfflineConfigId != _configId)
					{
						subConfigId = parentConfigInfo.OfflineConfigId;
					}
				}
				// A new parent instance is created even if a parent was passed to the constructor.
				_parent = new Configuration(subConfigId, Language, subParentConfigIds, _vertical);
				_parent.AssertInitialized();
			}

			// The hierarchy lists this id first, then its ancestors; id 9 with parent list [5, 2]
			// gives [9, 5, 2]. With an explicit list, the original ids are used, so an offline
			// parent substitution does not appear in it.
			List<int> list = new List<int> { _configId };
			if (_parentIds == null)
			{
				list.AddRange(ChainToRoot(_parent).Select(c => c.Id));
			}
			else
			{
				list.AddRange(_parentIds);
			}

			_hierarchy = ConfigAndVerticalIdHierarchy.From(list, Vertical);
		}

		/// <summary>
		/// Reads the record directly when the application or the default cache policy bypasses
		/// caches. Otherwise it asks the application-wide configuration info cache, and a null
		/// result means no record.
		/// </summary>
		private ConfigurationInfo TryGetConfigurationInfo(int configId)
		{
			if (Application.DisableCaches || Settings.Current.DefaultCachePolicy == CachePolicy.BypassCaches)
			{
				return DaoTools.ReadById<ConfigurationInfo>(null, configId);
			}

			ConfigurationInfo info;
			Application.GetEntityCache<ConfigurationInfo, ConfigurationInfoCache>().TryGetConfigurationInfo(configId, out info);
			return info;
		}

		#endregion

		#region Privates
		private bool _isInitialized;
		private bool _isPublicUnitConfigurationAccessInitialized;
		private readonly ConfigurationApplication _application;
		/// <summary>
		/// Counter shared by all instances for dummy ids created from a parent; it is only changed
		/// through Interlocked.
		/// </summary>
		private static int _nextDummyConfigurationId = 100000001;
		/// <summary>
		/// Fixed id used by the parameterless CreateDummy.
		/// </summary>
		public const int DummyConfigurationId = -10;
		private bool _isUpdateable;
		private string _name;
		private string _description;
		private Configuration _offlineConfig;
		private UnitConfigurationAccessInfo _publicUnitConfigurationAccess;
		private UnitRichnessType _unitRichness;
		private readonly LanguageUid _language;
		private readonly bool _isDummyConfiguration;
		private readonly int _vertical;
		private readonly bool _createWithDynamicParent;
		/// <summary>
		/// Explicit parent chain, nearest first; null means parents come from the configuration
		/// records.
		/// </summary>
		private readonly IList<int> _parentIds;
		private IDictionary<int, IConfiguration> _parentsById;
		private ConfigAndVerticalIdHierarchy _hierarchy;
		private Configuration _parent;
		private IDatabaseSchemaLabels _databaseSchemaLabels;
		#endregion

		#region Web Config Cache Effort

		private IDictionary<string, WebConfigValue> _webConfigValues;

		#endregion

		private const string GzZipFileExtension = ".gz";

		#region Labels Class

		/// <summary>
		/// Loads the field and info area labels of the configuration hierarchy through unit
		/// services on first use, then builds lookup dictionaries from those arrays when they are
		/// first needed.
		/// </summary>
		private class Labels : IDatabaseSchemaLabels
		{
			#region Fields

			private readonly Configuration _config;

			private IList<FieldLabel> _fieldLabels;
			private IDictionary<string, InfoAreaFieldLabelCollection> _fieldLabelsByInfoAreaId;
			private IDictionary<Pair<string, int>, FieldLabel> _fieldLabelsByKey;

			private IList<InfoAreaLabel> _infoAreaLabels;
			private IDictionary<string, InfoAreaLabel> _infoAreaLabelsById;

			#endregion

			#region Constructors

			public Labels(Configuration config)
			{
				if (config == null)
				{
					throw new ArgumentNullException("config");
				}

				_config = config;
			}

			#endregion

			#region IDatabaseSchemaLabels Members

			/// <summary>
			/// Keyed by info area id and field id. A later label with the same key replaces an
			/// earlier one, so the last in load order wins; unknown keys return null.
			/// </summary>
			public FieldLabel this[string infoAreaId, int fieldId]
			{
				get
				{
					AssertFieldsDictionary();
					FieldLabel label;
					_fieldLabelsByKey.TryGetValue(new Pair<string, int>(infoAreaId, fieldId), out label);

					return label;
				}
			}

			public IEnumerable<InfoAreaLabel> InfoAreaLabels
			{
				get
				{
					AssertInfoAreaLabels();

					if (_infoAreaLabels != null)
					{
						foreach (InfoAreaLabel label in _infoAreaLabels)
						{
							yield return label;
						}
					}
				}
			}

			public IEnumerable<FieldLabel> FieldLabels
			{
				get
				{
					AssertFieldLabels();
					
					if (_fieldLabels != null)
					{
						foreach (FieldLabel label in _fieldLabels)
						{
							yield return label;
						}
					}
				}
			}

			public InfoAreaLabel GetInfoAreaLabel(string infoAreaId)
			{
				if (infoAreaId == null)
				{
					throw new ArgumentNullException("infoAreaId");
				}

				AssertInfoAreasDictionary();
				
				InfoAreaLabel infoAreaLabel;
				_infoAreaLabelsById.TryGetValue(infoAreaId, out infoAreaLabel);

				return infoAreaLabel;
			}

			public IEnumerable<FieldLabel> GetLabelsForInfoAreaId(string infoAreaId)
			{
				AssertFieldsByInfoAreaDictionary();

				InfoAreaFieldLabelCollection output;
				_fieldLabelsByInfoAreaId.TryGetValue(infoAreaId, out output);

				if (output == null)
				{
					yield break;
				}

				foreach (FieldLabel label in output)
				{
					yield return label;
				}
			}

			#endregion

			#region Methods

			/// <summary>
			/// Groups labels by info area while remembering the last group, so consecutive labels
			/// of one info area skip the dictionary lookup. Labels that are not consecutive still
			/// reach the right group through TryGetValue.
			/// </summary>
			private void AssertFieldsByInfoAreaDictionary()
			{
				if (_fieldLabelsByInfoAreaId != null)
				{
					return;
				}

				AssertFieldLabels();
				_fieldLabelsByInfoAreaId = new Dictionary<string, InfoAreaFieldLabelCollection>();

				// The empty dictionary is stored first, so later calls return early even when no
				// labels were loaded.
				if (_fieldLabels == null)
				{
					return;
				}

				InfoAreaFieldLabelCollection cachedInfoArea = null;
				foreach (FieldLabel label in _fieldLabels)
				{
					if (cachedInfoArea == null || cachedInfoArea.InfoAreaId != label.InfoAreaId)
					{
						if (_fieldLabelsByInfoAreaId.TryGetValue(label.InfoAreaId, out cachedInfoArea) == false)
						{
							cachedInfoArea = new InfoAreaFieldLabelCollection {InfoAreaId = label.InfoAreaId};
							_fieldLabelsByInfoAreaId.Add(label.InfoAreaId, cachedInfoArea);
						}
					}

					cachedInfoArea.Add(label);
				}
			}

			private void AssertFieldsDictionary()
			{
				if (_fieldLabelsByKey != null)
				{
					return;
				}

				AssertFieldLabels();
				_fieldLabelsByKey = new Dictionary<Pair<string, int>, FieldLabel>();

				if (_fieldLabels == null)
				{
					return;
				}

				foreach (FieldLabel label in _fieldLabels)
				{
					_fieldLabelsByKey[new Pair<string, int>(label.InfoAreaId, label.FieldId)] = label;
				}
			}

			private void AssertInfoAreasDictionary()
			{
				if (_infoAreaLabelsById != null)
				{
					return;
				}

				AssertInfoAreaLabels();
				_infoAreaLabelsById = new Dictionary<string, InfoAreaLabel>();

				if (_infoAreaLabels == null)
				{
					return;
				}

				foreach (InfoAreaLabel label in _infoAreaLabels)
				{
					_infoAreaLabelsById[label.InfoAreaId] = label;
				}
			}

			/// <summary>
			/// ToArray takes one snapshot of the service result, so later enumerations reuse it
			/// instead of querying again.
			/// </summary>
			private void AssertFieldLabels()
			{
				if (_fieldLabels == null)
				{
					#pragma warning disable 618
					_fieldLabels = ((IUnitService<FieldLabel>)_config.Application.CreateUnitService<IFieldLabelService>(_config)).GetUnits(UnitLookupOptions.ConfigurationHierarchy).ToArray();
					#pragma warning restore 618
				}
			}

			private void AssertInfoAreaLabels()
			{
				if (_infoAreaLabels == null)
				{
					#pragma warning disable 618
					_infoAreaLabels = ((IUnitService<InfoAreaLabel>)_config.Application.CreateUnitService<IInfoAreaLabelService>(_config)).GetUnits(UnitLookupOptions.ConfigurationHierarchy).ToArray();
					#pragma warning restore 618
				}
			}

			#endregion

			/// <summary>
			/// Labels of one info area, tagged with that info area's id for the grouping loop.
			/// </summary>
			private class InfoAreaFieldLabelCollection : List<FieldLabel>
			{
				public string InfoAreaId { get; set; }
			}
		}

		#endregion
		
		/// <summary>
		/// Implemented by web config values that must refresh their Value against the configuration
		/// before they are handed out.
		/// </summary>
		private interface IAssertValue
		{
			void AssertValue(Configuration config);
		}
	}
}
