using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using update.Lib.Contracts.Annotations;

namespace update.Lib.Extensions
{
	/// <summary>
	/// <see cref="IEnumerable{T}"/>-related extension methods
	/// </summary>
	public static class EnumerableExtensions
	{
		/// <summary>
		/// Converts source into dictionary, with last key duplicates winning
		/// </summary>
		/// <typeparam name="TKey">The type of the Dictionary key.</typeparam>
		/// <typeparam name="TValue">The type of the Dictionary value.</typeparam>
		/// <param name="values">The source.</param>
		/// <param name="keySelector">The keySelector that extracts <typeparamref name="TKey"/> from a given object.</param>
		/// <returns><see cref="IDictionary{TKey,TValue}"/> from the source</returns>
		[NotNull]
		public static IDictionary<TKey, TValue> ToDictionaryLastKeyWins<TKey, TValue>(
			[CanBeNull] this IEnumerable<TValue> values,
			[NotNull] Func<TValue, TKey> keySelector
		)
		{
			if (keySelector == null)
			{
				throw new ArgumentNullException("keySelector");
			}

			var output = new Dictionary<TKey, TValue>();
			if (values != null)
			{
				foreach (var value in values)
				{
					var key = keySelector(value);
					// The indexer overwrites, so a later value with the same key replaces an
					// earlier one.
					output[key] = value;
				}
			}
			return output;
		}

		/// <summary>
		/// Converts source into dictionary, with first key duplicates winning
		/// </summary>
		/// <typeparam name="TKey">The type of the Dictionary key.</typeparam>
		/// <typeparam name="TValue">The type of the Dictionary value.</typeparam>
		/// <param name="values">The source.</param>
		/// <param name="keySelector">The keySelector that extracts <typeparamref name="TKey"/> from a given object.</param>
		/// <returns><see cref="IDictionary{TKey,TValue}"/> from the source</returns>
		[NotNull]
		public static IDictionary<TKey, TValue> ToDictionaryFirstKeyWins<TKey, TValue>(
			[CanBeNull] this IEnumerable<TValue> values,
			[NotNull] Func<TValue, TKey> keySelector
		)
		{
			if (keySelector == null)
			{
				throw new ArgumentNullException("keySelector");
			}

			var output = new Dictionary<TKey, TValue>();
			if (values != null)
			{
				foreach (var value in values)
				{
					var key = keySelector(value);
					// Keeps the first value; keySelector still runs for every element.
					if (!output.ContainsKey(key))
					{
						output[key] = value;
					}
				}
			}
			return output;
		}

		/// <summary>
		/// Converts the source into dictionary, with first key duplicates winning
		/// </summary>
		/// <typeparam name="TKey">The type of the Dictionary key.</typeparam>
		/// <typeparam name="TValue">The type of the Dictionary value.</typeparam>
		/// <typeparam name="TSource">The type of the source enumerable.</typeparam>
		/// <param name="values">The source.</param>
		/// <param name="keySelector">The keySelector that extracts <typeparamref name="TKey"/> from a given object.</param>
		/// <param name="valueSelector">The valueSelector that extracts <typeparamref name="TValue"/> from a given object.</param>
		/// <returns><see cref="IDictionary{TKey,TValue}"/> from the source</returns>
		[NotNull]
		public static IDictionary<TKey, TValue> ToDictionaryFirstKeyWins<TKey, TValue, TSource>(
			[CanBeNull] this IEnumerable<TSource> values,
			[NotNull] Func<TSource, TKey> keySelector,
			[NotNull] Func<TSource, TValue> valueSelector
		)
		{
			if (keySelector == null)
			{
				throw new ArgumentNullException("keySelector");
			}
			if (valueSelector == null)
			{
				throw new ArgumentNullException("valueSelector");
			}

			var output = new Dictionary<TKey, TValue>();
			if (values != null)
			{
				foreach (var value in values)
				{
					var key = keySelector(value);
					if (!output.ContainsKey(key))
					{
						// valueSelector runs only for the first element of each key.
						output[key] = valueSelector(value);
					}
				}
			}
			return output;
		}

