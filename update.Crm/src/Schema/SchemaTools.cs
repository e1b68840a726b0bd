/*
 * Derives number and date formats from a field's FieldFormats flags and converts between info area
 * ids, base ids and indexes. Number and date formats start from the type converter's defaults and
 * are then adjusted flag by flag. GetNumberOfDecimalDigits and GetFieldFormatDigitFlag map between
 * digit counts and digit flags. The info area conversions read the schema of
 * DatabaseService.Current at call time and throw InvalidOperationException while that service or
 * its schema is not available.
 */
#region Using directives
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using update.Crm.Services;
using update.Lib;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;
using update.Crm.Contracts;
using update.Crm.Contracts.Schema;
using update.Crm.Contracts.Services;
using update.Crm.Core.Contracts;
using update.Crm.Extensions;
#endregion

namespace update.Crm.Schema {
	public static class SchemaTools {
		#region Field Schema Tools
		/// <summary>
		/// Every non-Float field returns true at once. A Float field returns false only when it has
		/// ThousandSeparators and none of the listed decimal-digit flags, Upper or HideZero.
		/// </summary>
		public static bool RequiresCustomNumberFormatInfo ( IFieldSchema fieldSchema ) {
			if ( fieldSchema == null )
				throw new ArgumentNullException ( "fieldSchema" );
			// check if a custom format MIGHT be required
			if ( fieldSchema.DataType != FieldDataType.Float )
				return true;
			if ( ( fieldSchema.Format & ( FieldFormats.NumberWithoutDecimals | FieldFormats.NumberWith1Decimals | FieldFormats.NumberWith3Decimals | FieldFormats.NumberWith4Decimals | FieldFormats.NumberWith5Decimals | FieldFormats.NumberWith6Decimals | FieldFormats.NumberWith7Decimals ) ) != 0 )
				return true;
			if ( ( fieldSchema.Format & FieldFormats.Upper ) != 0 )
				return true;
			if ( ( fieldSchema.Format & FieldFormats.HideZero ) != 0 )
				return true;
			if ( ( fieldSchema.Format & FieldFormats.ThousandSeparators ) == 0 )
				return true;
			return false;
		}
		public static NumberFormatInfo CreateNumberFormatInfo ( ICrmBaseSession session, IFieldSchema fieldSchema ) {
			if ( session == null )
				throw new ArgumentNullException ( "session" );
			return CreateNumberFormatInfo ( session.TypeConverter, fieldSchema );
		}
		public static NumberFormatInfo CreateNumberFormatInfo ( ITypeConverter typeConverter, IFieldSchema fieldSchema ) {
			if ( typeConverter == null )
				throw new ArgumentNullException ( "typeConverter" );
			if ( fieldSchema == null )
				throw new ArgumentNullException ( "fieldSchema" );
			// create a copy of the default NumberFormatInfo
			var nfi = (NumberFormatInfo) typeConverter.NumberFormatInfo.Clone ();
			// we want all values to have the same number of decimal digits
			var digits = fieldSchema.GetNumberOfDecimalDigits ();
			// Percent, number and currency styles all get the field's digit count, so every style
			// shows the same precision. Without ThousandSeparators all three group separators are
			// emptied; with two digits and a comma group separator, 1234.5 then formats as 1234.50
			// rather than 1,234.50.
			nfi.PercentDecimalDigits = nfi.NumberDecimalDigits = nfi.CurrencyDecimalDigits = digits;
			// no thousand separators requested?
			if ( ( fieldSchema.Format & FieldFormats.ThousandSeparators ) == 0 )
				nfi.PercentGroupSeparator = nfi.NumberGroupSeparator = nfi.CurrencyGroupSeparator = string.Empty;
			return nfi;
		}
		/// <summary>
		/// True when any year, month-day or month-year flag is set; these are the flags
		/// CreateDateTimeFormat reacts to.
		/// </summary>
		public static bool RequiresCustomDateTimeFormat ( IFieldSchema fieldSchema ) {
			return ( fieldSchema.Format & (
				FieldFormats.Year2Digit |
				FieldFormats.MonthDay |
				FieldFormats.MonthYear |
				FieldFormats.MonthYear2Digit ) ) != 0;
		}
		public static IDateTimeFormat CreateDateTimeFormat ( ITypeConverter typeConverter, IFieldSchema fieldSchema ) {
			if ( typeConverter == null )
				throw new ArgumentNullException ( "typeConverter" );
			if ( fieldSchema == null )
				throw new ArgumentNullException ( "fieldSchema" );

			// select date time format for date or month values
			IDateTimeFormat dateTimeFormat = typeConverter.DateTimeFormat;
			// Month-year flags take precedence over MonthDay when both are set. With neither, the
			// converter's full date format is used.
			if ( ( fieldSchema.Format & (
				FieldFormats.MonthYear |
				FieldFormats.MonthYear2Digit ) ) != 0 ) {
					dateTimeFormat = dateTimeFormat.YearMonthFormat;
			} else if ( ( fieldSchema.Format & FieldFormats.MonthDay ) != 0 ) {
					dateTimeFormat = dateTimeFormat.MonthDayFormat;
			}
			// now modify the date part if necessary
			string dateFormat = dateTimeFormat.DateFormat;
			if ( ( fieldSchema.Format & (
				FieldFormats.Year2Digit |
				FieldFormats.MonthYear2Digit ) ) != 0 ) {
					// Only the "%Y" token is replaced by "%y". The time separator, AM/PM and the
					// other separator settings are carried over unchanged into the new format.
					dateFormat = dateFormat.Replace ( "%Y", "%y" );
			}
			// return the new DateTimeFormat
			return DateTimeFormat.Create ( dateFormat,
				dateTimeFormat.TimeSeparatorChar,
				dateTimeFormat.IsAmPm,
				dateTimeFormat.DateTimeSeparatorChar,
				dateTimeFormat.MillisecondsSeparatorChar );
		}

