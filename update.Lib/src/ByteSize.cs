/*
 * Converts values in 1024-based units to byte counts, and renders a byte count as short text with
 * a unit suffix.
 */
namespace update.Lib {
	using System;

	public static class ByteSize {
		public const long BytesInKilobyte = 1024;
		public const long BytesInMegabyte = 1048576;
		public const long BytesInGigabyte = 1073741824;
		public const long BytesInTerabyte = 1099511627776;

		public static long FromKilobytes(double value) {
			// Math.Round here uses its default rounding to even, so FromKilobytes(1.5) gives 1536
			// and a half byte rounds to the nearest even count.
			return (long)Math.Round(value * BytesInKilobyte);
		}

		public static long FromMegabytes(double value) {
			return (long)Math.Round(value * BytesInMegabyte);
		}

		public static long FromGigabytes(double value) {
			return (long)Math.Round(value * BytesInGigabyte);
		}

		public static long FromTerabytes(double value) {
			return (long)Math.Round(value * BytesInTerabyte);
		}

		private static readonly string[] _sizeSuffixes = { "B", "KB", "MB", "GB", "TB", "PB", "EB" };

		public static string Format(long sizeInBytes) {
			if (sizeInBytes == 0) {
				return "0" + _sizeSuffixes[0];
			}

			var bytes = Math.Abs(sizeInBytes);
			// The base-1024 logarithm picks the unit. For 1536 bytes the log is about 1.06, which
			// floors to 1 and selects KB; anything below 1024 gives 0 and selects B.
			var place = (int)(Math.Floor(Math.Log(bytes, BytesInKilobyte)));
			if (place >= _sizeSuffixes.Length) {
				place = _sizeSuffixes.Length - 1;
			}
			// For 1536 bytes this is 1536 / 1024 = 1.5, rounded to one decimal. The sign is
			// restored on the next line, so -1536 becomes "-1.5KB", and the number is formatted
			// with the current culture.
			var scaledSize = Math.Round(bytes / Math.Pow(BytesInKilobyte, place), 1);
			return (Math.Sign(sizeInBytes) * scaledSize) + _sizeSuffixes[place];
		}
	}
}
