using System.Linq;
using System.Text;

namespace update.Lib.Extensions
{
	/// <summary>
	/// A set of convenience extension methods for byte array.
	/// </summary>
	public static class PrimitiveTypeExtensions
	{
		/// <summary>
		/// Emits two lowercase hex characters per byte. For example, {0x0A, 0xFF} gives "0aff".
		/// Null gives null and an empty array gives an empty string.
		/// </summary>
		public static string ToHexLower(this byte[] data)
		{
			if (data == null) return null;
			if (data.Length == 0) return string.Empty;

			// The capacity is exactly two characters per byte, so the builder never grows.
			var sb = new StringBuilder(data.Length * 2);
			for (int i = 0; i < data.Length; ++i)
			{
				// upper nibble
				byte c = (byte) (data[i] & 0xF0);
				// After masking, the shift gives an index from 0 to 15. For example, 0xAB masks to
				// 0xA0 and shifts to 0x0A.
				c >>= 4;
				c &= 0x0F; // just in case the shift doesn't insert zeros
				sb.Append(_hexAlphabetLowercased[c]);

				// lower nibble
				c = (byte) (data[i] & 0x0F);
				sb.Append(_hexAlphabetLowercased[c]);
			}
			return sb.ToString();
		}

		/// <summary>
		/// Same as ToHexLower but uppercase. For example, {0x0A, 0xFF} gives "0AFF".
		/// </summary>
		public static string ToHex(this byte[] data)
		{
			if (data == null) return null;
			if (data.Length == 0) return string.Empty;

			var sb = new StringBuilder(data.Length * 2);
			for (int i = 0; i < data.Length; ++i)
			{
				// upper nibble
				byte c = (byte) (data[i] & 0xF0);
				c >>= 4;
				c &= 0x0F; // just in case the shift doesn't insert zeros
				sb.Append(_hexAlphabet[c]);

				// lower nibble
				c = (byte) (data[i] & 0x0F);
				sb.Append(_hexAlphabet[c]);
			}
			return sb.ToString();
		}

		/// <summary>
		/// Both tables are indexed by the nibble value, so position n holds the digit for n.
		/// </summary>
		private static readonly string[] _hexAlphabet = { "0", "1", "2", "3", "4", "5", "6", "7", "8", "9", "A", "B", "C", "D", "E", "F" };
		private static readonly string[] _hexAlphabetLowercased = { "0", "1", "2", "3", "4", "5", "6", "7", "8", "9", "a", "b", "c", "d", "e", "f" };
	}
}
