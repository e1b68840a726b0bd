/*
 * Stores configuration objects under hierarchical paths in the ASP.NET cache by extending
 * HierarchicalCache, and adds three behaviours on top of it: null values are refused, inserts,
 * hits and misses are logged under the Cache log facility, and any removed value that implements
 * IDisposable is disposed. Writes go through the indexer setter, which checks the value before
 * handing it to the base store. The base class reports lookups through OnCacheHit and OnCacheMiss,
 * and removals through OnItemRemove. Static helpers build the slash-separated paths and the string
 * keys that callers use to address entries.
 */
using System;
using System.Dynamic;
using System.Text;
using System.Web;
using System.Web.Caching;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using update.Configuration.Contracts;
using update.Lib;
using update.Lib.Logging;

namespace update.Configuration
{
    
    
    /// <summary>
    /// The suppression is needed because the class is named Cache, the same as the
    /// System.Web.Caching.Cache type it wraps, so that type is always written with its full name
    /// here.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces")]
    internal class Cache: HierarchicalCache
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Cache"/> class.
        /// </summary>
        /// <param name="cache">The cache.</param>
        /// <param name="cacheRoot">The cache root.</param>
        public Cache(System.Web.Caching.Cache cache, string cacheRoot) :
            base(cache, cacheRoot)
        {}

        /// <summary>
        /// Initializes a new instance of the <see cref="Cache"/> class.
        /// </summary>
        /// <param name="cache">The cache.</param>
        public Cache(System.Web.Caching.Cache cache) :
            this(cache, "update.Configuration.CacheRoot")
        {}

        #endregion

        #region IHierarchicalCache: Members

        /// <summary>
        /// Gets or sets the <see cref="System.Object"/> with the specified cache path.
        /// </summary>
        /// <value />
        public override object this[string cachePath]
        {
            set
            {
                // A null value is rejected before anything reaches the base store, so the
                // exception leaves the cache unchanged and includes the offending path in its
                // message.
                if (value == null) {
                    throw new ArgumentNullException("value", string.Format(CultureInfo.InvariantCulture, "Cannot put a <null> value into the configuration cache ('{0}'.", cachePath));
                }
                base[cachePath] = value;
                // The log check skips the string formatting entirely unless Debug is enabled for
                // the cache facility, even though the message itself is written at Info level.
                if (Log.Current.IsLogged(LogFacilities.Cache, LogLevel.Debug))
                {
                    Log.Current.Info(LogFacilities.Cache, string.Format(CultureInfo.InvariantCulture, "Cache path '{0}' has been inserted.", cachePath));
                }
            }
        }
        
        /// <summary>
        /// Called when [cache miss].
        /// </summary>
        /// <param name="cachePath">The cache path.</param>
        protected override void OnCacheMiss(string cachePath)
        {
            // The base handling runs first and the log line follows it, so logging never changes
            // how a miss is processed.
            base.OnCacheMiss(cachePath);
            
            if (Log.Current.IsLogged(LogFacilities.Cache, LogLevel.Debug))
            {
                Log.Current.Info(LogFacilities.Cache, string.Format(CultureInfo.InvariantCulture, "Cache MISS on path '{0}'.", cachePath));
            }
        }

        /// <summary>
        /// Called when [cache hit].
        /// </summary>
        /// <param name="cachePath">The cache path.</param>
        protected override void OnCacheHit(string cachePath)
        {
            base.OnCacheHit(cachePath);
            if (Log.Current.IsLogged(LogFacilities.Cache, LogLevel.Debug))
            {
                Log.Current.Info(LogFacilities.Cache, string.Format(CultureInfo.InvariantCulture, "Cache HIT on path '{0}'.", cachePath));
            }
        }

        /// <summary>
        /// Called when an item is removed from the cache.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="value">The value.</param>
        /// <param name="reason">The reason.</param>
        protected override void OnItemRemove(string key, object value, CacheItemRemovedReason reason)
        {
            // The removed value is disposed for every removal reason, whether expired, evicted or
            // replaced. The cache therefore owns disposable values, and a caller must not keep
            // using one after it leaves the cache.
            base.OnItemRemove(key, value, reason);
            var disposable = value as IDisposable;
            if(disposable != null)
            {
                disposable.Dispose();
            }
        }

        #endregion

        #region Cache Helpers

        /// <summary>
        /// Each argument becomes one segment with a leading '/', so ("Queries", 5) gives
        /// "/Queries/5" and an empty argument list gives "". Each element's ToString is called, so
        /// no element may be null. Segments that contain '/' are passed through EscapeCachePath,
        /// which keeps them from being split into extra levels.
        /// </summary>
        public static string CreateCachePath(params object[] folderNames)
        {
            var path = new StringBuilder();
            foreach (object folderName in folderNames)
            {
                path.Append('/');
                var name = folderName.ToString();
                if (name.IndexOf('/') >= 0)
                {
                    path.Append(EscapeCachePath(name));
                }
                else
                {
                    path.Append(name);
                }
            }
            return path.ToString();
        }

        public static string CreateCachePath(IConfigurationInfo config, string objectName)
        {
            // Produces "/<config.Id>/<objectName>", which places every object of one configuration
            // under a shared first segment.
            return CreateCachePath(config.Id, objectName);
        }

        #endregion

        #region Cache Key Helpers
        
        public static string CreateCacheKey(Type entityType)
        {
            // Builds a key that ignores configuration and vertical; typeof(string) gives
            // "EntityCache<System.String>Global".
            return "EntityCache<" + entityType.FullName + ">Global";
        }

        public static string CreateCacheKey(Type entityType, IConfigAndVerticalId configuration)
        {
            return CreateCacheKey("EntityCache<" + entityType.FullName + ">", configuration);
        }

        public static string CreateCacheKey(string prefix, IConfigAndVerticalId configuration)
        {
            // A null prefix is treated as empty. Prefix "P" with ConfigId 3 and VerticalId 1 gives
            // "P_3_1", and a null prefix gives "_3_1".
            return (prefix ?? string.Empty) + "_" + configuration.ConfigId + "_" + configuration.VerticalId;
        }

        #endregion
    }
}
