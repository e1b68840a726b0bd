/*
 * Wraps the process-wide default MemoryCache, so every instance shares the same entries. Entries
 * expire at an absolute time and may depend on another key through a change monitor; Add and
 * Remove take the same per-key lock object, and bulk removals snapshot the keys first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Caching;
using update.Lib.Contracts;
using update.Lib.Extensions;
using update.Web.Base.Contracts.Caching;

namespace update.Web.Base.Caching
{
	[Export(typeof(IRuntimeMemoryCache))]
	public class RuntimeMemoryCache : IRuntimeMemoryCache
	{
		public delegate T Geter<out T>();

		static readonly MemoryCache Cache = MemoryCache.Default;

		public IEnumerable<string> AllKeys
		{
			get { return Cache.Select(x => x.Key); }
		}

		public void Add(string key, object instance, DateTimeOffset expiration, string dependsOnKey = null)
		{
			var policy = new CacheItemPolicy
			{
				AbsoluteExpiration = expiration
			};

			// When the dependsOnKey entry changes or is removed, this entry is evicted too.
			if (!string.IsNullOrWhiteSpace(dependsOnKey))
			{
				policy.ChangeMonitors.Add(
					Cache.CreateCacheEntryChangeMonitor(new[] { dependsOnKey }));
			}

			lock (key.SyncRoot())
			{
				Cache.Add(key, instance, policy);
			}
		}

		public bool Contains(string key)
		{
			return Cache.Contains(key);
		}

		public object Get(string key)
		{
			return Cache.Get(key);
		}

		public T Get<T>(string key) where T : class
		{
			return Cache.Get(key) as T;
		}

		public void InvalidateAll()
		{
			// ToList copies the keys so removals do not alter the live cache enumeration.
			foreach (var key in AllKeys.ToList())
				Remove(key);
		}

		public void Remove(string key)
		{
			lock (key.SyncRoot())
			{
				Cache.Remove(key);
			}
		}

		public void RemoveStartsWith(string key)
		{
			foreach (var cacheKey in AllKeys.Where(k => k.StartsWith(key, StringComparison.Ordinal)).ToList())
				Remove(cacheKey);
		}
	}
}