		/// <summary>
		/// Converts the source into dictionary, with last key duplicates winning
		/// </summary>
		/// <typeparam name="TKey">The type of the Dictionary key.</typeparam>
		/// <typeparam name="TValue">The type of the Dictionary value.</typeparam>
		/// <typeparam name="TSource">The type of the source enumerable.</typeparam>
		/// <param name="values">The source.</param>
		/// <param name="keySelector">The keySelector that extracts <typeparamref name="TKey"/> from a given object.</param>
		/// <param name="valueSelector">The valueSelector that extracts <typeparamref name="TValue"/> from a given object.</param>
		/// <returns><see cref="IDictionary{TKey,TValue}"/> from the source</returns>
		[NotNull]
		public static IDictionary<TKey, TValue> ToDictionaryLastKeyWins<TKey, TValue, TSource>(
			[CanBeNull] this IEnumerable<TSource> values,
			[NotNull] Func<TSource, TKey> keySelector,
			[NotNull] Func<TSource, TValue> valueSelector
		)
		{
			if (keySelector == null)
			{
				throw new ArgumentNullException("keySelector");
			}
			if (valueSelector == null)
			{
				throw new ArgumentNullException("valueSelector");
			}

			var output = new Dictionary<TKey, TValue>();
			if (values != null)
			{
				foreach (var value in values)
				{
					var key = keySelector(value);
					output[key] = valueSelector(value);
				}
			}
			return output;
		}

		/// <summary>
		/// Converts the source into dictionary, without keyselector, last key duplicates will throw
		/// </summary>
		/// <typeparam name="TKey">The type of the to key.</typeparam>
		/// <typeparam name="TValue">The type of the to value.</typeparam>
		/// <param name="pairs">The pairs.</param>
		/// <returns><see cref="IDictionary{TKey,TValue}"/> from the source</returns>
		[NotNull]
		public static IDictionary<TKey, TValue> ToDictionary<TKey, TValue>(
			[CanBeNull] this IEnumerable<KeyValuePair<TKey, TValue>> pairs
		)
		{
			var output = new Dictionary<TKey, TValue>();
			if (pairs != null)
			{
				foreach (var pair in pairs)
				{
					// Add throws ArgumentException on a duplicate key.
					output.Add(pair.Key, pair.Value);
				}
			}
			return output;
		}

		/// <summary>
		/// Find the index of the first element matching an expression.
		/// </summary>
		/// <typeparam name="T">The type of the item to match.</typeparam>
		/// <param name="values">The values to match.</param>
		/// <param name="predicate">The predicate that the item must match.</param>
		/// <returns>The position if found, or -1 if there is no match.</returns>
		/// <exception cref="ArgumentNullException"><paramref name="values"/> or
		/// <paramref name="predicate"/> is null.</exception>
		public static int IndexOf<T>(
			[NotNull] this IEnumerable<T> values,
			[NotNull] Func<T, bool> predicate
		)
		{
			if (values == null)
			{
				throw new ArgumentNullException("values");
			}
			if (predicate == null)
			{
				throw new ArgumentNullException("predicate");
			}

			int index = 0;
			foreach (T value in values)
			{
				if (predicate(value))
				{
					return index;
				}
				index++;
			}
			return -1;
		}

		/// <summary>
		/// Converts an enumerable to an array, returns null if empty
		/// </summary>
		/// <typeparam name="T">Type of enumerated elements.</typeparam>
		/// <param name="values">The list.</param>
		[CanBeNull]
		public static T[] ToArrayOrNull<T>([CanBeNull] this IEnumerable<T> values)
		{
			if (values == null)
			{
				return null;
			}
			var array = values.ToArray();
			// An empty sequence maps to null, so callers must treat null as empty.
			return array.Length == 0 ? null : array;
		}

		/// <summary>
		/// Returns input if it is not null; otherwise returns empty sequence
		/// </summary>
		/// <typeparam name="T">Type of enumerated elements.</typeparam>
		/// <param name="values">The list.</param>
		[NotNull]
		public static IEnumerable<T> ToEmptyIfNull<T>([CanBeNull] this IEnumerable<T> values)
		{
			return values ?? Enumerable.Empty<T>();
		}

		/// <summary>
		/// Converts enumerable to a set
		/// </summary>
		[NotNull]
		public static ISet<T> ToSet<T>([CanBeNull] this IEnumerable<T> values)
		{
			if (values != null)
			{
				return new HashSet<T>(values);
			}

			return new HashSet<T>();
		}

		/// <summary>
		/// Converts enumerable to a set
		/// </summary>
		[NotNull]
		public static ISet<TKey> ToSet<T, TKey>(
			[CanBeNull] this IEnumerable<T> values,
			Func<T, TKey> keySelector
		)
		{
			if (values != null)
			{
				// Duplicate keys collapse; a null keySelector throws from Select.
				return new HashSet<TKey>(values.Select(keySelector));
			}

			return new HashSet<TKey>();
		}

