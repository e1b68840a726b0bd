/*
 * Extension helpers that add items to collections. The Include variants skip items already present
 * and return the same collection, so calls can be chained.
 */
using System.Collections.Generic;
using System.Linq;

namespace update.Lib.Extensions
{
	public static class CollectionExtensions
	{
		public static void AddRange<TValue>(this ICollection<TValue> collection, IEnumerable<TValue> toAdd)
		{
			if (toAdd == null)
			{
				return;
			}
			foreach (var item in toAdd)
			{
				collection.Add(item);
			}
		}

		public static ICollection<TValue> Include<TValue>(this ICollection<TValue> collection, TValue value)
		{
			if (!collection.Contains(value))
			{
				collection.Add(value);
			}
			return collection;
		}
		/// <summary>
		/// Contains is checked against the growing collection, so duplicates inside toAdd are also
		/// added only once. A null toAdd leaves the collection unchanged.
		/// </summary>
		public static ICollection<TValue> Include<TValue>(this ICollection<TValue> collection, IEnumerable<TValue> toAdd)
		{
			if (toAdd == null)
			{
				return collection;
			}
			foreach (var item in toAdd)
			{
				if (!collection.Contains(item))
				{
					collection.Add(item);
				}
			}
			return collection;
		}
		public static ICollection<TValue> Include<TValue>(this ICollection<TValue> collection, IEnumerable<TValue> toAdd, IEqualityComparer<TValue> comparer)
		{
			if (toAdd == null)
			{
				return collection;
			}

			foreach (var value in toAdd)
			{
				// Equality comes from the comparer rather than the collection's own rule, at the
				// cost of a full scan for each added value.
				var exists = collection.Any(item => comparer.Equals(item, value));
				if (!exists)
				{
					collection.Add(value);
				}
			}
			return collection;
		}
		public static bool IsNullOrEmpty<TValue>(this ICollection<TValue> collection)
		{
			return (collection == null) || (collection.Count == 0);
		}
	}
}
