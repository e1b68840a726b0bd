/*
 * Lets the System.ComponentModel type descriptor machinery turn strings into RecordId, RecordUid
 * and LinkRecordUid values and back. All three converters follow one pattern. Each advertises
 * string as a source and target type and parses a string through the target type's own static
 * parser. Each writes a value through its ToString and hands every other type pair to the
 * TypeConverter base, which throws NotSupportedException for pairs it cannot convert.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace update.Crm.Contracts
{
	/// <summary>
	/// Type converter to convert between string and <see cref="RecordId"/>, in the form of <see cref="RecordId.ToString"/>.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Advanced)]
	public class RecordIdTypeConverter : TypeConverter {
		/// <summary>
		/// String is added to whatever the base already accepts as a source, so base-supported
		/// sources still report true.
		/// </summary>
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) {
			return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
		}

		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) {
			return destinationType == typeof(string) || base.CanConvertTo(context, destinationType);
		}

		/// <summary>
		/// Only a non-null string reaches RecordId.FromString; a null value fails the as-cast and
		/// goes to the base. A malformed string fails in whatever way FromString reports it.
		/// </summary>
		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value) {
			string text = value as string;
			if (text != null)
				return RecordId.FromString(text);
			return base.ConvertFrom(context, culture, value);
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) {
			// The is-test needs an actual RecordId, so a null value or a value of another type
			// falls through to the base converter even when the target is string.
			if (value is RecordId && destinationType == typeof(string))
				return value.ToString();
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}

	/// <summary>
	/// Type converter to convert between string and <see cref="RecordUid"/>, in the form of <see cref="RecordUid.ToString()"/>.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Advanced)]
	public class RecordUidTypeConverter : TypeConverter {
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) {
			return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
		}

		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) {
			return destinationType == typeof(string) || base.CanConvertTo(context, destinationType);
		}

		/// <summary>
		/// Same flow as the RecordId converter, but parsing goes through RecordUid.Parse, so the
		/// accepted text is whatever that parser reads.
		/// </summary>
		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value) {
			string text = value as string;
			if (text != null)
				return RecordUid.Parse(text);
			return base.ConvertFrom(context, culture, value);
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) {
			// Writing relies on RecordUid.ToString producing the form that RecordUid.Parse reads
			// back.
			if (value is RecordUid && destinationType == typeof(string))
				return value.ToString();
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}

	/// <summary>
	/// Type converter to convert between string and <see cref="LinkRecordUid"/>, in the form of <see cref="LinkRecordUid.ToString"/>.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Advanced)]
	public class LinkRecordUidTypeConverter : TypeConverter {
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) {
			return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
		}

		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) {
			return destinationType == typeof(string) || base.CanConvertTo(context, destinationType);
		}

		/// <summary>
		/// A non-null string goes to LinkRecordUid.Parse; anything else, null included, is left to
		/// the base converter.
		/// </summary>
		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value) {
			string text = value as string;
			if (text != null)
				return LinkRecordUid.Parse(text);
			return base.ConvertFrom(context, culture, value);
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) {
			// Only a LinkRecordUid bound for string is handled here; other values and targets go
			// to the base.
			if (value is LinkRecordUid && destinationType == typeof(string))
				return value.ToString();
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}
}
