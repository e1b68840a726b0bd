using System;
using System.ComponentModel;
using System.Globalization;
using update.Lib.Contracts.Annotations;

namespace update.Lib.Extensions
{
	/// <summary>
	/// A set of convenience extension methods for the .NET Framework <cref see="Object"/> type.
	/// </summary>
	public static class ObjectExtensions
	{
		/// <summary>
		/// Converts an object to an <see cref="int"/>. Returns 0 on failure.
		/// </summary>
		/// <param name="obj">The object to convert. May be <see langword="null" />.</param>
		/// <returns>The argument converted to an <see cref="int"/> or 0 if the conversion fails (e.g. when <paramref name="obj"/> is null or can not be parsed).</returns>
		public static int ToInt(this object obj)
		{
			// DBNull.Value is treated like null, so a database null maps to 0 just as a missing
			// value does.
			if (obj != null && obj != DBNull.Value)
			{
				// A boxed int is unboxed directly, which avoids a round trip through its string
				// form.
				if (obj is int) return (int)obj;
				int value;
				// Every other value is parsed from ToString() with the current culture. "12.5" or
				// a long beyond the int range such as 5000000000 fails to parse and gives 0, not a
				// truncated value.
				if (int.TryParse(obj.ToString(), out value)) return value;
			}
			return 0;
		}

		/// <summary>
		/// Converts an object to a <see cref="String"/>. Returns <see cref="String.Empty"/> on failure.
		/// </summary>
		/// <param name="obj">The object to convert. May be <see langword="null" />.</param>
		/// <returns>The argument converted to a <see cref="String"/> or <see cref="String.Empty"/> if the conversion fails (e.g. when <paramref name="obj"/> is null).</returns>
		public static string ToStr(this object obj)
		{
			// Both null and DBNull give an empty string, so callers never receive null from this
			// method.
			if (obj == null || obj == DBNull.Value) return string.Empty;
			if (obj is string) return (string)obj;
			return obj.ToString();
		}

		/// <summary>
		/// Converts an object to the specified type T. Returns T's default value on failure.
		/// </summary>
		/// <typeparam name="T">The type to convert the object to.</typeparam>
		/// <param name="obj">The object to convert. May be <see langword="null" />.</param>
		/// <returns>The argument converted to the specified type T or T's default value if the conversion fails (e.g. when <paramref name="obj"/> is null).</returns>
		public static T To<T>(this object obj)
		{
			// default(T) is 0 for numeric types and null for reference and Nullable types, and
			// that is what a failed conversion returns.
			return obj.To(default(T));
		}

		/// <summary>
		/// Converts an object to the specified type T. Returns <paramref name="defaultValue"/> on failure.
		/// </summary>
		/// <typeparam name="T">The type to convert the object to.</typeparam>
		/// <param name="obj">The object to convert. May be <see langword="null" />.</param>
		/// <param name="defaultValue">Default value to return when the conversion fails.</param>
		/// <returns>The argument converted to the specified type T or <paramref name="defaultValue"/> if the conversion fails (e.g. when <paramref name="obj"/> is null).</returns>
		public static T To<T>(this object obj, T defaultValue)
		{
			// DBNull counts as missing here too, so a database null returns defaultValue.
			if (obj == null || obj == DBNull.Value) return defaultValue;

			// An `is` test also matches derived types and interface implementations, and returns
			// the same instance unchanged. A boxed int already satisfies T = int?.
			if (obj is T) return (T) obj; // is of specified type

			// special handling of strings

			Type type = typeof(T);
			if (type == typeof(string))
				return (T) (object) obj.ToString();

			// special handling of nullable types

			Type nullableType = Nullable.GetUnderlyingType(type);
			// For Nullable<U> the conversion targets U. A failure returns defaultValue, which is
			// null unless the caller gives one.
			if (nullableType != null)
			{
				return To(obj, defaultValue, nullableType);
			}

			// else ...

			return To(obj, defaultValue, type);
		}

		/// <summary>
		/// Converts an object to the specified type T. Returns <paramref name="defaultValue"/> on failure.
		/// </summary>
		/// <param name="obj">The object to convert. May be <see langword="null" />.</param>
		/// <param name="type">The type to convert the object to.</param>
		/// <param name="defaultValue">Default value to return when the conversion fails.</param>
		/// <returns>The argument converted to the specified type T or <paramref name="defaultValue"/> if the conversion fails (e.g. when <paramref name="obj"/> is null).</returns>
		public static object To(this object obj, Type type, object defaultValue)
		{
			if (obj == null || obj == DBNull.Value) return defaultValue;

			// Unlike the generic overload, this requires an exact runtime type match. A derived
			// type goes on to conversion.
			if (obj.GetType() == type) return obj; // is of specified type

			// special handling of strings

			if (type == typeof(string))
				return obj.ToString();

			// special handling of nullable types

			Type nullableType = Nullable.GetUnderlyingType(type);
			if (nullableType != null)
			{
				// To<object> boxes the result so that the object-returning signature can carry any
				// target type.
				return To<object>(obj, defaultValue, nullableType);
			}