		/// <summary>
		/// Converts enumerable to a list, returns null if empty
		/// </summary>
		[CanBeNull]
		public static IList<T> ToListOrNull<T>([CanBeNull] this IEnumerable<T> values)
		{
			if (values == null)
			{
				return null;
			}

			var list = values.ToList();
			return list.Count == 0 ? null : list;
		}

		/// <summary>
		/// Concatenates the members of a collection, using the specified char
		/// separator between each member.
		/// </summary>
		/// <param name="joinMe">The values to join.</param>
		/// <param name="separator">The char to use as a separator.</param>
		/// <returns>A concatenated string.</returns>
		/// <exception cref="ArgumentNullException"><paramref name="joinMe"/> is null.</exception>
		public static string Join<T>([NotNull] this IEnumerable<T> joinMe, char separator)
		{
			if (joinMe == null)
			{
				throw new ArgumentNullException("joinMe");
			}

			IEnumerator enumerator = joinMe.GetEnumerator();
			var builder = new StringBuilder();

			// The first element is written without a separator so there is no leading separator.
			if (enumerator.MoveNext())
			{
				// Null elements append nothing, leaving adjacent separators.
				builder.Append(enumerator.Current);
			}
			while (enumerator.MoveNext())
			{
				builder.Append(separator).Append(enumerator.Current);
			}
			return builder.ToString();
		}

		/// <summary>
		/// Flattens a hierarchy recursively using depth-first search.
		/// </summary>
		/// <typeparam name="T">The item type.</typeparam>
		/// <param name="source">The root.</param>
		/// <param name="getChildren">Delegate to get the children of an item.</param>
		/// <returns>An enumeration of the flattened hierarchy.</returns>
		[NotNull]
		public static IEnumerable<T> SelectRecursive<T>(
			[NotNull] this IEnumerable<T> source, [CanBeNull] Func<T, IEnumerable<T>> getChildren)
		{
			if (source == null)
			{
				throw new ArgumentNullException("source");
			}

			if (getChildren == null)
			{
				return source;
			}

			return SelectRecursiveIterator(source, getChildren);
		}

		private static IEnumerable<T> SelectRecursiveIterator<T>(
			IEnumerable<T> source, Func<T, IEnumerable<T>> getChildren)
		{
			var stack = new Stack<IEnumerator<T>>();
			try
			{
				stack.Push(source.GetEnumerator());
				while (stack.Count != 0)
				{
					IEnumerator<T> iter = stack.Peek();
					if (iter.MoveNext())
					{
						T current = iter.Current;
						// Pre-order depth first: an item is yielded before its children are
						// requested.
						yield return current;

						IEnumerable<T> children = getChildren(current);
						if (children != null)
						{
							// Pushing the child enumerator pauses the parent until the children
							// are exhausted.
							stack.Push(children.GetEnumerator());
						}
					}
					else
					{
						iter.Dispose();
						stack.Pop();
					}
				}
			}
			finally
			{
				// Runs when the caller stops early or a delegate throws, disposing every
				// enumerator still open.
				while (stack.Count != 0)
				{
					stack.Pop().Dispose();
				}
			}
		}

		/// <summary>
		/// Excludes a range of values from an input sequence
		/// </summary>
		/// <param name="source">The source sequence</param>
		/// <param name="start">The start</param>
		/// <param name="count">The count</param>
		/// <typeparam name="T">The type of element in the sequence</typeparam>
		[NotNull]
		public static IEnumerable<T> ExcludeRange<T>(
			[NotNull] this IEnumerable<T> source,
			int start,
			int count
		)
		{
			if (source == null)
			{
				throw new ArgumentNullException("source");
			}

			foreach (var value in source)
			{
				// The first start items pass through; then count items are dropped and the rest
				// pass. E.g. start 2, count 3 on 0..7 yields 0,1,5,6,7.
				if (start-- > 0)
				{
					yield return value;
				}
				else if (--count < 0)
				{
					yield return value;
				}
			}
		}

