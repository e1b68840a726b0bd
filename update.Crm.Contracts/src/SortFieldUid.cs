namespace update.Crm.Contracts {
	using System;

	using System.Xml.Schema;
	using System.Xml.Serialization;

	using System.Runtime.Serialization;

	using System.Globalization;
	using System.Diagnostics.CodeAnalysis;
	using Schema;

	using update.Crm.Contracts.Data;

	/// <summary>
	///  Holds general information about a sort field.
	/// </summary>
	public struct SortFieldUid : ICloneable, IComparable, IEquatable<SortFieldUid>, IComparable<SortFieldUid> {

		/// <summary>
		/// Gets or sets the sort field.
		/// </summary>
		/// <value>The sort field.</value>
		[DataMember]
		public FieldUid Field { get; set; }

		/// <summary>
		/// Gets or sets the sort order.
		/// </summary>
		/// <value>The sort order.</value>
		[DataMember]
		public SortOrder SortOrder { get; set; }

		#region ICloneable Members

		/// <summary>
		/// Creates a new object that is a copy of the current instance.
		/// </summary>
		/// <returns>
		/// A new object that is a copy of this instance.
		/// </returns>
		public object Clone() {
			// The struct is already copied by value. Clone only adds a boxed copy for ICloneable
			// callers.
			return new SortFieldUid {
				Field = Field,
				SortOrder = SortOrder
			};
		}

		#endregion

		#region IComparable Members

		/// <summary>
		/// Compares the current instance with another object of the same type and returns an integer that indicates
		/// whether the current instance precedes, follows, or occurs in the same position in the sort order as the other object.
		/// </summary>
		/// <param name="obj">An object to compare with this instance.</param>
		/// <returns>
		/// A value that indicates the relative order of the objects being compared. The return value has these meanings: Value Meaning Less than zero This instance precedes <paramref name="obj "/>in the sort order. Zero This instance occurs in the same position in the sort order as <paramref name="obj "/>. Greater than zero This instance follows <paramref name="obj"/> in the sort order.
		/// </returns>
		public int CompareTo(object obj) {
			// Unboxing throws for null and for any other type. The field decides the order first,
			// and the sort order only breaks ties.
			var other = (SortFieldUid)obj;
			var res = Field.CompareTo(other.Field);
			if (res != 0)
				return res;
			else
				return SortOrder.CompareTo(other.SortOrder);
		}

		#endregion

		#region IComparable<SortFieldUid> Members

		/// <summary>
		/// Compares the current instance with another object of the same type and returns an integer that indicates
		/// whether the current instance precedes, follows, or occurs in the same position in the sort order as the other object.
		/// </summary>
		/// <param name="other">An object to compare with this instance.</param>
		/// <returns>
		/// A value that indicates the relative order of the objects being compared. The return value has these meanings: Value Meaning Less than zero This instance precedes <paramref name="obj "/>in the sort order. Zero This instance occurs in the same position in the sort order as <paramref name="obj "/>. Greater than zero This instance follows <paramref name="obj"/> in the sort order.
		/// </returns>
		public int CompareTo(SortFieldUid other) {
			// Boxes the value and shares the object overload, so both CompareTo methods always
			// agree.
			return this.CompareTo((object)other);
		}

		#endregion

		#region IEquatable<SortFieldUid> Members

		/// <summary>
		/// Indicates whether the current object is equal to another object of the same type.
		/// </summary>
		/// <param name="other">An object to compare with this object.</param>
		/// <returns>
		/// true if the current object is equal to the <paramref name="other"/> parameter; otherwise, false.
		/// </returns>
		public bool Equals(SortFieldUid other) {
			// Equal only when both the field and the sort order match. The same field sorted both
			// ways gives two distinct values.
			return Object.Equals(other.Field, this.Field) && other.SortOrder == SortOrder;
		}

		#endregion

		/// <summary>
		/// Returns a <see cref="System.String"/> that represents this instance.
		/// </summary>
		/// <returns>
		/// A <see cref="System.String"/> that represents this instance.
		/// </returns>
		public override string ToString() {
			return string.Format(CultureInfo.CurrentCulture,
				"{0}/{1}", Field, SortOrder);
		}

		/// <summary>
		/// Returns the hash code for this instance.
		/// </summary>
		/// <returns>
		/// A 32-bit signed integer that is the hash code for this instance.
		/// </returns>
		public override int GetHashCode() {
			// Equal instances give equal sums, which keeps hashing consistent with Equals.
			return Field.GetHashCode() + SortOrder.GetHashCode();
		}

		/// <summary>
		/// Indicates whether the current object is equal to another object of the same type.
		/// </summary>
		/// <param name="obj">An object to compare with this object.</param>
		/// <returns>
		/// true if the current object is equal to the <paramref name="obj"/> parameter; otherwise, false.
		/// </returns>
		public override bool Equals(object obj) {
			// Needs an exact boxed SortFieldUid; null or other types are never equal.
			if (obj == null || obj.GetType() != typeof(SortFieldUid))
				return false;

			return this.Equals((SortFieldUid)obj);
		}

		/// <summary>
		/// Creates a SortFieldUid from the specified parameters.
		/// </summary>
		/// <param name="infoAreaId">Infoarea containing the field.</param>
		/// <param name="fieldId">Field id of the field.</param>
		/// <param name="sortOrder">The sort order.</param>
		/// <returns>A instance of <see cref="SortFieldUid"/>.</returns>
		public static SortFieldUid From(string infoAreaId, int fieldId, SortOrder sortOrder) {
			// Builds the field from the raw infoarea id and field id without validating either.
			return new SortFieldUid {
				Field = FieldUid.From(infoAreaId, fieldId),
				SortOrder = sortOrder
			};
		}

		/// <summary>
		/// Creates a SortFieldUid from the specified parameters.
		/// </summary>
		/// <param name="fieldSchema">The field schema.</param>
		/// <param name="sortOrder">The sort order.</param>
		/// <returns>A instance of <see cref="SortFieldUid"/>.</returns>
		public static SortFieldUid From(IFieldSchema fieldSchema, SortOrder sortOrder) {
			// A null schema gives FieldUid.Invalid as the field, not an exception.
			return new SortFieldUid {
				Field = FieldUid.From(fieldSchema),
				SortOrder = sortOrder
			};
		}

		public static bool operator ==(SortFieldUid left, SortFieldUid right) {
			// Boxes both sides and ends in Equals(object), so == matches Equals.
			return Object.Equals(left, right);
		}

		public static bool operator !=(SortFieldUid left, SortFieldUid right) {
			return !Object.Equals(left, right);
		}

		public static bool operator <(SortFieldUid left, SortFieldUid right) {
			return left.CompareTo(right) < 0;
		}

		public static bool operator >(SortFieldUid left, SortFieldUid right) {
			return left.CompareTo(right) > 0;
		}
	}
}
