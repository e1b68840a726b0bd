using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using update.Crm.Contracts;
using update.Crm.Contracts.Schema;
using update.Crm.Contracts.Services;
using update.Crm.Core.Contracts;
using update.Crm.Schema;
using update.Crm.Services;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;
using update.Lib.Extensions;

namespace update.Crm.Extensions
{
	/// <summary>
	///  Provides additional methods for non-CLS compliant type converters.
	/// </summary>
	[CLSCompliant(false)]
	public static class TypeConverterExtensionsNonCLS
	{
		/// <summary>
		/// Converts a <see cref="System.String"/> to a <see cref="System.UInt64"/>.
		/// </summary>
		/// <param name="typeConverter"></param>
		/// <param name="value"></param>
		/// <param name="schema"></param>
		/// <returns></returns>
		[SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "schema")]
		public static ulong ToUInt64(this ITypeConverterNonCLS typeConverter, string value, IFieldSchema schema)
		{
			// The schema only drives suffix stripping; parsing falls back to 0 when the
			// undecorated text cannot be read.
			return typeConverter.ToUInt64(typeConverter.UndecorateNumber(value, schema), 0ul);
		}

		/// <summary>
		/// Converts a <see cref="System.String"/> to a <see cref="System.UInt32"/>.
		/// </summary>
		/// <param name="typeConverter"></param>
		/// <param name="value"></param>
		/// <param name="schema"></param>
		/// <returns></returns>
		[SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "schema")]
		public static uint ToUInt32(this ITypeConverterNonCLS typeConverter, string value, IFieldSchema schema)
		{
			// Same as ToUInt64: the suffix is stripped first so a percent or amount postfix does
			// not make parsing fall back to 0.
			return typeConverter.ToUInt32(typeConverter.UndecorateNumber(value, schema), 0);
		}

		/// <summary>
		/// Converts a <see cref="System.String"/> to a <see cref="System.UInt16"/>.
		/// </summary>
		/// <param name="typeConverter"></param>
		/// <param name="value"></param>
		/// <param name="schema"></param>
		/// <returns></returns>
		[SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "schema")]
		public static ushort ToUInt16(this ITypeConverterNonCLS typeConverter, string value, IFieldSchema schema)
		{
			return typeConverter.ToUInt16(typeConverter.UndecorateNumber(value, schema), 0);
		}

		/// <summary>
		/// Undecorates the number (removes decorations in no longer necessary).
		/// </summary>
		/// <param name="typeConverter"></param>
		/// <param name="number">The number string.</param>
		/// <param name="schema">The schema.</param>
		/// <returns></returns>
		[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Undecorate", Justification = "Undecorate is exactly the term we want to use.")]
		public static string UndecorateNumber(this ITypeConverterNonCLS typeConverter, string number, [NotNull] IFieldSchema schema)
		{
			// Delegates to the signed helper, so the converter must also implement ITypeConverter
			// or this cast throws InvalidCastException.
			return TypeConverterExtensions.UndecorateNumber((ITypeConverter)typeConverter, number, schema);
		}
	}

	/// <summary>
	/// Schema-aware overloads of the type converter; the field format flags choose the value type,
	/// number format and padding.
	/// </summary>
	public static class TypeConverterExtensions
	{
		/// <summary>
		/// Converts a <see cref="System.String"/> to a <see cref="System.Double"/>.
		/// </summary>
		/// <param name="typeConverter"></param>
		/// <param name="value"></param>
		/// <param name="defaultValue"></param>
		/// <param name="schema"></param>
		/// <returns></returns>
		public static double ToDouble(this ITypeConverter typeConverter, string value, double defaultValue, IFieldSchema schema)
		{
			var valueType = TypeConverterNumberValueType.Generic;
			// Percent is tested before Amount, so a field flagged with both is parsed as a
			// percent.
			if ((schema.Format & FormatMask.Percent) != 0)
			{
				valueType = TypeConverterNumberValueType.Percent;
			}
			else if ((schema.Format & FormatMask.Amount) != 0)
			{
				valueType = TypeConverterNumberValueType.Amount;
			}
			return typeConverter.ToDouble(value, defaultValue, valueType);
		}

		/// <summary>
		/// Converts a <see cref="System.String"/> to a <see cref="System.Double"/>.
		/// </summary>
		/// <param name="typeConverter"></param>
		/// <param name="value"></param>
		/// <param name="schema"></param>
		/// <returns></returns>
		public static double ToDouble(this ITypeConverter typeConverter, string value, IFieldSchema schema)
		{
			// An empty or unreadable value yields 0.0 rather than an exception.
			return typeConverter.ToDouble(value, 0.0, schema);
		}

		/// <summary>
		/// Converts a <see cref="System.String"/> to a <see cref="System.DateTime"/>.
		/// </summary>
		/// <param name="typeConverter"></param>
		/// <param name="value"></param>
		/// <param name="schema"></param>
		/// <returns></returns>
		[SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "schema")]
		public static DateTime ToDateTime(this ITypeConverter typeConverter, string value, IFieldSchema schema)
		{
			return typeConverter.ToDateTime(value);
		}

		/// <summary>
		/// Converts a <see cref="System.String"/> to a <see cref="System.DateTime"/>.
		/// </summary>
		/// <param name="typeConverter"></param>
		/// <param name="value"></param>
		/// <param name="schema"></param>
		/// <returns></returns>
		[SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "schema")]
		public static DateTime ToDate(this ITypeConverter typeConverter, string value, IFieldSchema schema)
		{
			return typeConverter.ToDate(value);
		}

		/// <summary>
		/// Converts a <see cref="System.String"/> to a <see cref="System.TimeSpan"/>.
		/// </summary>
		/// <param name="typeConverter"></param>
		/// <param name="value"></param>
		/// <param name="schema"></param>
		/// <returns></returns>
		[SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "schema")]
		public static TimeSpan ToTime(this ITypeConverter typeConverter, string value, IFieldSchema schema)
		{
			return typeConverter.ToTime(value);
		}

		/// <summary>
		/// Converts a <see cref="System.String"/> to a <see cref="System.Boolean"/>.
		/// </summary>
		/// <param name="typeConverter"></param>
		/// <param name="value"></param>
		/// <param name="schema"></param>
		/// <returns></returns>
		[SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "schema")]
		public static bool ToBoolean(this ITypeConverter typeConverter, string value, IFieldSchema schema)
		{
			// Unreadable text yields false.
			return typeConverter.ToBoolean(value, false);
		}

		/// <summary>
		/// Converts a <see cref="System.String"/> to a <see cref="System.Int64"/>.
		/// </summary>
		/// <param name="typeConverter"></param>
		/// <param name="value"></param>
		/// <param name="schema"></param>
		/// <returns></returns>
		[SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "schema")]
		public static long ToInt64(this ITypeConverter typeConverter, string value, IFieldSchema schema)
		{
			// The postfix must be removed before parsing, otherwise "12%" would not read as 12 and
			// would fall back to 0.
			return typeConverter.ToInt64(typeConverter.UndecorateNumber(value, schema), 0L);
		}

		/// <summary>
		/// Converts a <see cref="System.String"/> to a <see cref="System.Int32"/>.
		/// </summary>
		/// <param name="typeConverter"></param>
		/// <param name="value"></param>
		/// <param name="schema"></param>
		/// <returns></returns>
		[SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "schema")]
		public static int ToInt32(this ITypeConverter typeConverter, string value, IFieldSchema schema)
		{
			return typeConverter.ToInt32(typeConverter.UndecorateNumber(value, schema), 0);
		}

		/// <summary>
		/// Converts a <see cref="System.String"/> to a <see cref="System.Int16"/>.
		/// </summary>
		/// <param name="typeConverter"></param>
		/// <param name="value"></param>
		/// <param name="schema"></param>
		/// <returns></returns>
		[SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "schema")]
		public static int ToInt16(this ITypeConverter typeConverter, string value, IFieldSchema schema)
		{
			// Returns int although the value is read as Int16, so callers get the widened result.
			return typeConverter.ToInt16(typeConverter.UndecorateNumber(value, schema), 0);
		}

		/// <summary>
		/// Converts a <see cref="System.Boolean"/> to a <see cref="System.String"/>.
		/// </summary>
		/// <param name="typeConverter"></param>
		/// <param name="value"></param>
		/// <param name="schema"></param>
		/// <returns></returns>
		[SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "schema")]
		public static string ToString(this ITypeConverter typeConverter, bool value, IFieldSchema schema)
		{
			return typeConverter.ToString(value);
		}

		/// <summary>
		/// Converts a <see cref="System.DateTime"/> to a <see cref="System.String"/>.
		/// </summary>
		/// <param name="typeConverter"></param>
		/// <param name="value"></param>
		/// <param name="schema"></param>
		/// <returns></returns>
		public static string ToString(this ITypeConverter typeConverter, DateTime value, IFieldSchema schema)
		{
			var format = typeConverter.DateTimeFormat;
			// A field-specific format replaces the converter default only when the schema asks for
			// it; the default object is not modified.
			if (SchemaTools.RequiresCustomDateTimeFormat(schema))
			{
				format = SchemaTools.CreateDateTimeFormat(typeConverter, schema);
			}
			return typeConverter.ToString(value, schema.ToDateStringType(), format);
		}

		/// <summary>
		/// Converts a <see cref="System.TimeSpan"/> to a <see cref="System.String"/>.
		/// </summary>
		/// <param name="typeConverter"></param>
		/// <param name="value"></param>
		/// <param name="schema"></param>
		/// <returns></returns>
		public static string ToString(this ITypeConverter typeConverter, TimeSpan value, IFieldSchema schema)
		{
			return typeConverter.ToString(value, schema.ToTimeStringType());
		}

		/// <summary>
		/// Converts a <see cref="System.Double"/> to a <see cref="System.String"/>.
		/// </summary>
		/// <param name="typeConverter"></param>
		/// <param name="value"></param>
		/// <param name="schema"></param>
		/// <returns></returns>
		public static string ToString(this ITypeConverter typeConverter, double value, IFieldSchema schema)
		{
			var format = typeConverter.NumberFormatInfo;
			if (SchemaTools.RequiresCustomNumberFormatInfo(schema))
			{
				format = SchemaTools.CreateNumberFormatInfo(typeConverter, schema);
			}
			if ((schema.Format & FormatMask.Percent) != 0)
			{
				return typeConverter.ToString(value, TypeConverterNumberValueType.Percent, format);
			}
			if ((schema.Format & FormatMask.Amount) != 0)
			{
				return typeConverter.ToString(value, TypeConverterNumberValueType.Amount, format);
			}
			return typeConverter.ToString(value, TypeConverterNumberValueType.Default, format);
		}

		/// <summary>
		/// Converts a <see cref="System.Int64"/> to a <see cref="System.String"/>.
		/// </summary>
		/// <param name="typeConverter"></param>
		/// <param name="value"></param>
		/// <param name="schema"></param>
		/// <returns></returns>
		public static string ToString(this ITypeConverter typeConverter, long value, IFieldSchema schema)
		{
			var format = typeConverter.NumberFormatInfo;
			// Leading zeros are checked before any custom number format and bypass percent and
			// amount decoration; e.g. 42 with Length 6 gives "000042".
			if ((schema.Format & FormatMask.Leading) != 0)
			{
				// The "D" specifier pads with zeros but never truncates, so a value longer than
				// Length keeps all its digits; a negative value keeps its minus sign in front of
				// the padding.
				return value.ToString("D" + schema.Length, CultureInfo.CurrentCulture);
			}
			if (SchemaTools.RequiresCustomNumberFormatInfo(schema))
			{
				format = SchemaTools.CreateNumberFormatInfo(typeConverter, schema);
			}
			if ((schema.Format & FormatMask.Percent) != 0)
			{
				// Integers go through the double overload so percent and amount rendering is
				// shared with decimals; values beyond 2^53 may lose precision.
				return typeConverter.ToString((double)value, TypeConverterNumberValueType.Percent, format);
			}
			if ((schema.Format & FormatMask.Amount) != 0)
			{
				return typeConverter.ToString((double)value, TypeConverterNumberValueType.Amount, format);
			}
			return typeConverter.ToString((double)value, TypeConverterNumberValueType.Default, format);
		}

		/// <summary>
		/// Converts a <see cref="System.Int32"/> to a <see cref="System.String"/>.
		/// </summary>
		/// <param name="typeConverter"></param>
		/// <param name="value"></param>
		/// <param name="schema"></param>
		/// <returns></returns>
		public static string ToString(this ITypeConverter typeConverter, int value, IFieldSchema schema)
		{
			// Rep fields are checked before Leading, so their ID form is used regardless of the
			// padding flags.
			if (schema.IsRepField())
			{
				return RepTools.FormatId(value);
			}
			var format = typeConverter.NumberFormatInfo;
			if ((schema.Format & FormatMask.Leading) != 0)
			{
				// Unlike the long overload this uses the current thread culture implicitly; "D"
				// output has no group separators either way.
				return value.ToString("D" + schema.Length);
			}
			if (SchemaTools.RequiresCustomNumberFormatInfo(schema))
			{
				format = SchemaTools.CreateNumberFormatInfo(typeConverter, schema);
			}
			if ((schema.Format & FormatMask.Percent) != 0)
			{
				return typeConverter.ToString((double)value, TypeConverterNumberValueType.Percent, format);
			}
			if ((schema.Format & FormatMask.Amount) != 0)
			{
				return typeConverter.ToString((double)value, TypeConverterNumberValueType.Amount, format);
			}
			return typeConverter.ToString((double)value, TypeConverterNumberValueType.Default, format);
		}

		/// <summary>
		/// Converts a <see cref="System.Int16"/> to a <see cref="System.String"/>.
		/// </summary>
		/// <param name="typeConverter"></param>
		/// <param name="value"></param>
		/// <param name="schema"></param>
		/// <returns></returns>
		public static string ToString(this ITypeConverter typeConverter, short value, IFieldSchema schema)
		{
			var format = typeConverter.NumberFormatInfo;
			if ((schema.Format & FormatMask.Leading) != 0)
			{
				return value.ToString("D" + schema.Length);
			}
			if (SchemaTools.RequiresCustomNumberFormatInfo(schema))
			{
				format = SchemaTools.CreateNumberFormatInfo(typeConverter, schema);
			}
			if ((schema.Format & FormatMask.Percent) != 0)
			{
				return typeConverter.ToString((double)value, TypeConverterNumberValueType.Percent, format);
			}
			if ((schema.Format & FormatMask.Amount) != 0)
			{
				return typeConverter.ToString((double)value, TypeConverterNumberValueType.Amount, format);
			}
			return typeConverter.ToString((double)value, TypeConverterNumberValueType.Default, format);
		}

		/// <summary>
		/// Converts a value to another format.
		/// </summary>
		/// <param name="typeConverter"></param>
		/// <param name="value"></param>
		/// <param name="schema">Target schema</param>
		/// <param name="targetConverter"></param>
		/// <returns></returns>
		[SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily")]
		public static string Convert(this ITypeConverter typeConverter, string value, [NotNull] IFieldSchema schema, [NotNull] ITypeConverter targetConverter)
		{
			// A null value passes through unchanged before the arguments are validated, so a null
			// schema is not reported in that case.
			if (value == null)
			{
				return null;
			}
			if (schema == null)
				throw new ArgumentNullException("schema");
			if (targetConverter == null)
				throw new ArgumentNullException("targetConverter");

			switch (schema.DataType)
			{
				case FieldDataType.Boolean:
					return targetConverter.ToString(typeConverter.ToBoolean(value, schema), schema);
				case FieldDataType.Date:
					return targetConverter.ToString(typeConverter.ToDateTime(value, schema), schema);
				case FieldDataType.Decimal:
					return targetConverter.ToString(typeConverter.ToDouble(value, schema), schema);
				case FieldDataType.Numeric:
					// Rep fields are read as Int32 so the target converter's int overload can
					// format them as IDs.
					if (schema.IsRepField())
					{
						return targetConverter.ToString(typeConverter.ToInt32(value, schema), schema);
					}
					// For some reason there's no ToUInt64 in ITypeConverter.
					if (schema.Length <= 9)
					{
						if ((schema.Format & FormatMask.Signed) == 0)
						{
							// Unsigned values are widened to long so the long overload handles
							// values above int.MaxValue.
							return targetConverter.ToString((long)((ITypeConverterNonCLS)typeConverter).ToUInt32(value, schema), schema);
						}
						return targetConverter.ToString(typeConverter.ToInt32(value, schema), schema);
					}
					else
					{
						if ((schema.Format & FormatMask.Signed) == 0)
						{
							// No unsigned overload exists, so UInt64 uses the long overload when it fits
							// and falls back to double only above long.MaxValue.
							var unsignedValue = ((ITypeConverterNonCLS)typeConverter).ToUInt64(value, schema);
							if (unsignedValue <= long.MaxValue)
							{
								return targetConverter.ToString((long)unsignedValue, schema);
							}
							return targetConverter.ToString((double)unsignedValue, schema);
						}
						return targetConverter.ToString(typeConverter.ToInt64(value, schema), schema);
					}
				case FieldDataType.Short:
					if ((schema.Format & FormatMask.Signed) == 0)
					{
						// Widened to int so the int overload is used; note that the int overload
						// also applies the Rep field check.
						return targetConverter.ToString((int)((ITypeConverterNonCLS)typeConverter).ToUInt16(value, schema), schema);
					}
					else
					{
						return targetConverter.ToString(typeConverter.ToInt16(value, schema), schema);
					}
				case FieldDataType.Time:
					{
						TimeSpan t = typeConverter.ToTime(value, schema);
						// Calls the converter's own overload with the time string type directly.
						return targetConverter.ToString(t, schema.ToTimeStringType());
					}
				case FieldDataType.String:
				case FieldDataType.NonLocalizedString:
				case FieldDataType.FixedCatalog:
                    // Digit-only strings are re-rendered as Int32; digit strings beyond int range
                    // or with leading zeros are copied verbatim.
                    int parsedDigits;
                    if (value.IsDigit() && int.TryParse(value, NumberStyles.None, CultureInfo.InvariantCulture, out parsedDigits) && (value.Length == 1 || value[0] != '0'))
                    {
                        return targetConverter.ToString(typeConverter.ToInt32(value, schema), schema);
                    }
                    else
                    {
                        return value;
                    }
				case FieldDataType.Text:
					// Text and remark IDs are copied verbatim with no conversion.
					return value;
				default:
					throw new NotSupportedException(string.Format(CultureInfo.InvariantCulture, "Unsupported data type '{0}'.", schema.DataType));
			}
		}

		/// <summary>
		/// Undecorates the number (removes decorations in no longer necessary).
		/// </summary>
		/// <param name="typeConverter"></param>
		/// <param name="number">The number string.</param>
		/// <param name="schema">The schema.</param>
		/// <returns></returns>
		[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Undecorate", Justification = "Undecorate is exactly the term we want to use.")]
		public static string UndecorateNumber(this ITypeConverter typeConverter, string number, [NotNull] IFieldSchema schema)
		{
			// Null and empty pass through so callers apply their own defaults.
			if (string.IsNullOrEmpty(number))
			{
				return number;
			}
			// Only one postfix is stripped, chosen by the same Percent-before-Amount order as
			// parsing.
			if ((schema.Format & FormatMask.Percent) != 0)
			{
				// The suffix check is culture-sensitive and so depends on the current thread
				// culture.
				if (number.EndsWith(typeConverter.PercentPostfix, StringComparison.CurrentCulture))
				{
					number = number.TrimEnd(typeConverter.PercentPostfix, StringComparison.CurrentCulture);
				}
			}
			else if ((schema.Format & FormatMask.Amount) != 0)
			{
				if (number.EndsWith(typeConverter.AmountPostfix, StringComparison.CurrentCulture))
				{
					number = number.TrimEnd(typeConverter.AmountPostfix, StringComparison.CurrentCulture);
				}
			}
			return number;
		}
	}
}