			// else ...

			return To<object>(obj, defaultValue, type);
		}

		/// <summary>
		/// Converts an object to the specified type T returning a default value on failure.
		/// The default value is determined as follows: non-nullable value types will be instanciated using the default constructor, everything else will be set to null. 
		/// </summary>
		/// <param name="obj">The object to convert. May be <see langword="null" />.</param>
		/// <param name="type">The type to convert the object to.</param>
		/// <returns>The argument converted to the specified type T. Value types will be instanciated using the default constructor, everything else will be set to null.</returns>
		public static object To(this object obj, Type type)
		{
			// Missing values give the type's zero value. For example, int gives 0, a Nullable type
			// gives null (Activator boxes an empty Nullable as null), and reference types give
			// null.
			if (obj == null || obj == DBNull.Value)
			{
				if (type.IsValueType)
					return Activator.CreateInstance(type);
				else
					return null;
			}

			if (obj.GetType() == type) return obj; // is of specified type

			// special handling of strings

			if (type == typeof(string))
				return obj.ToString();

			// special handling of nullable types

			Type nullableType = Nullable.GetUnderlyingType(type);
			if (nullableType != null)
			{
				return To<object>(obj, null, nullableType);
			}

			// else ...

			return To<object>(obj, type.GetDefaultValue(), type);
		}

		/// <summary>
		/// Converts an object to the specified type T. Returns <paramref name="defaultValue"/> on failure.
		/// </summary>
		/// <typeparam name="T">The type to convert the <paramref name="obj"/> to.</typeparam>
		/// <param name="obj">The object to convert. May be <see langword="null" />.</param>
		/// <param name="type">The type to convert the <paramref name="obj"/> to.</param>
		/// <param name="defaultValue">Default value to return when the conversion fails.</param>
		/// <returns>The argument converted to the specified type T or <paramref name="defaultValue"/> if the conversion fails (e.g. when <paramref name="obj"/> is null).</returns>
		static T To<T>(object obj, T defaultValue, Type type)
		{
			// The enum branch has its own try, so an exception from Enum.Parse or
			// Enum.IsDefined here produces defaultValue.
			if (type.IsEnum)
			{
				try
				{
					// Decimal and long go through their string form, so 3m parses to member value 3
					// even when no member has that value.
					if (obj is decimal) return (T) Enum.Parse(type, obj.ToString());
					if (obj is string) return (T) Enum.Parse(type, (string) obj);
					if (obj is long) return (T) Enum.Parse(type, obj.ToString());
					// Other inputs, such as a boxed int, are accepted only when they match a defined
					// member. Otherwise defaultValue is returned.
					if (Enum.IsDefined(type, obj)) return (T) Enum.Parse(type, obj.ToString());
				}
				catch
				{
					return defaultValue;
				}

				return defaultValue;
			}

			// Any exception thrown below, such as FormatException, OverflowException or
			// InvalidCastException, is turned into defaultValue.
			try
			{
				// Convert.ChangeType cannot produce a Guid, so a Guid is parsed from the string
				// form.
				if (type == typeof(Guid))
					return (T) (object) new Guid(obj.ToString());
				// Float and decimal go through ToSingle and ToDecimal, which return 0 on bad input
				// instead of throwing. For these types a failed conversion yields 0, not
				// defaultValue.
				if (type == typeof(float))
					return (T) (object) obj.ToSingle();
				if (type == typeof(decimal))
					return (T) (object) obj.ToDecimal();

				// else ...
				return (T) Convert.ChangeType(obj, type);
			}
			catch
			{
				return defaultValue;
			}
		}

		/// <summary>
		/// Converts an object to a <see cref="decimal"/>. Returns 0 on failure.
		/// </summary>
		/// <param name="obj">The object to convert. May be <see langword="null" />.</param>
		/// <returns>The argument converted to an <see cref="decimal"/> or 0 if the conversion fails (e.g. when <paramref name="obj"/> is null or can not be parsed).</returns>
		public static decimal ToDecimal(this object obj)
		{
			// DBNull is not tested separately. Its ToString() is empty, which fails to parse, so
			// the result is 0.
			if (obj != null)
			{
				if (obj is decimal) return (decimal) obj;
				decimal value;
				// The invariant separator "." is replaced with the current culture's currency
				// decimal separator before parsing. For example, under a culture using "," the
				// input "12.5" becomes "12,5" and parses to 12.5.
				if (decimal.TryParse(obj.ToString().Replace(CultureInfo.InvariantCulture.NumberFormat.CurrencyDecimalSeparator, CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator), out value)) return value;
			}
			return 0m;
		}

