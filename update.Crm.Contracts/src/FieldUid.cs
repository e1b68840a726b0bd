namespace update.Crm.Contracts {
	using System;
	using System.Collections.Generic;

	using System.Xml.Schema;
	using System.Xml.Serialization;

	using System.Runtime.Serialization;

	using System.Globalization;
	using System.Diagnostics.CodeAnalysis;

	using Schema;

	/// <summary>
	/// A class to uniquely identify a field from a infoarea.
	/// </summary>
	[DataContract(Namespace = "http://schema.vendor.example/crm/services")]
	public struct FieldUid : ICloneable, IComparable, IEquatable<FieldUid>, IComparable<FieldUid> {

		/// <summary>
		/// Affected infoarea.
		/// </summary>
		private string _infoAreaId;

		/// <summary>
		/// Id of the affected field.
		/// </summary>
		private int _fieldId;

		/// <summary>
		/// Creates an instance of <see cref="FieldUid"/>.
		/// </summary>
		/// <param name="infoAreaId">The infoarea containing the field.</param>
		/// <param name="fieldId">The field id to represent.</param>
		public FieldUid(string infoAreaId, int fieldId) {
			// Stored as given. The struct is immutable, so a copy can never change afterwards.
			_infoAreaId = infoAreaId;
			_fieldId = fieldId;
		}

		/// <summary>
		/// The invalid instance.
		/// </summary>
		public static readonly FieldUid Invalid = new FieldUid(null, -1);

		/// <summary>
		/// Gets the name of the infoarea.
		/// </summary>
		/// <value>The name of the infoarea.</value>
		[DataMember]
		public string InfoAreaId {
			get { return _infoAreaId; }
			private set { _infoAreaId = value; }
		}

		/// <summary>
		/// Gets the field id.
		/// </summary>
		/// <value>The field id.</value>
		[DataMember]
		public int FieldId {
			get { return _fieldId; }
			private set { _fieldId = value; }
		}

		/// <summary>
		/// Gets if this instance is valid.
		/// </summary>
		public bool IsValid {
			// Field id 0 is valid here; only negative ids such as Invalid's -1 are not.
			get { return !string.IsNullOrEmpty(InfoAreaId) && FieldId >= 0; }
		}

		#region ICloneable Members

		/// <summary>
		/// Creates a new object that is a copy of the current instance.
		/// </summary>
		/// <returns>A new object that is a copy of this instance.</returns>
		public object Clone() {
			return new FieldUid(_infoAreaId, _fieldId);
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
			// Orders by infoarea id (ordinal), then by field id. Unboxing throws for null or other
			// types.
			var other = (FieldUid)obj;
			var res = string.CompareOrdinal(InfoAreaId, other.InfoAreaId);
			if (res != 0)
				return res;
			return FieldId.CompareTo(other.FieldId);
		}

		#endregion

		#region IComparable<FieldUid> Members

		/// <summary>
		/// Compares the current instance with another object of the same type and returns an integer that indicates
		/// whether the current instance precedes, follows, or occurs in the same position in the sort order as the other object.
		/// </summary>
		/// <param name="other">An object to compare with this instance.</param>
		/// <returns>
		/// A value that indicates the relative order of the objects being compared. The return value has these meanings: Value Meaning Less than zero This instance precedes <paramref name="obj "/>in the sort order. Zero This instance occurs in the same position in the sort order as <paramref name="obj "/>. Greater than zero This instance follows <paramref name="obj"/> in the sort order.
		/// </returns>
		public int CompareTo(FieldUid other) {
			return this.CompareTo((object)other);
		}

		#endregion

		#region IEquatable<FieldUid> Members

		/// <summary>
		/// Indicates whether the current object is equal to another object of the same type.
		/// </summary>
		/// <param name="other">An object to compare with this object.</param>
		/// <returns>
		/// true if the current object is equal to the <paramref name="other"/> parameter; otherwise, false.
		/// </returns>
		public bool Equals(FieldUid other) {
			// Infoarea ids compare as ordinal string values, and two nulls count as equal.
			return Object.Equals(other.InfoAreaId, InfoAreaId) && other.FieldId == FieldId;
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
				"{0}/{1}", InfoAreaId, FieldId);
		}

		/// <summary>
		/// Returns the hash code for this instance.
		/// </summary>
		/// <returns>
		/// A 32-bit signed integer that is the hash code for this instance.
		/// </returns>
		public override int GetHashCode() {
			// Invalid hashes to 0*397 ^ -1 = -1. A null infoarea contributes 0.
			return ((InfoAreaId != null ? InfoAreaId.GetHashCode() : 0) * 397) ^ FieldId;
		}

		/// <summary>
		/// Indicates whether the current object is equal to another object of the same type.
		/// </summary>
		/// <param name="obj">An object to compare with this object.</param>
		/// <returns>
		/// true if the current object is equal to the <paramref name="obj"/> parameter; otherwise, false.
		/// </returns>
		public override bool Equals(object obj) {
			if (obj == null || obj.GetType() != typeof(FieldUid))
				return false;

			return this.Equals((FieldUid)obj);
		}

		/// <summary>
		/// Takes an array of <see cref="FieldUid"/>s send by the client to the server for instance 
		/// when DisplayComputed, HyperActive, NewLines or SpecifiedFieldUids has been set. 
		/// Converts them to an integer array.
		/// </summary>
		/// <param name="uids">The uids from the result descriptor.</param>
		/// <param name="infoAreaId">InfoAreaId used in search.</param>
		/// <returns>
		/// An integer array holding the field ids of the <see cref="FieldUid"/>s submitted in the
		/// search.
		/// </returns>
		public static int[] ToFieldIds(FieldUid[] uids, string infoAreaId) {
			// Null input gives null. Input with no field from this infoarea gives an empty array,
			// not null.
			if (uids == null) {
				return null;
			}
			List<int> fieldIds = null;
			foreach (var uid in uids) {
				// String != compares values ordinally, so case differences count as another
				// infoarea.
				if(uid.InfoAreaId != infoAreaId) { // <- since hyperactive fields may come from other infoareas.
					continue; // skip fields not from the selected infoarea.
				}
				if (fieldIds == null)
					fieldIds = new List<int>();
				fieldIds.Add(uid.FieldId);
			}
			if (fieldIds == null)
				return new int[0];
			return fieldIds.ToArray();
		}

		/// <summary>
		/// Parses the specified infoarea id.
		/// </summary>
		/// <param name="infoAreaId">The infoarea id.</param>
		/// <param name="fieldIdText">The fieldid text in string form.</param>
		/// <returns>A instance of <see cref="FieldUid"/>.</returns>
		public static FieldUid Parse(string infoAreaId, string fieldIdText) {
			// Empty or null text gives field id -1, which IsValid reports as invalid. Non-numeric
			// text throws FormatException.
			var fieldId = -1;
			if (!string.IsNullOrEmpty(fieldIdText)) {
				fieldId = int.Parse(fieldIdText, CultureInfo.CurrentCulture);
			}
			return FieldUid.From(infoAreaId, fieldId);
		}

		/// <summary>
		/// Parses the specified field uid.
		/// </summary>
		/// <param name="fieldUid">The field uid in text form.</param>
		/// <returns>A instance of <see cref="FieldUid"/>.</returns>
		public static FieldUid Parse(string fieldUid) {
			// Null or empty text gives Invalid.
			if (string.IsNullOrEmpty(fieldUid)) {
				return Invalid;
			}
			// Splits the ToString form, so "FI/4" gives infoarea "FI" and field 4.
			var sa = fieldUid.Split(new[] { '/' });
			return Parse(sa[0], sa[1]);
		}

		/// <summary>
		/// Creates a instance of the <see cref="FieldUid"/> type from the provided parameters.
		/// </summary>
		/// <param name="infoAreaId">The infoarea containing the field.</param>
		/// <param name="fieldId">The field id to represent.</param>
		/// <returns>A instance of <see cref="FieldUid"/>.</returns>
		public static FieldUid From(string infoAreaId, int fieldId) {
			return new FieldUid(infoAreaId, fieldId);
		}

		/// <summary>
		/// Convert the specified field schema to a field uid.
		/// </summary>
		/// <param name="fieldSchema">The field schema.</param>
		/// <returns>A instance of <see cref="FieldUid"/>.</returns>
		public static FieldUid From(IFieldSchema fieldSchema) {
			// A null schema gives Invalid.
			return fieldSchema != null ? From(fieldSchema.InfoAreaId, fieldSchema.FieldId) : Invalid;
		}

		/// <summary>
		/// Checks that both instances are equal.
		/// </summary>
		/// <returns>
		/// True if they are equal, otherwise false.
		/// </returns>
		/// <param name="right">Right instance.</param>
		/// <param name="left">Left instance.</param>
		public static bool operator ==(FieldUid left, FieldUid right) {
			// Boxes both values and ends in Equals(object), so == matches Equals.
			return Object.Equals(left, right);
		}

		/// <summary>
		/// Differentials the specified left.
		/// </summary>
		/// <param name="left">The left.</param>
		/// <param name="right">The right.</param>
		/// <returns></returns>
		public static bool operator !=(FieldUid left, FieldUid right) {
			return !Object.Equals(left, right);
		}

		/// <summary>
		/// Lesses the than.
		/// </summary>
		/// <param name="left">The left.</param>
		/// <param name="right">The right.</param>
		/// <returns></returns>
		public static bool operator <(FieldUid left, FieldUid right) {
			return left.CompareTo(right) < 0;
		}

		/// <summary>
		/// Greaters the than.
		/// </summary>
		/// <param name="left">The left.</param>
		/// <param name="right">The right.</param>
		/// <returns></returns>
		public static bool operator >(FieldUid left, FieldUid right) {
			return left.CompareTo(right) > 0;
		}
	}
}
