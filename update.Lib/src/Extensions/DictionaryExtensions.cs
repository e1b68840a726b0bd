using System.Collections.Generic;
using update.Lib.Contracts.Annotations;

namespace update.Lib.Extensions
{
	/// <summary>
	/// <see cref="IDictionary{TKey,TValue}"/>-related extension methods
	/// </summary>
	public static class DictionaryExtensions
	{
		/// <summary>
		/// Overrides/adds items with values of <paramref name="pairs"/> into <paramref name="dictionary"/>
		/// </summary>
		/// <typeparam name="TKey">The type of the Key of the KeyValuePair.</typeparam>
		/// <typeparam name="TValue">The type of the Value of the KeyValuePair.</typeparam>
		/// <param name="dictionary">The dictionary</param>
		/// <param name="pairs">The pairs</param>
		public static void MixIn<TKey, TValue>(
			this IDictionary<TKey, TValue> dictionary,
			[CanBeNull] IEnumerable<KeyValuePair<TKey, TValue>> pairs
		)
		{
			// A null dictionary or null pairs is a no-op rather than an error.
			if (dictionary == null || pairs == null)
			{
				return;
			}

			foreach (var pair in pairs)
			{
				// The indexer overwrites, so on duplicate keys within pairs the last one wins.
				dictionary[pair.Key] = pair.Value;
			}
		}

		/// <summary>
		/// Adds new items from <paramref name="pairs"/> into <paramref name="dictionary"/>, without changing existing items
		/// </summary>
		/// <typeparam name="TKey">The type of the Key of the KeyValuePair.</typeparam>
		/// <typeparam name="TValue">The type of the Value of the KeyValuePair.</typeparam>
		/// <param name="dictionary">The dictionary</param>
		/// <param name="pairs">The pairs</param>
		public static void Extend<TKey, TValue>(
			this IDictionary<TKey, TValue> dictionary,
			[CanBeNull] IEnumerable<KeyValuePair<TKey, TValue>> pairs
		)
		{
			if (dictionary == null || pairs == null)
			{
				return;
			}

			foreach (var pair in pairs)
			{
				// Existing keys are kept; on duplicate keys within pairs the first one wins.
				if (!dictionary.ContainsKey(pair.Key))
				{
					dictionary.Add(pair.Key, pair.Value);
				}
			}
		}

		/// <summary>
		/// Tries to get value from Dictionary and cast it to required type
		/// </summary>
		/// <typeparam name="TKey">The type of the Dictionary key.</typeparam>
		/// <typeparam name="TValue">The type of the Dictionary value.</typeparam>
		/// <typeparam name="TAs">The type of a requested value.</typeparam>
		/// <param name="dictionary">The dictionary.</param>
		/// <param name="key">The key.</param>
		/// <param name="value">The output value.</param>
		/// <returns>true if contains; otherwise false</returns>
		public static bool TryGetValueAs<TKey, TValue, TAs>(
			this IDictionary<TKey, TValue> dictionary,
			TKey key,
			out TAs value
		)
		{
			TValue wasValue;
			if (!dictionary.TryGetValue(key, out wasValue))
			{
				value = default(TAs);
				return false;
			}

			// A stored default (null for reference types) counts as found and yields default(TAs)
			// with true, before any type test, so a null entry never fails the type check.
			if (Equals(wasValue, default(TValue)))
			{
				value = default(TAs);
			}
			else if (wasValue.GetType() == typeof(TAs))
			{
				value = (TAs) (object) wasValue;
			}
			else
			{
				value = default(TAs);
				return false;
			}

			return true;
		}

		/// <summary>
		/// Tries to get value from Dictionary and cast it to required type
		/// </summary>
		/// <typeparam name="TKey">The type of the Dictionary key.</typeparam>
		/// <typeparam name="TValue">The type of the Dictionary value.</typeparam>
		/// <typeparam name="TAs">The type of a requested value.</typeparam>
		/// <param name="dictionary">The dictionary.</param>
		/// <param name="key">The key.</param>
		/// <returns>Whether value contains or default(T)</returns>
		public static TAs GetAsOrDefault<TKey, TValue, TAs>(
			this IDictionary<TKey, TValue> dictionary,
			TKey key
		)
		{
			return GetAsOrDefault<TKey, TValue, TAs>(dictionary, key, default(TAs));
		}