		/// <summary>
		/// Converts an object to a <see cref="float"/>. Returns 0 on failure.
		/// </summary>
		/// <param name="obj">The object to convert. May be <see langword="null" />.</param>
		/// <returns>The argument converted to an <see cref="float"/> or 0 if the conversion fails (e.g. when <paramref name="obj"/> is null or can not be parsed).</returns>
		public static float ToSingle(this object obj)
		{
			if (obj != null)
			{
				if (obj is float) return (float) obj;
				float value;
				// This uses the same separator rewrite as ToDecimal. "12.5" becomes 12.5f under
				// either kind of culture.
				if (float.TryParse(obj.ToString().Replace(CultureInfo.InvariantCulture.NumberFormat.CurrencyDecimalSeparator, CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator), out value)) return value;
			}
			return 0f;
		}

		/// <summary>
		/// Converts an object to the type specified. Throws an <see cref="InvalidCastException"/> on failure.
		/// </summary>
		/// <returns>The argument converted to the specified type.</returns>
		public static object ConvertTo(this object value, Type targetType)
		{
			// Conversions are done with the current culture.
			return value.ConvertTo(targetType, CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// Converts an object to the specified type T. Throws an <see cref="InvalidCastException"/> on failure.
		/// </summary>
		/// <returns>The argument converted to the specified type.</returns>
		public static T ConvertTo<T>(this object value)
		{
			return (T) value.ConvertTo(typeof (T), CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// Converts an object to the specified type T. Throws an <see cref="InvalidCastException"/> on failure.
		/// </summary>
		/// <typeparam name="T">The type to convert the object to.</typeparam>
		/// <param name="value">The object to convert. May be <see langword="null" />.</param>
		/// <param name="formatProvider">An <see cref="IFormatProvider"/>. Used when determination of the conversion is based upon complex criteria.</param>
		/// <returns>The argument converted to the specified type T or null when <paramref name="value"/> is null.</returns>
		public static T ConvertTo<T>(this object value, IFormatProvider formatProvider)
		{
			return (T) value.ConvertTo(typeof (T), formatProvider);
		}

		/// <summary>
		/// Converts an object to the specified type. Throws an <see cref="InvalidCastException"/> on failure.
		/// </summary>
		/// <param name="value">The object to convert. May be <see langword="null" />.</param>
		/// <param name="targetType">The type to convert the <paramref name="value"/> to.</param>
		/// <param name="formatProvider">An <see cref="IFormatProvider"/>. Used when determination of the conversion is based upon complex criteria.</param>
		/// <returns>The argument converted to an object of the specified type or null when <paramref name="value"/> is null.</returns>
		public static object ConvertTo(this object value, Type targetType, IFormatProvider formatProvider)
		{
			// Null returns null whatever targetType is, including value types.
			if (value == null)
				return null;

			if (value.GetType() == targetType)
				return value;

			try
			{
				// The IConvertible path comes first. Only InvalidCastException falls through to
				// the converters. A FormatException or OverflowException from ChangeType reaches
				// the caller.
				if (value is IConvertible)
				{
					return Convert.ChangeType(value, targetType, formatProvider);
				}
			}
			catch (InvalidCastException)
			{
				// some IConvertible implementations throw exceptions when the conversion is not defined.
			}

			// The fallback order is the target type's TypeConverter first, then the source type's.
			// Both get formatProvider when it is a CultureInfo.
			var sourceType = value.GetType();

			var targetConverter = TypeDescriptor.GetConverter(targetType);

			if (targetConverter.CanConvertFrom(sourceType))
				return targetConverter.ConvertFrom(null, formatProvider as CultureInfo, value);

			var sourceConverter = TypeDescriptor.GetConverter(sourceType);

			if (sourceConverter.CanConvertTo(targetType))
				return sourceConverter.ConvertTo(null, formatProvider as CultureInfo, value, targetType);

			// no luck so far

			throw new InvalidCastException(String.Format(CultureInfo.InvariantCulture, "Cannot convert '{0}' to '{1}'.", sourceType.FullName, targetType.FullName));
		}

		/// <summary>
		/// Converts the object value to its String presentation using the specified <paramref name="formatProvider">format provider</paramref>. 
		/// </summary>
		/// <remarks>
		/// Because <see cref="object.ToString(IFormatProvider)"/> is available for <see cref="IFormattable"/> implementations only,
		/// one can use this extension to invoke the method no matter what type <paramref name="value"/> is.
		/// When the type does not implement the <see cref="IFormattable"/> interface it simply invokes <see cref="object.ToString()"/> internally.
		/// </remarks>
		/// <param name="value">The value.</param>
		/// <param name="formatProvider">An <see cref="IFormatProvider"/>. Used when determination of the conversion is based upon complex criteria.</param>
		/// <returns>The argument converted to its String presentation using the specified <paramref name="formatProvider">format provider</paramref> or null when <paramref name="value"/> is null.</returns>
		public static String ToString(this object value, [CanBeNull] IFormatProvider formatProvider)
		{
			// Null gives null here, not an empty string as ToStr does.
			if (value == null) return null;

			var formattable = value as IFormattable;
			// Types that are not IFormattable ignore formatProvider entirely.
			if (formattable == null) return value.ToString();

			// A null format string selects the type's general format ("G").
			return formattable.ToString(null, formatProvider);
		}
	}
}
