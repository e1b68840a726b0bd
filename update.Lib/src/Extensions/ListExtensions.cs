/*
 * IList helpers for replacing, moving, removing and inserting items, and for a binary search
 * driven by a comparison delegate.
 */
using System;
using System.Collections.Generic;

namespace update.Lib.Extensions
{
	public static class ListExtensions
	{
		public static void AddOrReplaceWhere<TValue>(this IList<TValue> list, TValue value, Func<TValue, bool> predicate)
		{
			var index = list.IndexOf(predicate);
			if (index < 0)
			{
				list.Add(value);
				return;
			}
			list[index] = value;
		}
		public static void AddOrMoveToEnd<TValue>(this IList<TValue> list, TValue value)
		{
			var itemIndex = list.IndexOf(value);
			if (itemIndex >= 0)
			{
				// An item that is already last needs no move; otherwise only its first occurrence
				// is removed before the value is appended.
				if (itemIndex >= list.Count - 1)
				{
					return;
				}
				list.RemoveAt(itemIndex);
			}
			list.Add(value);
		}
		public static void RemoveWhere<TValue>(this IList<TValue> list, Func<TValue, bool> predicate)
		{
			// Runs from the end, so each removal shifts only indices that were already visited.
			for (var index = list.Count - 1; index >= 0; index--)
			{
				if (predicate.Invoke(list[index]))
				{
					list.RemoveAt(index);
				}
			}
		}
		public static void InsertRange<TValue>(this IList<TValue> list, int index, IEnumerable<TValue> collection)
		{
			var castList = list as List<TValue>;
			if (castList != null)
			{
				castList.InsertRange(index, collection);
				return;
			}
			foreach (var value in collection)
			{
				// Incrementing the index keeps the inserted items in their original order.
				list.Insert(index++, value);
			}
		}
		/// <summary>
		/// The list must be sorted so that the delegate returns a negative number for items after
		/// the target and a positive one for items before it. Returns -1, not an insertion point,
		/// when nothing matches.
		/// </summary>
		public static int BinarySearchIndexOf<TValue>(this IList<TValue> list, Func<TValue, int> predicate)
		{
			int lowerBound = 0, upperBound = list.Count - 1;
			while (lowerBound <= upperBound)
			{
				// Taking half the distance avoids the int overflow that lowerBound + upperBound
				// could cause; bounds 0 and 9 give pivot 4.
				var pivotIndex = lowerBound + ((upperBound - lowerBound) >> 1);
				var comparison = predicate.Invoke(list[pivotIndex]);
				if (comparison == 0)
				{
					return pivotIndex;
				}
				if (comparison < 0)
				{
					upperBound = pivotIndex - 1;
					continue;
				}
				lowerBound = pivotIndex + 1;
			}
			return -1;
		}
	}
}