		/// <summary>
		/// Batches a IEnumerable sequence into a a sequence of
		/// chunkSize sequences
		/// </summary>
		/// <typeparam name="T">The type contained in the IEnumerable sequence</typeparam>
		/// <param name="sequence">The sequence to operate on</param>
		/// <param name="chunkSize">Size of the chunks</param>
		[NotNull]
		public static IEnumerable<IEnumerable<T>> Chunk<T>(
			[NotNull] this IEnumerable<T> sequence,
			int chunkSize
		)
		{
			// Being an iterator, this check runs only on first enumeration, not at the call.
			if (chunkSize <= 0)
			{
				throw new ArgumentOutOfRangeException("chunkSize", "chunkSize must be greater than 0");
			}

			var chunk = new List<T>(chunkSize);

			foreach (T item in sequence)
			{
				chunk.Add(item);
				if (chunk.Count == chunkSize)
				{
					// A copy is yielded because the buffer is cleared and reused.
					yield return chunk.ToArray();
					chunk.Clear();
				}
			}

			// The trailing partial chunk, e.g. 7 items by 3 gives 3,3,1.
			if (chunk.Count > 0)
			{
				yield return chunk.ToArray();
			}
		}

		/// <summary>
		/// Performs supplied action for each item in the enumerable
		/// </summary>
		/// <param name="sequence">The source enumerable</param>
		/// <param name="action">The action.</param>
		/// <typeparam name="T">The type of element in the source enumerable</typeparam>
		public static void ForEach<T>(
			[NotNull] this IEnumerable<T> sequence,
			[NotNull] Action<T> action
		)
		{
			if (sequence == null)
			{
				throw new ArgumentNullException("sequence");
			}
			if (action == null)
			{
				throw new ArgumentNullException("action");
			}

			foreach (T element in sequence)
			{
				action(element);
			}
		}


		/// <summary>
		/// Returns the first element matching <paramref name="predicate"/>,
		/// or <paramref name="defaultValue"/> if there is none.
		/// </summary>
		/// <exception cref="ArgumentNullException"><paramref name="source"/> is null.</exception>
		/// <exception cref="ArgumentNullException"><paramref name="predicate"/> is null.</exception>
		[CanBeNull]
		public static TSource FirstOrDefault<TSource>(
			[NotNull] this IEnumerable<TSource> source,
			[NotNull] Func<TSource, bool> predicate,
			TSource defaultValue
		)
		{
			if (source == null)
			{
				throw new ArgumentNullException("source");
			}

			if (predicate == null)
			{
				throw new ArgumentNullException("predicate");
			}

			// Stops at the first match without enumerating the rest.
			foreach (TSource element in source.Where(predicate))
			{
				return element;
			}

			return defaultValue;
		}

