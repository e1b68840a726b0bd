using System;
using System.Globalization;
using update.Lib.Extensions;

namespace update.Mobile.Lib
{
	/// <summary>
	/// Represents the grid layout in update.mobile for grid apps.
	/// </summary>
	public static class GridLayout
	{
		/// <summary>
		/// The implicit number of grid columns.
		/// </summary>
		public const int GridColumns = 12;

		/// <summary>
		/// Converts a size value, that in the configuration manager may be specified as either
		/// a "full", "half", "third", "quarter" keyword, or a number between 1 and 12, into the
		/// corresponding number of columns.
		/// </summary>
		public static int SizeToCol(string size)
		{
			if (size == null)
				return GridColumns;
			// Only the first letter is checked, so "full" and "f" both map to 12 columns. A
			// keyword must be lowercase to be recognised.
			if (size.StartsWith("f"))
				return GridColumns;
			if (size.StartsWith("h"))
				return GridColumns/2;
			if (size.StartsWith("t"))
				return GridColumns/3;
			if (size.StartsWith("q"))
				return GridColumns/4;

			// Text that is neither a keyword nor a number becomes -1, which the int overload
			// rejects with an ArgumentException.
			return SizeToCol(size.TryParseInt32(-1));
		}

		/// <summary>
		/// Converts a size value, that in the configuration manager may be specified as either
		/// a "full", "half", "third", "quarter" keyword, or a number between 1 and 12, into the
		/// corresponding number of columns.
		/// </summary>
		public static int SizeToCol(int size)
		{
			if (size < 0 || size > GridColumns)
			{
				throw new ArgumentException(
					String.Format(CultureInfo.InvariantCulture, "Invalid grid width '{0}'! Supported values are 'full', 'half', 'third', 'quarter' and values between 1 and {1}.", size, GridColumns));
			}

			// 0 means full width, so 0 and 12 both give 12 columns.
			return size == 0 ? GridColumns : size;
		}

		/// <summary>
		/// The maximum number of rows in tile grid layouts.
		/// </summary>
		public const int TileMaxHeight = 3;

		/// <summary>
		/// Converts a size value, that in the configuration manager may be specified as either
		/// a "full", "third", keyword, or a number between 1 and <see cref="TileMaxHeight"/>, into the
		/// corresponding number of rows.
		/// </summary>
		public static int SizeToTileHeight(string size)
		{
			if (size == null)
				return TileMaxHeight;
			if (size.StartsWith("f"))
				return TileMaxHeight;
			// "third" gives 3 / 3 = 1 row.
			if (size.StartsWith("t"))
				return TileMaxHeight / 3;

			return SizeToTileHeight(size.TryParseInt32(-1));
		}

		/// <summary>
		/// Converts a size value, that in the configuration manager may be specified as either
		/// a "full", "third", keyword, or a number between 1 and <see cref="TileMaxHeight"/>, into the
		/// corresponding number of rows.
		/// </summary>
		public static int SizeToTileHeight(int size)
		{
			if (size < 0 || size > TileMaxHeight)
			{
				throw new ArgumentException(
					String.Format(CultureInfo.InvariantCulture, "Invalid grid height '{0}'! Supported values are 'full', 'third' and values between 1 and {1}.", size, TileMaxHeight));
			}

			// 0 means full height, the same as TileMaxHeight.
			return size == 0 ? TileMaxHeight : size;
		}
	}
}
