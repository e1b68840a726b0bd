namespace update.Crm.Contracts {
	using System;
	using System.ComponentModel;
	using System.Globalization;
	using System.Xml.Schema;
	using System.Linq;
	using System.Xml.Serialization;

	using update.Lib.Contracts;
	using update.Lib.Contracts.Annotations;
	using update.Crm.Core.Contracts;
	using update.Crm.Contracts.Schema;
	using update.Crm.Contracts.Data;
	using update.Crm.Contracts.Catalogs;

	/// <summary>
	/// Holds information about a Catalog. Using it can be used to uniquely identify a catalog even in 
	/// situations where both fixed and variable catalogs may occur. A catalog can be taken from several
	/// sources:
	/// <list type="">
	/// <item><see cref="From(update.Crm.Contracts.Catalogs.ICatalog)"/></item>
	/// <item><see cref="Parse"/></item>
	/// <item><see cref="From(update.Crm.Contracts.Schema.IFieldSchema)"/></item>
	/// <item><see cref="Variable"/></item>
	/// </list>
	/// <para>
	/// <b>NOTE:</b> This is a immutable struct, so it can be passed around as a valuetype.
	/// </para>
	/// </summary>
	[TypeConverter(typeof(CatalogUidTypeConverter))]
	public struct CatalogUid : IComparable {

		/// <summary>
		/// The catalog number and the fixed flag together form the identity. Equality, hashing,
		/// ordering and the text form all use both fields.
		/// </summary>
		private readonly int _catalogNo;

		private readonly bool _isFixed;

		/// <summary>
		/// Creates a new instance of the <see cref="CatalogUid"/> structure.
		/// </summary>
		/// <param name="catalogNo">Catalog number.</param>
		/// <param name="isFixed">True for fixed catalogs, false for related catalogs.</param>
		public CatalogUid(int catalogNo, bool isFixed) {
			// No range check happens here. Negative and zero numbers are accepted and then
			// reported by IsValid as invalid.
			_catalogNo = catalogNo;
			_isFixed = isFixed;
		}

		/// <summary>
		/// Gives this instance its invalid constant.
		/// </summary>
		public static readonly CatalogUid Invalid = new CatalogUid(-1, false);

		/// <summary>
		/// Catalog number.
		/// </summary>
		public int CatalogNo { get { return _catalogNo; } }

		/// <summary>
		/// True for fixed catalogs, false for related catalogs.
		/// </summary>
		public bool IsFixed { get { return _isFixed; } }

		/// <summary>
		/// Gets if the catalog points to a valid catalog.
		/// </summary>
		[Volatile]
		public bool IsValid {
			// Only positive numbers count as valid. Invalid uses -1, and 0 is also treated as
			// invalid.
			get { return CatalogNo > 0; }
		}

		/// <summary>
		/// Returns a <see cref="System.String"/> that represents this instance.
		/// </summary>
		/// <returns></returns>
		public override string ToString() {
			// Fixed catalogs print as "X10" and variable ones as "K10". Parse reads both forms
			// back, so the text round-trips. Invariant culture keeps the digits free of local
			// formatting.
			return (_isFixed ? "X" : "K") + _catalogNo.ToString(CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Checks if this instance is equal to another instance.
		/// </summary>
		/// <param name="obj">The instance to compare against.</param>
		/// <returns>true if they are equal; otherwise false.</returns>
		public bool Equals(CatalogUid obj) {
			// Both the number and the kind must match, so K10 and X10 are different catalogs.
			if (obj.CatalogNo == CatalogNo)
				// IsFixed is probably true less often, thus we compare that last.
				return obj.IsFixed.Equals(IsFixed);
			return false;
		}

		/// <summary>
		/// Indicates whether the current object is equal to another object of the same type.
		/// </summary>
		/// <returns>
		/// true if the current object is equal to the <paramref name="obj"/> parameter; otherwise, false.
		/// </returns>
		public override bool Equals(object obj) {
			// Needs an exact boxed CatalogUid. Null or any other type is never equal.
			if (obj == null || obj.GetType() != typeof(CatalogUid))
				return false;
			return Equals((CatalogUid)obj);
		}

		/// <summary>
		/// Returns the hash code for this instance.
		/// </summary>
		/// <returns>
		/// A 32-bit signed integer that is the hash code for this instance.
		/// </returns>
		public override int GetHashCode() {
			// Mixes the flag into the number. Example: Fixed(10) gives 10*397 ^ 1 = 3971, and
			// Variable(10) gives 3970 ^ 0 = 3970.
			return CatalogNo * 397 ^ IsFixed.GetHashCode();
		}

		/// <summary>
		/// Compares this current instance with another object of the same type.
		/// </summary>
		/// <param name="obj">An object to compare with this instance.</param>
		/// <returns>
		/// A value that indicates the relative order of the objects being compared. The return value has 
		/// these meanings: Value Meaning Less than zero This instance is less than obj. Zero This 
		/// instance is equal to obj. Greater than zero This instance is greater than obj. 
		/// </returns>
		/// <remarks>
		/// Variable catalogs (special catalogs only used in SWOD) will always be larger than a fixed catalog
		/// when compared.
		/// </remarks>
		public int CompareTo(object obj) {
			// Null or any non-CatalogUid argument returns -1.
			if (!(obj is CatalogUid))
				return -1;
			CatalogUid p = (CatalogUid)obj;
			// Orders by number first. For equal numbers the fixed catalog comes first, so X10 <
			// K10 < X11.
			if (CatalogNo < p.CatalogNo)
				return -1;
			if (CatalogNo > p.CatalogNo)
				return 1;
			if (IsFixed && !p.IsFixed)
				return -1;
			if (IsFixed == p.IsFixed)
				return 0;
			return 1;
		}

		/// <summary>
		/// Checks if both instances are equal.
		/// </summary>
		/// <param name="left">Left instance.</param>
		/// <param name="right">Right instance.</param>
		/// <returns>True if they are equal, otherwise false.</returns>
		public static bool operator ==(CatalogUid left, CatalogUid right) {
			return left.Equals(right);
		}

		/// <summary>
		/// Operator for &lt;
		/// </summary>
		/// <param name="left">Left instance.</param>
		/// <param name="right">Right instance.</param>
		/// <returns>True if the left instance is less than the right one, otherwise false.</returns>
		public static bool operator <(CatalogUid left, CatalogUid right) {
			return left.CompareTo(right) < 0;
		}

		/// <summary>
		/// Operator for &gt;
		/// </summary>
		/// <param name="left">Left instance.</param>
		/// <param name="right">Right instance.</param>
		/// <returns>True if the left instance is greater than the right one, otherwise false.</returns>
		public static bool operator >(CatalogUid left, CatalogUid right) {
			return left.CompareTo(right) > 0;
		}

		/// <summary>
		/// Checks if both instances are not equal.
		/// </summary>
		/// <param name="left">Left instance.</param>
		/// <param name="right">Right instance.</param>
		/// <returns>True if they are not equal, otherwise false.</returns>
		public static bool operator !=(CatalogUid left, CatalogUid right) {
			return !left.Equals(right);
		}

		/// <summary>
		/// Create a <see cref="CatalogUid"/> from <paramref name="fieldSchema"/>.
		/// </summary>
		/// <remarks>
		/// This is the recommended way of calling this function and almost always the right thing
		/// to do. <paramref name="fieldSchema"/> is not allowed to be null, but if it is these methods
		/// will return the <see cref="Invalid"/> instance.
		/// </remarks>
		/// <param name="fieldSchema">Field Schema for the field.</param>
		/// <returns>Catalog information for the catalog or <see cref="Invalid"/>.</returns>
		public static CatalogUid From(IFieldSchema fieldSchema) {
			// Fixed only when the field's data type is FixedCatalog. Every other data type
			// produces a variable uid with the schema's number.
			return fieldSchema == null
				? Invalid
				: new CatalogUid(
					fieldSchema.CatalogNo, fieldSchema.DataType == FieldDataType.FixedCatalog);
		}

		/// <summary>
		/// Create a <see cref="CatalogUid"/> from <paramref name="catalog"/>.
		/// </summary>
		/// <remarks>
		/// This is the recommended way of calling this function and almost always the right thing
		/// to do. <paramref name="catalog"/> is not allowed to be null, but if it is these methods
		/// will return the <see cref="Invalid"/> instance.
		/// </remarks>
		/// <param name="catalog"></param>
		/// <returns></returns>
		public static CatalogUid From(ICatalog catalog) {
			// Null gives Invalid instead of throwing. Otherwise the catalog's own Fixed flag
			// decides the kind.
			return catalog == null
				? Invalid
				: new CatalogUid(
					catalog.CatalogNo, catalog.Fixed);
		}

		/// <summary>
		/// Create a <see cref="CatalogUid"/> from its values.
		/// </summary>
		/// <param name="catalogNo"></param>
		/// <param name="isFixed"></param>
		/// <returns></returns>
		public static CatalogUid From(int catalogNo, bool isFixed) {
			return new CatalogUid(catalogNo, isFixed);
		}

		/// <summary>
		/// Create a <see cref="CatalogUid"/> as a variable catalog uid from the specified raw value.
		/// </summary>
		/// <param name="catalogNo">Catalog number to use.</param>
		/// <returns>A instance of variable <see cref="CatalogUid"/>.</returns>
		public static CatalogUid Variable(int catalogNo) {
			return new CatalogUid(catalogNo, false);
		}

		/// <summary>
		/// Create a <see cref="CatalogUid"/> as a fixed catalog uid from the specified raw value.
		/// </summary>
		/// <param name="catalogNo">Catalog number to use.</param>
		/// <returns>A instance of fixed <see cref="CatalogUid"/>.</returns>
		public static CatalogUid Fixed(int catalogNo) {
			return new CatalogUid(catalogNo, true);
		}

		/// <summary>
		/// Create a <see cref="CatalogUid"/> to point at a fixed catalog.
		/// </summary>
		/// <param name="catalogNo"></param>
		/// <returns></returns>
		public static CatalogUid Fixed(FixedCatalog catalogNo) {
			// The enum value is used directly as the fixed catalog number.
			return Fixed((int)catalogNo);
		}

		/// <summary>
		/// Parses the specified catalog uid.
		/// </summary>
		/// <remarks>
		/// Catalog uids can be specified in three formats:
		/// <list type="">
		/// <item>An integer, e.g. 10. This is treated as a variable catalog reference.</item>
		/// <item>K followed by a integer, e.g. K10. This is also used as a variable catalog refernce.</item>
		/// <item>X followed by an integer, e.g. X10. This is used to reference a fixed catalog. This will be
		/// a rare case.</item>
		/// </list>
		/// For most usages use only the variable catalog format.
		/// </remarks>
		/// <param name="catalogUid">The uid to parse.</param>
		/// <returns>An instanceo of <see cref="CatalogUid"/> parsed from the string.</returns>
		public static CatalogUid Parse(string catalogUid) {
			// Null or empty text gives Invalid instead of throwing.
			if (string.IsNullOrEmpty(catalogUid))
				return Invalid;
			// The prefix check is case-sensitive. "k10" is not matched here, so it falls through
			// to the plain integer parse, which throws FormatException. Digits that don't fit an
			// int throw OverflowException.
			if (catalogUid.StartsWith("K", StringComparison.CurrentCulture))
				return Variable(int.Parse(catalogUid.Substring(1), CultureInfo.CurrentCulture));
			if (catalogUid.StartsWith("X", StringComparison.CurrentCulture))
				return Fixed(int.Parse(catalogUid.Substring(1), CultureInfo.CurrentCulture));
			// A bare number with no prefix is read as a variable catalog.
			return Variable(int.Parse(catalogUid, CultureInfo.CurrentCulture));
		}
	}

	/// <summary>
	/// Type converter to convert between string and <see cref="CatalogUid"/>.
	/// </summary>
	/// <remarks>Enables us to use the runtime type converters to handle <see cref="CatalogUid"/>.</remarks>
	[EditorBrowsable(EditorBrowsableState.Advanced)]
	public class CatalogUidTypeConverter : System.ComponentModel.TypeConverter {
		/// <summary>
		/// Determines whether this converter can convert an object in the given source type to the native type of the converter.
		/// </summary>
		/// <param name="context">An <see cref="T:System.ComponentModel.ITypeDescriptorContext"/> that provides a format context.</param>
		/// <param name="sourceType">A <see cref="T:System.Type"/> that represents the type you want to convert from.</param>
		/// <returns>
		/// true if this converter can perform the conversion; otherwise, false.
		/// </returns>
		public override bool CanConvertFrom(System.ComponentModel.ITypeDescriptorContext context, Type sourceType) {
			if (sourceType == typeof(string))
				return true;

			return base.CanConvertFrom(context, sourceType);
		}

		/// <summary>
		/// Returns whether this converter can convert the object to the specified type, using the specified context.
		/// </summary>
		/// <param name="context">An <see cref="T:System.ComponentModel.ITypeDescriptorContext"/> that provides a format context.</param>
		/// <param name="destinationType">A <see cref="T:System.Type"/> that represents the type you want to convert to.</param>
		/// <returns>
		/// true if this converter can perform the conversion; otherwise, false.
		/// </returns>
		public override bool CanConvertTo(System.ComponentModel.ITypeDescriptorContext context, Type destinationType) {
			if (destinationType == typeof(string))
				return true;

			return base.CanConvertTo(context, destinationType);
		}

		/// <summary>
		/// Converts the given object to the converter's native type.
		/// </summary>
		/// <param name="context">An <see cref="T:System.ComponentModel.ITypeDescriptorContext"/> that provides a format context.</param>
		/// <param name="culture">The <see cref="System.Globalization.CultureInfo"/> to use as the current culture.</param>
		/// <param name="value">The object to convert.</param>
		/// <returns>
		/// An <see cref="T:System.Object"/> that represents the converted value.
		/// </returns>
		/// <exception cref="T:System.NotSupportedException">
		/// The conversion cannot be performed.
		/// </exception>
		public override object ConvertFrom(System.ComponentModel.ITypeDescriptorContext context, CultureInfo culture, object value) {
			// Only strings are handled here. Any other source type goes to the base converter,
			// which throws NotSupportedException.
			string catalogUid = value as string;
			if (catalogUid != null)
				return CatalogUid.Parse(catalogUid);

			return base.ConvertFrom(context, culture, value);
		}

		/// <summary>
		/// Converts the given value object to the specified type, using the specified context and culture information.
		/// </summary>
		/// <param name="context">An <see cref="T:System.ComponentModel.ITypeDescriptorContext"/> that provides a format context.</param>
		/// <param name="culture">A <see cref="T:System.Globalization.CultureInfo"/>. If null is passed, the current culture is assumed.</param>
		/// <param name="value">The <see cref="T:System.Object"/> to convert.</param>
		/// <param name="destinationType">The <see cref="T:System.Type"/> to convert the <paramref name="value"/> parameter to.</param>
		/// <returns>
		/// An <see cref="T:System.Object"/> that represents the converted value.
		/// </returns>
		/// <exception cref="T:System.ArgumentNullException">
		/// The <paramref name="destinationType"/> parameter is null.
		/// </exception>
		/// <exception cref="T:System.NotSupportedException">
		/// The conversion cannot be performed.
		/// </exception>
		public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType) {
			// Writes the same K/X text form that Parse accepts, so converter round-trips keep the
			// catalog kind.
			if (value is CatalogUid && destinationType == typeof(string))
				return value.ToString();
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}
}
