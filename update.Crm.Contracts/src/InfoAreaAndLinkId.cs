namespace update.Crm.Contracts {

	using System.Collections.Generic;
	using System.Globalization;

	using update.Crm.Contracts.Schema;

	/// <summary>
	/// A identifier to uniquely determine a LinkId that is found on a specific infoarea. Becuase linkids are only 
	/// unique on a per infoarea basis you need both the infoarea id and the linkid to uniquely determine which linkid
	/// you are referencing.
	/// </summary>
	public sealed class InfoAreaAndLinkId : System.IComparable<InfoAreaAndLinkId>, System.IEquatable<InfoAreaAndLinkId> {

		/// <summary>
		/// -1 is the "no link" value, and ToString then prints only the infoarea id.
		/// </summary>
		private readonly int _linkId = -1;

		/// <summary>
		/// Creates a new instance of the <see cref="InfoAreaAndLinkId"/> class.
		/// </summary>
		/// <param name="infoAreaId">Infoarea id.</param>
		/// <param name="linkId">Link id.</param>
		public InfoAreaAndLinkId(string infoAreaId, int linkId) {
			// InfoAreaId is stored as given, without any check.
			InfoAreaId = infoAreaId;
			_linkId = linkId;
		}

		/// <summary>
		/// One shared comparer is created when the type is first used.
		/// </summary>
		static InfoAreaAndLinkId() {
			EqualityComparer = new EqualityComparerClass();
		}

		/// <summary>
		/// Gets the equality comparer.
		/// </summary>
		/// <value>The equality comparer.</value>
		public static IEqualityComparer<InfoAreaAndLinkId> EqualityComparer { get; private set; }

		/// <summary>
		/// Gets the infoarea id.
		/// </summary>
		/// <value>The infoarea id.</value>
		public string InfoAreaId { get; private set; }

		/// <summary>
		/// Gets the link id.
		/// </summary>
		/// <value>The linkid passed to the constructor.</value>
		public int LinkId { get { return _linkId; } }

		#region IComparable<InfoAreaAndLinkId> Members

		/// <summary>
		/// Compares the current instance with another object of the same type and returns an integer that indicates
		/// whether the current instance precedes, follows, or occurs in the same position in the sort order as the other object.
		/// </summary>
		/// <param name="other">An object to compare with this instance.</param>
		/// <returns>
		/// A value that indicates the relative order of the objects being compared. The return value has these meanings: Value Meaning Less than zero This instance precedes <paramref name="other "/>in the sort order. Zero This instance occurs in the same position in the sort order as <paramref name="other "/>. Greater than zero This instance follows <paramref name="other"/> in the sort order.
		/// </returns>
		public int CompareTo(InfoAreaAndLinkId other) {
			// Ordinal, case-sensitive comparison. The infoarea id decides first and the link id
			// breaks ties, so "FI:1" < "FI:2" < "KP:1".
			int res = string.CompareOrdinal(InfoAreaId, other.InfoAreaId);
			if (res != 0) {
				return res;
			}
			if (LinkId < other.LinkId) {
				return -1;
			}
			if (LinkId > other.LinkId) {
				return 1;
			}
			return 0;
		}

		#endregion

		#region IEquatable<InfoAreaAndLinkId> Members

		/// <summary>
		/// Indicates whether the current object is equal to another object of the same type.
		/// </summary>
		/// <param name="other">An object to compare with this object.</param>
		/// <returns>
		/// true if the current object is equal to the <paramref name="other"/> parameter; otherwise, false.
		/// </returns>
		public bool Equals(InfoAreaAndLinkId other) {
			// A null argument is never equal.
			if (ReferenceEquals(other, null)) {
				return false;
			}
			// Infoarea ids compare ordinally, so case differences make two ids unequal.
			return string.CompareOrdinal(InfoAreaId, other.InfoAreaId) == 0 && LinkId == other.LinkId;
		}

		#endregion

		/// <summary>
		/// Compares the specified value1.
		/// </summary>
		/// <param name="value1">The value1.</param>
		/// <param name="value2">The value2.</param>
		/// <returns></returns>
		public static bool operator ==(InfoAreaAndLinkId value1, InfoAreaAndLinkId value2) {
			// Two nulls or the same reference count as equal. A null left side with a non-null
			// right side does not.
			if (ReferenceEquals(value1, value2)) {
				return true;
			}
			if (ReferenceEquals(value1, null)) {
				return false;
			}
			return value1.Equals(value2);
		}

		/// <summary>
		/// Differentials the specified value1.
		/// </summary>
		/// <param name="value1">The value1.</param>
		/// <param name="value2">The value2.</param>
		/// <returns></returns>
		public static bool operator !=(InfoAreaAndLinkId value1, InfoAreaAndLinkId value2) {
			return !(value1 == value2);
		}

		/// <summary>
		/// Lesses the than.
		/// </summary>
		/// <param name="value1">The value1.</param>
		/// <param name="value2">The value2.</param>
		/// <returns></returns>
		public static bool operator <(InfoAreaAndLinkId value1, InfoAreaAndLinkId value2) {
			return value1.CompareTo(value2) < 0;
		}

		/// <summary>
		/// Greaters the than.
		/// </summary>
		/// <param name="value1">The value1.</param>
		/// <param name="value2">The value2.</param>
		/// <returns></returns>
		public static bool operator >(InfoAreaAndLinkId value1, InfoAreaAndLinkId value2) {
			return value1.CompareTo(value2) > 0;
		}

		/// <summary>
		/// Returns a <see cref="System.String"/> that represents this instance.
		/// </summary>
		/// <returns>
		/// A <see cref="System.String"/> that represents this instance.
		/// </returns>
		public override string ToString() {
			// Gives "FI" when there is no link and "FI:3" when link id 3 is set.
			if (LinkId == -1) {
				return InfoAreaId;
			}
			return string.Format(CultureInfo.CurrentCulture, "{0}:{1}", InfoAreaId, LinkId);
		}

		/// <summary>
		/// Indicates whether this instance and a specified object are equal.
		/// </summary>
		/// <param name="obj">Another object to compare to.</param>
		/// <returns>
		/// true if <paramref name="obj"/> and this instance are the same type and represent the same value; otherwise, false.
		/// </returns>
		public override bool Equals(object obj) {
			return Equals((InfoAreaAndLinkId)obj);
		}

		/// <summary>
		/// Returns the hash code for this instance.
		/// </summary>
		/// <returns>
		/// A 32-bit signed integer hash code.
		/// </returns>
		public override int GetHashCode() {
			// Calls GetHashCode on InfoAreaId directly.
			return InfoAreaId.GetHashCode() ^ LinkId.GetHashCode();
		}

		class EqualityComparerClass : IEqualityComparer<InfoAreaAndLinkId> {
			#region IEqualityComparer<InfoAreaAndLinkId> Members

			bool IEqualityComparer<InfoAreaAndLinkId>.Equals(InfoAreaAndLinkId x, InfoAreaAndLinkId y) {
				return x.Equals(y);
			}

			int IEqualityComparer<InfoAreaAndLinkId>.GetHashCode(InfoAreaAndLinkId obj) {
				// Hashes the ToString text. Equal instances produce the same text, so their hashes
				// match.
				return obj.ToString().GetHashCode();
			}

			#endregion
		}
	}
}
