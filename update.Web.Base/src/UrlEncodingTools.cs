using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using update.Lib.Web.Json;
using update.Lib.Web.Json.Serialization;

namespace update.Web.Base
{
	/// <summary>
	/// Helper class to parse URL-encoded values to their native .NET / C# value types. 
	/// Typically used to convert URL parameters.
	/// </summary>
	public static class UrlEncodingTools
	{
		private static readonly JsonDeserializer _deserializer = new JsonDeserializer();

		/// <summary>
		/// Parses the specified URL-encoded value.
		/// </summary>
		/// <param name="value">The value to parse.</param>
		/// <param name="type">The type of the value.</param>
		/// <returns>The parsed value.</returns>
		public static object ConvertTo(string value, Type type)
		{
			UrlEncodingParser parser;
			// Arrays are checked before value types and strings; any other reference type is read
			// as JSON.
			if (type.IsArray)
				parser = ParseArray;
			else if (type.IsEnum)
				parser = ParseEnum;
			else if (type.IsValueType || type == typeof(string))
				parser = ParseValueType;
			else
				parser = ParseJson;
			return parser(type, value);
		}

		private static object ParseArray(Type type, string value)
		{
			// Returns an array of the element type; "1,2" for int[] yields an int array holding
			// 1 and 2, and a byte[] value is read as base64.
			var result = new ArrayList();
			var elementType = type.GetElementType();
			// A null value gives null instead of an empty list; an empty string gives one element
			// parsed from "".
			if (value == null)
				return null;
			if (type == typeof(byte[]))
				return ChangeType(value, type, CultureInfo.InvariantCulture);

			foreach (var item in value.Split(','))
				result.Add(ConvertTo(item, elementType));
			return result.ToArray(elementType);
		}

		private static object ParseValueType(Type type, string value)
		{
			return ChangeType(value, type, CultureInfo.InvariantCulture);
		}

		private static object ParseEnum(Type type, string value)
		{
			// Case-sensitive, and accepts a name or a numeric string.
			return Enum.Parse(type, value);
		}

		private static object ParseJson(Type type, string value)
		{
			return _deserializer.Deserialize(new JsonReader(value), type);
		}

		/// <summary>
		/// Changes the specified value.
		/// </summary>
		/// <param name="value">The value.</param>
		/// <param name="type">The type.</param>
		/// <param name="formatProvider">The format provider.</param>
		/// <returns></returns>
		internal static object ChangeType(object value, Type type, IFormatProvider formatProvider)
		{
			// A null value throws here.
			if (value.GetType() == type)
				return value;

			var stringValue = value as string;
			if (stringValue != null)
			{
				// Json conversions of basic .NET types
				switch (Type.GetTypeCode(type))
				{
					case TypeCode.Boolean: return JsonConvert.ToBoolean(stringValue);
					case TypeCode.Byte: return JsonConvert.ToByte(stringValue);
					// A char is read as its numeric code, so "65" becomes 'A'.
					case TypeCode.Char: return (char) JsonConvert.ToInt32(stringValue);
					case TypeCode.DateTime: return JsonConvert.ToDateTime(stringValue);
					case TypeCode.Decimal: return JsonConvert.ToDecimal(stringValue);
					case TypeCode.Double: return JsonConvert.ToDouble(stringValue);
					case TypeCode.Int16: return JsonConvert.ToInt16(stringValue);
					case TypeCode.Int32: return JsonConvert.ToInt32(stringValue);
					case TypeCode.Int64: return JsonConvert.ToInt64(stringValue);
					case TypeCode.SByte: return JsonConvert.ToSByte(stringValue);
					case TypeCode.Single: return JsonConvert.ToSingle(stringValue);
					case TypeCode.UInt16: return JsonConvert.ToUInt16(stringValue);
					case TypeCode.UInt32: return JsonConvert.ToUInt32(stringValue);
					case TypeCode.UInt64: return JsonConvert.ToUInt64(stringValue);
				}

				if (type == typeof(TimeSpan))
					return JsonConvert.ToTimeSpan(stringValue);
				if (type == typeof(Guid))
					return JsonConvert.ToGuid(stringValue);
				if (type == typeof (byte[]))
					return JsonConvert.FromBase64String(stringValue);
			}

			// Reached for non-string input or string types not listed above; a type converter is
			// preferred over Convert.ChangeType.
			var converter = TypeDescriptor.GetConverter(type);
			if (converter.CanConvertFrom(value.GetType()))
				return converter.ConvertFrom(null, formatProvider as CultureInfo, value);
			return Convert.ChangeType(value, type, formatProvider);
		}

		private delegate object UrlEncodingParser(Type type, string value);
	}
}
