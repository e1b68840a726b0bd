/*
 * Layers a path tree on top of an ASP.NET Cache by giving each inserted item a CacheDependency on
 * the key of its parent path. Parent marker keys are created on demand with the value 0 and depend
 * directly on the root key, which holds an int counter. Invalidate changes that counter, so every
 * marker is evicted, and through the markers every item is evicted too. Reads return null when an
 * item's parent marker is gone, and hits and misses raise events. Items use a sliding expiration,
 * and removals are logged.
 */
using System;
using System.Globalization;
using System.Web.Caching;
using System.Text;

using update.Lib.Extensions;
using update.Lib.Logging;

namespace update.Lib
{
    public class HierarchicalCache : IDisposable
    {
        public const char CachePathSeparator = '/';
        /// <summary>
        /// Only '/' is escaped, because it is the separator that GetParentPath splits on.
        /// </summary>
        private static readonly char[] _invalidCachePathChars = new[]{ CachePathSeparator };

        private readonly string _cacheRoot;
        private readonly Cache _underlying;
        
        private bool _disposed;

        public HierarchicalCache(Cache underlying, string cacheRoot)
        {
            _underlying = underlying;
            _cacheRoot = cacheRoot;            
            // Items expire after six hours without access unless this value is changed. Each new
            // insert reads the current value.
            ExpireItemsAfter = TimeSpan.FromHours(6);
        }

        public TimeSpan ExpireItemsAfter { get; set; }

        public event EventHandler<CacheEventArgs> CacheMiss;

        public event EventHandler<CacheEventArgs> CacheHit;

        public virtual object this[string cachePath]
        {
            get
            {
                if (_underlying == null)
                {
                    return null;
                }

                AssertRoot();

                // For example, "users/42/profile" checks the marker "users/42".
                var parentPath = GetParentPath(cachePath);

                //Make sure parent exists.
                if (_underlying[parentPath] == null)
                {
                    // A missing parent means the branch was evicted. This returns null without
                    // raising CacheMiss.
                    return null;
                }

                var value = GetCachedObject(cachePath);

                if (value == null)
                {
                    OnCacheMiss(cachePath);
                    return value;
                }

                OnCacheHit(cachePath);
                return value;
            }
            set
            {
                CacheSet(cachePath, value);
            }
        }

        /// <summary>
        /// Inserting with a key dependency means the item is removed whenever the dependency key is
        /// changed or removed.
        /// </summary>
        private void Add(string path, object value, string dependencyPath)
        {            
            // The marker is created with a dependency on the root only, not on its own parent. For
            // example, "a/b/c" depends on "a/b", and "a/b" depends directly on the root.
            AssertPath(dependencyPath);
            var cacheDependency = new CacheDependency(null,
                new[]
                {
                    dependencyPath                   
                }
            );
            _underlying.Insert(
                path,
                value,
                cacheDependency,
                Cache.NoAbsoluteExpiration,
                ExpireItemsAfter,
                CacheItemPriority.Normal,
                OnItemRemove
            );
        }

        private void AssertRoot()
        {            
            if (_underlying[_cacheRoot] == null)
            {
                // The counter starts at 0. Markers created afterwards depend on this entry.
                _underlying[_cacheRoot] = 0;
            }
        }

        private void AssertPath(string path)
        {            
            if (_underlying[path] == null)
            {               
                Add(path, 0, _cacheRoot);
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public void Invalidate()
        {
            if (_underlying == null)
            {
                return;
            }
            
            object cacheRoot = _underlying[_cacheRoot];
            if (cacheRoot != null)
            {
                var cacheInt = (int)cacheRoot;
                // The unboxing cast requires the root entry to hold an int. Replacing the value,
                // for example 0 with 1, notifies every dependent marker and so evicts the whole
                // tree.
                _underlying[_cacheRoot] = ++cacheInt;
            }
            else
            {
                _underlying[_cacheRoot] = 0;
            }
        }

        public virtual void Remove(string cachePath)
        {
            if (_underlying == null)
            {
                return;
            }
            
            _underlying.Remove(cachePath);
        }

        public void CacheSet(string cachePath, object value)
        {
            if (_underlying == null)
            {
                return;
            }

            AssertRoot();

            var parentPath = GetParentPath(cachePath);

            // AssertRoot must run before Add, because the parent marker that Add may create
            // depends on the root key existing.
            Add(cachePath, value, parentPath);
        }

        public static string EscapeCachePath(string cachePath)
        {
            var stringBuilder = new StringBuilder();
            var offset = 0;
            while (true)
            {
                // For example, "a/b" becomes "a%2fb", using lowercase two-digit hex. Text with no
                // '/' is returned as the same string without building a new one.
                var index = cachePath.IndexOfAny(_invalidCachePathChars, offset);
                if (index < 0)
                {
                    if (offset > 0)
                    {
                        break;
                    }
                    return cachePath;
                }
                if (index > offset)
                {
                    stringBuilder.Append(cachePath, offset, index - offset);
                }
                char invalidChar = cachePath[index];
                stringBuilder.Append('%');
                stringBuilder.Append(((int)invalidChar).ToString("x2"));
                offset = index + 1;
            }
            if (offset < cachePath.Length)
            {
                stringBuilder.Append(cachePath, offset, cachePath.Length - offset);
            }
            return stringBuilder.ToString();
        }

        protected virtual object CacheGet(string key)
        {            
            if (_underlying != null)
            {
                return _underlying[key];
            }
            return null;
        }

        protected virtual void OnCacheMiss(string cachePath)
        {
            if (CacheMiss != null)
            {
                CacheMiss(this, new CacheEventArgs {
                   CachePath = cachePath
                });
            }
        }

        protected virtual void OnCacheHit(string cachePath)
        {
            if (CacheHit != null)
            {
                CacheHit(this, new CacheEventArgs {
                    CachePath = cachePath
                });
            }
        }

        protected virtual string GetParentPath(string cachePath)
        {
            if (cachePath == null)
            {
                throw new ArgumentNullException("cachePath");
            }
            var lastPathSeparatorIndex = cachePath.LastIndexOf(CachePathSeparator);
            // A path with no separator, or with only a leading one such as "/x", has the empty
            // string as its parent.
            if (lastPathSeparatorIndex <= 0)
            {
                return string.Empty;
            }
            return cachePath.Substring(0, lastPathSeparatorIndex);
        }

        protected virtual object GetCachedObject(string cachePath)
        {
            if (_underlying != null)
            {
                return _underlying[cachePath];
            }
            return null;
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!disposing || _disposed)
            {                
                return;
            }

            // The root is removed after Invalidate, so nothing stays attached to it.
            try {
                if (_underlying != null)
                {
                    foreach (var item in _underlying)
                    {                        
                        var disposable = item as IDisposable;
                        if (disposable != null)
                        {
                            disposable.Dispose();
                        }
                    }
                    Invalidate();
                    if (_cacheRoot != null)
                    {
                        _underlying.Remove(_cacheRoot);
                    }
                }
            }
            catch (Exception error) 
            {
                // Other exceptions are swallowed, so the object is still marked disposed when
                // cleanup fails. Only errors that IsCorruptingState flags are rethrown.
                if (error.IsCorruptingState())
                {
                    throw;
                }
            }
            _disposed = true;
        }

        protected virtual void OnItemRemove(string key, object value, CacheItemRemovedReason reason) {
            Log.Current.Debug(LogFacilities.Cache,
                string.Format(CultureInfo.InvariantCulture, "Item '{0}' is being removed from the cache, reason {1}.", key, reason));
        }
    }
}
