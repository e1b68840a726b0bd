/*
 * Provides a read-through cache helper for IRuntimeMemoryCache that falls back to a supplied
 * getter.
 */
using System;

namespace update.Web.Base.Contracts.Caching
{
	public static class CacheExtensions
	{
		public static T GetCachedResult<T>(this IRuntimeMemoryCache cache, string key, DateTimeOffset expiry, Func<T> resultGetter, bool bypassCache = true)
			where T : class
		{
			T getResult = cache.Get<T>(key);

			// bypassCache defaults to true, so by default the getter runs on every call; a null
			// result is returned but never cached.
			if (getResult == null || bypassCache)
			{
				getResult = resultGetter();
				if (getResult != null)
					cache.Add(key, getResult, expiry);
			}
			return getResult;
		}
	}
}