		/// <summary>
		/// The first set flag in the order 0, 1, 3, 4, 5, 6, 7 decides, so combined flags resolve
		/// to the smallest listed count. With none of them set the result is 2.
		/// </summary>
		public static int GetNumberOfDecimalDigits ( FieldFormats fieldFormat ) {
			// check decimal digit flags
			if ( ( fieldFormat & FieldFormats.NumberWithoutDecimals ) != 0 )
				return 0;
			if ( ( fieldFormat & FieldFormats.NumberWith1Decimals ) != 0 )
				return 1;
			if ( ( fieldFormat & FieldFormats.NumberWith3Decimals ) != 0 )
				return 3;
			if ( ( fieldFormat & FieldFormats.NumberWith4Decimals ) != 0 )
				return 4;
			if ( ( fieldFormat & FieldFormats.NumberWith5Decimals ) != 0 )
				return 5;
			if ( ( fieldFormat & FieldFormats.NumberWith6Decimals ) != 0 )
				return 6;
			if ( ( fieldFormat & FieldFormats.NumberWith7Decimals ) != 0 )
				return 7;
			return 2;
		}

		/// <summary>
		/// Maps 0, 1 and 3 to 7 back to their flags. Any other count, including 2, returns None,
		/// which GetNumberOfDecimalDigits reads back as 2; so 2 round-trips, while 9 comes back as
		/// 2.
		/// </summary>
		public static FieldFormats GetFieldFormatDigitFlag ( int decimalDigits ) {
			// check decimal digit flags
			if ( decimalDigits == 0 )
				return FieldFormats.NumberWithoutDecimals;
			if ( decimalDigits == 1 )
				return FieldFormats.NumberWith1Decimals;
			if ( decimalDigits == 3 )
				return FieldFormats.NumberWith3Decimals;
			if ( decimalDigits == 4 )
				return FieldFormats.NumberWith4Decimals;
			if ( decimalDigits == 5 )
				return FieldFormats.NumberWith5Decimals;
			if ( decimalDigits == 6 )
				return FieldFormats.NumberWith6Decimals;
			if ( decimalDigits == 7 )
				return FieldFormats.NumberWith7Decimals;
			return FieldFormats.None;
		}