		/// <summary>
		/// Tries to get value from Dictionary and cast it to required type
		/// </summary>
		/// <typeparam name="TKey">The type of the Dictionary key.</typeparam>
		/// <typeparam name="TValue">The type of the Dictionary value.</typeparam>
		/// <typeparam name="TAs">The type of a requested value.</typeparam>
		/// <param name="dictionary">The dictionary.</param>
		/// <param name="key">The key.</param>
		/// <param name="defaultValue">The default value.</param>
		public static TAs GetAsOrDefault<TKey, TValue, TAs>(
			this IDictionary<TKey, TValue> dictionary,
			TKey key,
			TAs defaultValue
		)
		{
			TValue wasValue;
			if (!dictionary.TryGetValue(key, out wasValue))
			{
				return defaultValue;
			}

			// A stored default returns defaultValue rather than the stored value, so a stored null
			// and a missing key behave the same.
			if (Equals(wasValue, default(TValue)))
			{
				return defaultValue;
			}

			// Same exact-type rule as TryGetValueAs: a subclass of TAs yields defaultValue.
			if (wasValue.GetType() == typeof(TAs))
			{
				return (TAs) (object) wasValue;
			}
			return defaultValue;
		}

		/// <summary>
		/// Returns an element that has the specified key in the supplied <paramref name="dictionary"/>,
		/// or default value of <typeparamref name="TValue"/> if element is not found
		/// </summary>
		/// <typeparam name="TKey">The type of the Dictionary key.</typeparam>
		/// <typeparam name="TValue">The type of the Dictionary value.</typeparam>
		/// <param name="dictionary">The dictionary.</param>
		/// <param name="key">The key.</param>
		public static TValue GetOrDefault<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key)
		{
			TValue value;
			if (dictionary.TryGetValue(key, out value))
			{
				return value;
			}

			return default(TValue);
		}

		/// <summary>
		/// Returns an element that has the specified key in the supplied <paramref name="dictionary"/>,
		/// or <paramref name="defaultValue"/> if element is not found
		/// </summary>
		/// <typeparam name="TKey">The type of the Dictionary key.</typeparam>
		/// <typeparam name="TValue">The type of the Dictionary value.</typeparam>
		/// <param name="dictionary">The dictionary.</param>
		/// <param name="key">The key.</param>
		/// <param name="defaultValue">The default value.</param>
		public static TValue GetOrDefault<TKey, TValue>(
			this IDictionary<TKey, TValue> dictionary,
			TKey key,
			TValue defaultValue
		)
		{
			TValue value;
			if (dictionary.TryGetValue(key, out value))
			{
				return value;
			}

			return defaultValue;
		}

		/// <summary>
		/// Returns an element that has the specified key in the supplied <paramref name="dictionary"/>,
		/// or null if element is not found or is not a string
		/// </summary>
		/// <typeparam name="TKey">The type of the Dictionary key.</typeparam>
		/// <param name="dictionary">The dictionary.</param>
		/// <param name="key">The key.</param>
		public static string GetAsStringOrDefault<TKey>(
			this IDictionary<TKey, object> dictionary,
			TKey key
		)
		{
			object value;
			if (!dictionary.TryGetValue(key, out value))
			{
				return null;
			}

			// A stored non-string value gives null, the same result as a missing key.
			return value as string;
		}

		/// <summary>
		/// Returns an element that has the specified key in the supplied <paramref name="dictionary"/>,
		/// or <paramref name="defaultValue"/> if element is not found or is not a string
		/// </summary>
		/// <typeparam name="TKey">The type of the Dictionary key.</typeparam>
		/// <param name="dictionary">The dictionary.</param>
		/// <param name="key">The key.</param>
		/// <param name="defaultValue">The default value.</param>
		public static string GetAsString<TKey>(
			this IDictionary<TKey, object> dictionary,
			TKey key,
			string defaultValue
		)
		{
			object value;
			if (!dictionary.TryGetValue(key, out value))
			{
				return defaultValue;
			}

			return value as string ?? defaultValue;
		}

		/// <summary>
		/// Adds an object to the dictionary, with support for chained invocation.
		/// </summary>
		/// <typeparam name="TKey">The type of the key.</typeparam>
		/// <typeparam name="TValue">The type of the value.</typeparam>
		/// <param name="dictionary">The dictionary.</param>
		/// <param name="key">The key.</param>
		/// <param name="value">The value.</param>
		/// <returns>The same dictionary with modifications.</returns>
		public static IDictionary<TKey, TValue> Set<TKey, TValue>(
			this IDictionary<TKey, TValue> dictionary,
			TKey key,
			TValue value
		)
		{
			// The indexer adds or overwrites, so this never throws on an existing key.
			dictionary[key] = value;
			return dictionary;
		}
	}
}