		/// <summary>
		/// Determines whether all elements are equal.
		/// </summary>
		/// <typeparam name="T">
		/// Type of the objects contained in the sequence.</typeparam>
		/// <param name="values">The sequence.</param>
		/// <param name="value">If all elements are equal, upon completion,
		/// contains a value of the single element in the sequence; 
		/// otherwise an undefined value.</param>
		/// <returns><c>true</c> if all elements are equal; otherwise <c>false</c>.
		/// </returns>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design",
			"CA1021:AvoidOutParameters", MessageId = "1#")]
		public static bool AllEqual<T>(
			[NotNull] this IEnumerable<T> values,
			out T value
			)
		{
			if (values == null)
			{
				throw new ArgumentNullException("values");
			}

			// An empty sequence returns true with value default(T).
			value = default(T);
			int index = 0;
			var first = default(T);

			foreach (var item in values)
			{
				index++;
				if (index <= 1) // we save the fist element because default(T) may be matched accidentally
				{
					first = item;
				}
				else if (!EqualityComparer<T>.Default.Equals(first, item))
				{
					return false;
				}
			}

			value = first;
			return true;
		}

		/// <summary>
		/// Returns a new sequence adding the set of items after the ones from the existing sequence.
		/// </summary>
		/// <typeparam name="T">
		/// Type of the objects contained in the sequence.</typeparam>
		/// <param name="values">The head sequence.</param>
		/// <param name="elements">The tail sequence.</param>
		/// <returns>A new sequence adding the head and the tail.</returns>
		[NotNull]
		[Obsolete("Use IEnumerable.Concat() or IEnumerable.Append()")]
		public static IEnumerable<T> After<T>([NotNull] this IEnumerable<T> values, params T[] elements)
		{
			if (values == null)
			{
				throw new ArgumentNullException("values");
			}
			return values.Concat(elements);
		}

		/// <summary>
		/// Returns a new sequence adding the set of items before the ones from the existing sequence.
		/// </summary>
		/// <typeparam name="T">
		/// Type of the objects contained in the sequence.</typeparam>
		/// <param name="values">The tail sequence.</param>
		/// <param name="elements">The head sequence.</param>
		/// <returns>A new sequence adding the head and the tail.</returns>
		[NotNull]
		[Obsolete("Use IEnumerable.Concat() or IEnumerable.Prepend()")]
		public static IEnumerable<T> Before<T>([NotNull] this IEnumerable<T> values, params T[] elements)
		{
			if (values == null)
			{
				throw new ArgumentNullException("values");
			}
			// The params elements come first, then values.
			return elements.Concat(values);
		}

		/// <summary>
		/// Returns a new sequence with an extra element at the end.
		/// </summary>
		/// <typeparam name="T">Type of elements within the sequence.</typeparam>
		/// <param name="head">The head sequence.</param>
		/// <param name="tail">The tail.</param>
		/// <returns>A new sequence with an additional element appended to the end.</returns>
		/// <exception cref="ArgumentNullException"><paramref name="head"/> is null.</exception>
		public static IEnumerable<T> Append<T>([NotNull] this IEnumerable<T> head, T tail)
		{
			// Being an iterator, the null check runs only when enumeration starts.
			if (head == null)
			{
				throw new ArgumentNullException("head");
			}

			foreach (T value in head)
			{
				yield return value;
			}

			yield return tail;
		}

		/// <summary>
		/// Returns a new sequence with an extra element at the start.
		/// </summary>
		/// <typeparam name="T">Type of elements within the sequence.</typeparam>
		/// <param name="tail">The tail sequence.</param>
		/// <param name="head">The head.</param>
		/// <returns>A new sequence with an additional element added at the start.</returns>
		/// <exception cref="ArgumentNullException"><paramref name="tail"/> is null.</exception>
		public static IEnumerable<T> Prepend<T>([NotNull] this IEnumerable<T> tail, T head)
		{
			if (tail == null)
			{
				throw new ArgumentNullException("tail");
			}

			// The null check on tail happens on first enumeration, not at the call.
			yield return head;

			foreach (T value in tail)
			{
				yield return value;
			}
		}

		/// <summary>
		/// Applies an accumulator over the sequence, returning <paramref name="resultIfEmpty"/>
		/// if the sequence is empty
		/// </summary>
		[CanBeNull]
		public static TSource Aggregate<TSource>(
			[NotNull] this IEnumerable<TSource> source,
			[NotNull] Func<TSource, TSource, TSource> func,
			TSource resultIfEmpty)
		{
			if (source == null)
			{
				throw new ArgumentNullException("source");
			}
			if (func == null)
			{
				throw new ArgumentNullException("func");
			}

			using (IEnumerator<TSource> e = source.GetEnumerator())
			{
				// resultIfEmpty is used only when there are no elements; a single element is
				// returned without calling func.
				if (!e.MoveNext())
				{
					return resultIfEmpty;
				}

				TSource result = e.Current;
				while (e.MoveNext())
				{
					result = func(result, e.Current);
				}

				return result;
			}
		}

		/// <summary>
		/// Merges sequence of <paramref name="values"/> into a distinct sequence using <paramref name="comparer"/>,
		/// and in case of duplicates, uses the last one
		/// </summary>
		[NotNull]
		public static IEnumerable<T> DistinctLastWins<T>(
			[NotNull] this IEnumerable<T> values,
			IEqualityComparer<T> comparer)
		{
			// A null comparer falls back to the default equality comparer.
			var dictionary = new Dictionary<T, int>(comparer);
			var output = new List<T>();

			foreach (T value in values)
			{
				int index;
				if (dictionary.TryGetValue(value, out index))
				{
					// The later value replaces the earlier one at the earlier one's position, so
					// first-seen order is kept.
					output[index] = value;
				}
				else
				{
					// Stores the position the value is about to take in output.
					dictionary.Add(value, output.Count);
					output.Add(value);
				}
			}
			return output;
		}

		/// <summary>
		/// Merges sequence of <paramref name="values"/> into a distinct sequence using <paramref name="keySelector"/>
		/// and <paramref name="comparer"/>, and in case of duplicates, uses the last one
		/// </summary>
		[NotNull]
		public static IEnumerable<TValue> DistinctLastWins<TValue, TKey>(
			[NotNull] this IEnumerable<TValue> values,
			Func<TValue, TKey> keySelector,
			IEqualityComparer<TKey> comparer)
		{
			var dictionary = new Dictionary<TKey, int>(comparer);
			var output = new List<TValue>();

			foreach (var value in values)
			{
				int index;
				var key = keySelector(value);
				if (dictionary.TryGetValue(key, out index))
				{
					// The position of a key's first occurrence is kept while its value is replaced
					// by the latest one.
					output[index] = value;
				}
				else
				{
					dictionary.Add(key, output.Count);
					output.Add(value);
				}
			}
			return output;
		}
	}
}
