using System;
using System.Collections.Generic;
using update.Lib.Contracts.Annotations;

namespace update.Lib.Extensions
{
	/// <summary>
	/// Extensions to <see cref="Array"/>
	/// </summary>
	public static class ArrayExtensions
	{
		/// <summary>
		/// Adds item at the end of array
		/// </summary>
		[NotNull]
		public static T[] Add<T>(this T[] array, T item)
		{
			int oldSize = array.Length;
			// Array.Resize allocates a new array, so the caller must use the returned array; the
			// original is unchanged.
			Array.Resize(ref array, oldSize + 1);
			array[oldSize] = item;
			return array;
		}

		/// <summary>
		/// Selects all elements from the source array or from its children arrays (if there are any) and lists them into a single dimension array.
		/// </summary>
		/// <typeparam name="T">Result array element type.</typeparam>
		/// <param name="target">Source array with elements subject to further processing.</param>
		/// <returns>A single-dimension array with all elements of the source array.</returns>
		public static IEnumerable<T> SelectRecursive<T>(this Array target)
		{
			foreach (var item in target)
			{
				// A null element throws here, since GetType is called on it.
				if (item.GetType().IsArray)
				{
					foreach (T o in SelectRecursive<T>((Array)item))
					{
						yield return o;
					}
				}
				else
				{
					yield return (T)item;
				}
			}
		}

		/// <summary>
		/// Concatenates <paramref name="array1"/> with <paramref name="array2"/>
		/// </summary>
		[NotNull]
		public static T[] Concat<T>(
			[NotNull] this T[] array1,
#pragma warning disable 618
			[NotNull] T[] array2)
#pragma warning restore 618
		{
			if (array1 == null)
			{
				throw new ArgumentNullException("array1");
			}

			if (array2 == null)
			{
				throw new ArgumentNullException("array2");
			}

			int oldSize = array1.Length;
			// array1 is rebound to a new array by Resize, so the caller's array is left unchanged.
			Array.Resize(ref array1, array1.Length + array2.Length);
			Array.Copy(array2, 0, array1, oldSize, array2.Length);
			return array1;
		}

		/// <summary>
		/// Returns a new array with one element removed from it
		/// </summary>
		/// <typeparam name="T">The array type</typeparam>
		/// <param name="source">The source array.</param>
		/// <param name="index">The index to remove by.</param>
		[CanBeNull]
		public static T[] RemoveAt<T>(this T[] source, int index)
		{
			if (source == null)
			{
				return null;
			}
			// An out-of-range index returns the same array instance, not a copy.
			if (index < 0 || index >= source.Length)
			{
				return source;
			}

			var output = new T[source.Length - 1];

			if (index > 0)
			{
				Array.Copy(source, 0, output, 0, index);
			}
			if (index < (source.Length - 1))
			{
				// Shifts the tail left by one, e.g. length 5, index 1 copies 3 items from 2 onto
				// 1.
				Array.Copy(source, index + 1, output, index, source.Length - index - 1);
			}

			return output;
		}

		/// <summary>
		/// Searches for the first occurrence of a given item within the source array.
		/// </summary>
		/// <typeparam name="T">The type of the element in an array</typeparam>
		/// <param name="source">The source array.</param>
		/// <param name="value">The instance of an item to search for</param>
		/// <returns>0-based index of instance of <paramref name="value"/> within <paramref name="source"/> if found; otherwise -1.</returns>
		public static int IndexOf<T>(this T[] source, T value)
		{
			if (source == null)
			{
				return -1;
			}

			return Array.IndexOf(source, value);
		}

		/// <summary>
		/// Converts list to 2D array of same dimensions
		/// </summary>
		/// <typeparam name="T">List item type</typeparam>
		/// <param name="list">The list to convert, must have non-zero dimensions</param>
		/// <exception cref="InvalidOperationException"><paramref name="list"/> contains lists of different sizes</exception>
		[NotNull, System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance",
			"CA1814:PreferJaggedArraysOverMultidimensional",
			MessageId = "Body")
#pragma warning disable 618
		, System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance",
			"CA1814:PreferJaggedArraysOverMultidimensional",
			MessageId = "Return")]
#pragma warning restore 618
		public static T[,] To2DArray<T>([NotNull] this IList<IList<T>> list)
		{
			if (list == null)
			{
				throw new ArgumentNullException("list");
			}
			// Only the first row sets the column count; other rows are checked inside the loop.
			if (list.Count == 0 || list[0].Count == 0)
			{
				throw new ArgumentException("The list must have non-zero dimensions.");
			}

			var result = new T[list.Count, list[0].Count];
			for (int rIndex = 0; rIndex < list.Count; rIndex++)
			{
				for (int vIndex = 0; vIndex < list[rIndex].Count; vIndex++)
				{
					// A longer or shorter row throws here, after earlier rows were already copied;
					// an empty later row is never checked and leaves default values.
					if (list[rIndex].Count != list[0].Count)
					{
						throw new InvalidOperationException(
							"The list cannot contain elements (lists) of different sizes.");
					}
					result[rIndex, vIndex] = list[rIndex][vIndex];
				}
			}
			return result;
		}

		/// <summary>
		/// Converts 2D array to a list of lists
		/// </summary>
		/// <typeparam name="T">Array item type</typeparam>
		/// <param name="array">The array to convert</param>
		[NotNull] [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance",
			"CA1814:PreferJaggedArraysOverMultidimensional",
			MessageId = "0#")]
#pragma warning disable 618
		public static IList<IList<T>> ToList<T>([NotNull] this T[,] array)
#pragma warning restore 618
		{
			if (array == null)
			{
				throw new ArgumentNullException("array");
			}
			var outer = new List<IList<T>>();
			// Bounds are read explicitly so arrays with non-zero lower bounds are still converted.
			int i0 = array.GetLowerBound(0);
			int u0 = array.GetUpperBound(0);
			int i1 = array.GetLowerBound(1);
			int u1 = array.GetUpperBound(1);
			for (int i = i0; i <= u0; i++)
			{
				var inner = new List<T>();
				for (int j = i1; j <= u1; j++)
				{
					inner.Add(array[i, j]);
				}
				outer.Add(inner);
			}
			return outer;
		}
	}
}
