/*
 * Compares two parts by value: Equals checks both with their default comparers, and GetHashCode
 * mixes their hashes.
 */
using System.Collections.Generic;

namespace update.Lib.Collections
{
	/// <summary>
	/// Two values compared by value, usable as a dictionary key.
	/// </summary>
	public class Pair<TFirst, TSecond>
	{
		public Pair()
		{
		}

		public Pair(TFirst first, TSecond second)
		{
			First = first;
			Second = second;
		}

		public TFirst First { get; set; }

		public TSecond Second { get; set; }

		public override bool Equals(object obj)
		{
			return obj is Pair<TFirst, TSecond> other
				&& EqualityComparer<TFirst>.Default.Equals(First, other.First)
				&& EqualityComparer<TSecond>.Default.Equals(Second, other.Second);
		}

		public override int GetHashCode()
		{
			// Part hashes 1 and 2 give (1 * 397) ^ 2 = 399, and a null part hashes as 0. Changing
			// a part of a pair used as a key loses its entry.
			return EqualityComparer<TFirst>.Default.GetHashCode(First) * 397 ^ EqualityComparer<TSecond>.Default.GetHashCode(Second);
		}
	}
}