		#endregion

		#region Info Area Schema Tools
		public static bool IsSelectionInfoAreaId ( string infoAreaId ) {
			// Null or empty returns false; otherwise only an exact, case-sensitive "SL" or "OS"
			// matches.
			if ( String.IsNullOrEmpty ( infoAreaId ) )
				return false;
			return ( infoAreaId == "SL" || infoAreaId == "OS" );
		}
		/// <summary>
		/// Requires more than two characters and a leading "0": "0AB" is true, while "0A" and "AB0"
		/// are false.
		/// </summary>
		public static bool IsBaseInfoAreaId ( string infoAreaId ) {
			return
				infoAreaId != null &&
				infoAreaId.Length > 2 &&
				infoAreaId.StartsWith ( "0", StringComparison.CurrentCulture );
		}
		/// <summary>
		/// Converts an info area id to its base info area id.
		/// </summary>
		[NotNull]
		public static string ToBaseInfoAreaId ( this string infoAreaId ) {
			var databaseService = DatabaseService.Current;
			if ( databaseService == null || databaseService.Schema == null )
				throw new InvalidOperationException ( "Failed to convert info area id to base info area index! The database service has not yet been initialized." );
			IDatabaseSchema schema = databaseService.Schema;
			return schema[infoAreaId].BaseInfoAreaId ();
		}
		/// <summary>
		/// The ordinal check runs first, so identical ids, including two nulls, match without
		/// touching the database service. Only differing ids need the schema to compare their base
		/// ids.
		/// </summary>
		public static bool EqualsInfoAreaIdOrBase ( this string infoAreaId1, string infoAreaId2 ) {
			// before doing any conversion try a simple string comparison
			if ( String.CompareOrdinal ( infoAreaId1, infoAreaId2 ) == 0 )
				return true;
			// do a normal comparison with potentially loaded base infoareaid
			if ( String.CompareOrdinal ( ToBaseInfoAreaId ( infoAreaId1 ), ToBaseInfoAreaId ( infoAreaId2 ) ) == 0 )
				return true;
			return false;
		}
		public static int ToBaseInfoAreaIndex ( [NotNull] this string infoAreaId ) {
			IDatabaseService databaseService = DatabaseService.Current;
			if ( databaseService == null || databaseService.Schema == null )
				throw new InvalidOperationException ( "Failed to convert info area id to base info area index! The database service has not yet been initialized." );
			IDatabaseSchema schema = databaseService.Schema;
			return schema[infoAreaId].BaseInfoAreaIndex ();
		}
		public static string ToInfoAreaId ( this int infoAreaIndex ) {
			// Negative indexes return null before the database service is checked, so they work
			// even before initialization.
			if ( infoAreaIndex < 0 )
				return null;
			IDatabaseService databaseService = DatabaseService.Current;
			if ( databaseService == null || databaseService.Schema == null )
				throw new InvalidOperationException ( "Failed to convert info area index to info area id! The database service has not yet been initialized." );
			IDatabaseSchema schema = databaseService.Schema;
			return schema.ToInfoAreaId ( infoAreaIndex );
		}
		public static string ToInfoAreaIdOrDefault ( int infoAreaIndex ) {
			if ( infoAreaIndex < 0 )
				return null;
			string infoAreaId;
			IDatabaseService databaseService = DatabaseService.Current;
			if ( databaseService == null || databaseService.Schema == null )
				throw new InvalidOperationException ( "Failed to convert info area index to info area id! The database service has not yet been initialized." );
			IDatabaseSchema schema = databaseService.Schema;
			// The boolean result is ignored. For an unknown index the method returns whatever
			// TryGetInfoAreaId wrote to the out value and does not report the failure.
			schema.TryGetInfoAreaId ( infoAreaIndex, out infoAreaId );
			return infoAreaId;
		}
		#endregion

		/// <summary>
		/// Only checks, through Assumes.NotNull, that DatabaseService.Current is set; no field id
		/// is inspected.
		/// </summary>
		public static void AssertFieldIds () {
			Assumes.NotNull ( DatabaseService.Current );
		}
	}
}
