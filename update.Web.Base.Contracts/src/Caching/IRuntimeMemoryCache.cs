using System;
using System.Collections.Generic;

namespace update.Web.Base.Contracts.Caching
{
	public interface IRuntimeMemoryCache
	{
		/// <summary>
		/// Removes every entry whose key starts with the given prefix, e.g. all variants of one
		/// method's output.
		/// </summary>
		void RemoveStartsWith(string key);
		
		/// <summary>
		/// Gets the specified object from the output cache.
		/// </summary>
		/// <param name="key">The key identifying the requested output cache item.</param>
		/// <returns>The requested output cache item; otherwise null if the item does not exist.</returns>
		T Get<T>(string key) where T: class;

		/// <summary>
		/// Untyped variant; returns null when missing.
		/// </summary>
		object Get(string key);

		/// <summary>
		/// Removes the specified item from the output cache.
		/// </summary>
		/// <param name="key">The key identifying the requested output cache item.</param>
		void Remove(string key);

		/// <summary>
		/// Recovers whether the specified key is present in the cache.
		/// </summary>
		/// <param name="key">The key identifying the requested output cache item to check for.</param>
		/// <returns>True if the item exists; otherwise, false.</returns>
		bool Contains(string key);

		/// <summary>
		/// Inserts a new entry into the cache.
		/// </summary>
		/// <param name="key">The key to reference the item by.</param>
		/// <param name="instance">The item to be inserted in the cache.</param>
        /// <param name="expiration">The point in time at which the entry expires.</param>
		/// <param name="dependsOnKey">A key representing the item this entry is dependent upon.</param>
		void Add(
			string key, 
			object instance, 
            DateTimeOffset expiration, 
			string dependsOnKey = null);

		/// <summary>
		/// Snapshot of current keys, usable for bulk inspection.
		/// </summary>
		IEnumerable<string> AllKeys { get; }

		/// <summary>
		/// Empties the whole cache, not just one channel.
		/// </summary>
		void InvalidateAll();
	}
}
