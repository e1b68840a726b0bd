namespace update.Crm.Contracts {
	using System;
	using System.ComponentModel;
	using System.Xml;
	using System.Diagnostics.CodeAnalysis;
	using System.Xml.Serialization;
	using System.Xml.Schema;
	using System.Globalization;
	using Schema;
	using System.Runtime.Serialization;
	using Lib;

	using update.Lib.Contracts.Annotations;

	using update.Crm.Contracts.Data;
	using Lib.Contracts;

	/// <summary>
	/// A class to uniquely identify a record in UC Elements. This object contains both
	/// the InfoAreaId and RecordId of the record as well as a LinkId, which is useful if
	/// you have several assignment links to the same infoarea.
	/// <para>
	/// <b>NOTE:</b> In most cases, please use <see cref="update.Crm.Contracts.RecordUid"/> instead of this class. This
	/// class <i>only</i> uniquely identifies a record per assignment, link id!
	/// </para>
	/// <para>
	/// You may create <see cref="LinkRecordUid"/>s from several different sources:
	/// </para>
	/// <list type="bullet">
	/// <item>
	/// A string: Using the <see cref="Parse(string)"/> function. Use this function in conjunction with 
	/// the values gotten from <see cref="ToString"/> to serialize and deserialize <see cref="LinkRecordUid"/>s.
	/// </item>
	/// <item>
	/// A <see cref="update.Crm.Contracts.RecordModificationStamp"/> instance. Use the <see cref="update.Crm.Contracts.RecordId"/> and
	/// <see cref="update.Crm.Contracts.RecordModificationStamp.InfoAreaId"/> property for this purpose.
	/// </item>
	/// <item>
	/// A <see cref="update.Crm.Contracts.IRecordIdentity"/> instance.
	/// </item>
	/// </list>
	/// <para>
	/// <b>NOTE:</b> All methods which accept a <see cref="LinkRecordUid"/> can safely receive a null instance of this class, so use this to verify
	/// if a valid assignment was selected. All instanced methods will fail on a null instance (as you would normally expect).
	/// </para>
	/// </summary>
	[DataContract(Namespace = "http://schema.vendor.example/crm/services")]
	[TypeConverter(typeof(LinkRecordUidTypeConverter))]
	public sealed class LinkRecordUid : ICloneable, IComparable, IEquatable<LinkRecordUid>, IComparable<LinkRecordUid>, IXmlSerializable {
		/// <summary>
		/// Creates an invalid <see cref="LinkRecordUid"/> instance.
		/// </summary>
		/// <returns></returns>
		public LinkRecordUid() {
			// The default instance has a null infoarea, the default RecordId and link id -1.
			LinkId = -1;
		}

		/// <summary>
		/// Creates an instance of the <see cref="LinkRecordUid"/> type.
		/// </summary>
		/// <param name="infoAreaId">Infoarea the record belongs to.</param>
		/// <param name="recordId">The unique record id.</param>
		/// <param name="linkId">Link id, -1 if record object referenced from an infoarea. Any other number than -1 will mean
		/// that a link has been used to select this record.</param>
		public LinkRecordUid(string infoAreaId, RecordId recordId, int linkId) {
			InfoAreaId = infoAreaId;
			RecordId = recordId;
			LinkId = linkId;
		}

		/// <summary>
		/// Creates an instance of the <see cref="LinkRecordUid"/> type.
		/// </summary>
		/// <param name="recordUid">The record uid to build after.</param>
		/// <param name="linkId">Link id, -1 if record object referenced from an infoarea. Any other number than -1 will mean
		/// that a link has been used to select this record.</param>
		public LinkRecordUid(RecordUid recordUid, int linkId) {
			// Only the infoarea id and record id are taken from the RecordUid; the link id comes
			// from the argument.
			InfoAreaId = recordUid.InfoAreaId;
			RecordId = recordUid.RecordId;
			LinkId = linkId;
		}

		/// <summary>
		/// Creates an instance of the <see cref="LinkRecordUid"/> type.
		/// </summary>
		/// <param name="recordUid">The record uid to build after.</param>
		public LinkRecordUid(RecordUid recordUid)
			: this(recordUid, -1) {
		}

		/// <summary>
		/// Cast a LinkUid to its respective RecordId.
		/// </summary>
		/// <remarks>
		/// If <paramref name="uid"/> is null we return <see cref="RecordId.Invalid"/> instead.
		/// This is included as a migration path for legacy code.
		/// </remarks>
		/// <param name="uid"></param>
		/// <returns></returns>
		public static implicit operator RecordId(LinkRecordUid uid) {
			// A null uid converts to RecordId.Invalid instead of throwing.
			if (uid != null) {
				return uid.RecordId;
			}
			return RecordId.Invalid;
		}

		/// <summary>
		/// Cast a <see cref="LinkRecordUid"/> to its respective <see cref="RecordUid"/>
		/// </summary>
		/// <param name="uid">Uid to convert with.</param>
		/// <returns></returns>
		///<remarks>
		/// If <paramref name="uid"/> is null we return <see cref="RecordUid.Invalid"/> instead. This is 
		/// extremely helpful when you only need the <see cref="RecordUid"/> part of a linkid, but can't 
		/// guarantee that the LinkId is valid. For exampe on a normal create form we have the <see cref="LinkRecordUid"/>
		/// a selected row got from a form's result description. When we subsequently delete the form, the <see cref="LinkRecordUid"/> may
		/// have become invalid, but the <see cref="RecordUid"/> is still valid, so when testing for validity of 
		/// the resulting <see cref="RecordUid"/> we will get a valid result.
		/// </remarks>
		public static implicit operator RecordUid(LinkRecordUid uid) {
			// Drops the link id. A null uid gives RecordUid.Invalid.
			if (uid != null) {
				return RecordUid.From(uid.InfoAreaId, uid.RecordId);
			}
			return RecordUid.Invalid;
		}

		/// <summary>
		/// A static that returns the invalid instance.
		/// </summary>
		public static readonly LinkRecordUid Invalid = new LinkRecordUid(null, RecordId.Invalid, -1);

		/// <summary>
		/// The infoarea this record has.
		/// </summary>
		[DataMember]
		public string InfoAreaId { get; set; }

		/// <summary>
		/// The record's unique id.
		/// </summary>
		[DataMember]
		public RecordId RecordId { get; set; }

		/// <summary>
		/// Link id, -1 if record object referenced from an infoarea. Any other number than -1 will mean
		/// that a link has been used to select this record.
		/// </summary>
		[DataMember]
		public int LinkId { get; set; }

		/// <summary>
		/// Gets if this instance is valid.
		/// </summary>
		[Volatile]
		public bool IsValid {
			// Validity ignores LinkId. A record reached through a link is valid on the same terms
			// as one without a link.
			get { return !string.IsNullOrEmpty(InfoAreaId) && RecordId.IsValid; }
		}

		#region ICloneable Members

		/// <summary>
		/// Creates a new object that is a copy of the current instance.
		/// </summary>
		/// <returns>
		/// A new object that is a copy of this instance.
		/// </returns>
		public object Clone() {
			// Copies all three members into a new instance, so changing the clone leaves this one
			// untouched.
			return new LinkRecordUid {
				InfoAreaId = InfoAreaId,
				RecordId = RecordId,
				LinkId = LinkId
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
			// Orders by infoarea id (ordinal), then record id, then link id. The cast throws for
			// other types.
			var other = (LinkRecordUid)obj;
			var res = string.CompareOrdinal(InfoAreaId, other.InfoAreaId);
			if (res != 0)
				return res;
			res = RecordId.CompareTo(other.RecordId);
			if (res != 0)
				return res;
			if (LinkId < other.LinkId)
				return -1;
			if (LinkId > other.LinkId)
				return 1;
			return 0;
		}

		#endregion

		#region IComparable<LinkRecordUid> Members

		/// <summary>
		/// Compares the current instance with another object of the same type and returns an integer that indicates
		/// whether the current instance precedes, follows, or occurs in the same position in the sort order as the other object.
		/// </summary>
		/// <param name="other">An object to compare with this instance.</param>
		/// <returns>
		/// A value that indicates the relative order of the objects being compared. The return value has these meanings: Value Meaning Less than zero This instance precedes <paramref name="obj "/>in the sort order. Zero This instance occurs in the same position in the sort order as <paramref name="obj "/>. Greater than zero This instance follows <paramref name="obj"/> in the sort order.
		/// </returns>
		public int CompareTo(LinkRecordUid other) {
			// Shares the object overload, so both CompareTo methods always agree.
			return this.CompareTo((object)other);
		}

		#endregion

		#region IEquatable<LinkRecordUid> Members

		/// <summary>
		/// Indicates whether the current object is equal to another object of the same type.
		/// </summary>
		/// <param name="other">An object to compare with this object.</param>
		/// <returns>
		/// true if the current object is equal to the <paramref name="other"/> parameter; otherwise, false.
		/// </returns>
		public bool Equals(LinkRecordUid other) {
			if (ReferenceEquals(other, null))
				return false;
			if (ReferenceEquals(this, other))
				return true;
			// Object.Equals on strings is an ordinal value comparison, and two null ids are equal.
			// The link id comparison is delegated to LinkIds.AreEqual.
			if (Object.Equals(other.InfoAreaId, InfoAreaId)) {
				if (other.RecordId.Equals(RecordId)) {
					return LinkIds.AreEqual(other.LinkId, LinkId);
				}
			}
			return false;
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
				"{0}/{1}/{2}", InfoAreaId, RecordId, LinkId);
		}

		/// <summary>
		/// Returns the hash code for this instance.
		/// </summary>
		/// <returns>
		/// A 32-bit signed integer that is the hash code for this instance.
		/// </returns>
		public override int GetHashCode() {
			// Combines infoarea hash, record hash and link id with the multiplier 397. A null
			// infoarea contributes 0.
			return ((((InfoAreaId != null) ? InfoAreaId.GetHashCode() : 0) * 397) ^ RecordId.GetHashCode()) * 397 ^ LinkId;
		}

		/// <summary>
		/// Indicates whether the current object is equal to another object of the same type.
		/// </summary>
		/// <param name="obj">An object to compare with this object.</param>
		/// <returns>
		/// true if the current object is equal to the <paramref name="obj"/> parameter; otherwise, false.
		/// </returns>
		public override bool Equals(object obj) {
			// Needs an exact LinkRecordUid; null or any other type is never equal.
			if (obj == null)
				return false;
			if (ReferenceEquals(this, obj))
				return true;
			if (obj.GetType() != typeof(LinkRecordUid))
				return false;

			return this.Equals((LinkRecordUid)obj);
		}

		/// <summary>
		/// Parses the specified infoarea id.
		/// </summary>
		/// <param name="infoAreaId">The infoarea id.</param>
		/// <param name="recordIdText">The recordid text in string form.</param>
		/// <param name="linkIdText">The linkid text in string form.</param>
		/// <returns>A instance of <see cref="LinkRecordUid"/>.</returns>
		[NotNull]
		public static LinkRecordUid Parse(string infoAreaId, string recordIdText, string linkIdText) {
			// An empty or null record id stays Invalid and an empty link id stays -1. Non-empty
			// text that does not parse makes int.Parse throw.
			RecordId recordId = RecordId.Invalid;
			if (!string.IsNullOrEmpty(recordIdText)) {
				recordId = RecordId.FromString(recordIdText);
			}
			int linkId = -1;
			if (!string.IsNullOrEmpty(linkIdText)) {
				linkId = int.Parse(linkIdText);
			}
			return LinkRecordUid.From(infoAreaId, recordId, linkId);
		}

		/// <summary>
		/// Parses the specified text as a link record uid. The text is expected to be in the form:
		/// <c>INFOAREA/RECORDID[/LINKID]</c>, where ;/, are considered valid separators. If the uid is
		/// in the wrong format a <see cref="FormatException"/> error is thrown.
		/// </summary>
		/// <param name="uidText">The uid text.</param>
		/// <returns>A instance of <see cref="LinkRecordUid"/>.</returns>
		/// <see cref="ToString"/>
		[NotNull]
		public static LinkRecordUid Parse([CanBeNull] string uidText) {
			if (string.IsNullOrEmpty(uidText)) {
				return Invalid;
			}
			// All three separators are interchangeable: "FI;12,3" parses the same as "FI/12/3".
			// Empty parts are allowed, so "FI//" gives an invalid record id and link id -1.
			var all = uidText.Split(new[] { '/', ';', ',' });
			// Only two or three parts are accepted. Anything else throws FormatException carrying
			// the input text.
			if (all.Length < 2 || all.Length > 3) {
				throw new FormatException(string.Format(CultureInfo.InvariantCulture,
					"Failed to parse link record uid! Expected 'infoareaid/recordid[/linkid]' had '{0}'.", uidText));
			}
			var infoAreaId = all[0];
			var recordIdText = all[1];
			var linkIdText = all.Length > 2 ? all[2] : string.Empty;
			return Parse(infoAreaId, recordIdText, linkIdText);
		}

		/// <summary>
		/// Tries to parse a link record uid from the specified text as a link record uid. The text is expected to be in the form:
		/// <c>INFOAREA/RECORDID[/LINKID]</c>, where ;/, are considered valid separators. If the uid is
		/// in the wrong format false is returned, otherwise true is returned.
		/// </summary>
		/// <param name="uidText">The uid text.</param>
		/// <param name="link">The parse result.</param>
		/// <returns>true if parsed succesfully; otherwise false.</returns>
		/// <see cref="ToString"/>
		public static bool TryParse([CanBeNull] string uidText, out LinkRecordUid link) {
			// link stays null on failure. Only the part count and link text are checked here;
			// malformed record text still throws from Parse.
			link = null;
			if (string.IsNullOrEmpty(uidText)) {
				return false;
			}
			var all = uidText.Split(new[] { '/', ';', ',' });
			if (all.Length < 2 || all.Length > 3) {
				return false;
			}
			var infoAreaId = all[0];
			var recordIdText = all[1];
			var linkIdText = all.Length > 2 ? all[2] : string.Empty;
			int parsedLinkId;
			if (!string.IsNullOrEmpty(linkIdText) && !int.TryParse(linkIdText, out parsedLinkId)) {
				return false;
			}
			link = Parse(infoAreaId, recordIdText, linkIdText);
			return true;
		}

		/// <summary>
		/// Creates a instance of the <see cref="LinkRecordUid"/> type from the provided parameters.
		/// </summary>
		/// <param name="infoAreaId">Infoarea the record belongs to</param>
		/// <param name="recordId">The unique record id.</param>
		/// <param name="linkId">Link id, -1 if record object referenced from an infoarea. Any other number than -1 will mean
		/// that a link has been used to select this record.</param>
		/// <returns>A instance of <see cref="LinkRecordUid"/>.</returns>
		[NotNull]
		public static LinkRecordUid From(string infoAreaId, RecordId recordId, int linkId) {
			// No validation happens here. Invalid parts give an instance whose IsValid is false,
			// not an exception.
			return new LinkRecordUid {
				InfoAreaId = infoAreaId,
				RecordId = recordId,
				LinkId = linkId
			};
		}

		///<summary>
		///Checks if both instances are equal.
		///</summary>
		///
		///<returns>
		///True if they are equal, otherwise false.
		///</returns>
		///
		///<param name="right">Right instance.</param>
		///<param name="left">Left instance.</param>
		public static bool operator ==(LinkRecordUid left, LinkRecordUid right) {
			// Object.Equals handles nulls (both null is equal) and then calls Equals(object).
			return Object.Equals(left, right);
		}

		///<summary>
		///Checks if both instances are not equal.
		///</summary>
		///
		///<returns>
		///True if they are not equal, otherwise false.
		///</returns>
		///
		///<param name="right">Right instance.</param>
		///<param name="left">Left instance.</param>
		public static bool operator !=(LinkRecordUid left, LinkRecordUid right) {
			return !Object.Equals(left, right);
		}

		/// <summary>
		/// Operator for &lt;
		/// </summary>
		/// <param name="left">Left instance.</param>
		/// <param name="right">Right instance.</param>
		/// <returns>True if the left instance is less than the right one, otherwise false.</returns>
		public static bool operator <(LinkRecordUid left, LinkRecordUid right) {
			// A null left side counts as less than anything, including null.
			return left == null || left.CompareTo(right) < 0;
		}

		/// <summary>
		/// Operator for &gt;
		/// </summary>
		/// <param name="left">Left instance.</param>
		/// <param name="right">Right instance.</param>
		/// <returns>True if the left instance is greater than the right one, otherwise false.</returns>
		public static bool operator >(LinkRecordUid left, LinkRecordUid right) {
			// A null left side is never greater.
			return left != null && left.CompareTo(right) > 0;
		}

		#region IXmlSerializable Members

		///<summary>
		/// This method is reserved and should not be used. When implementing the IXmlSerializable interface, 
		///                     you should return null (Nothing in Visual Basic) from this method, and instead, if specifying a custom schema 
		///                     is required, apply the 
		///                  <see cref="T:System.Xml.Serialization.XmlSchemaProviderAttribute"/> 
		///                  to the class.
		///</summary>
		///
		///<returns>
		///An <see cref="T:System.Xml.Schema.XmlSchema"/> that describes the XML representation of the object that is produced by the 
		///                    <see cref="M:System.Xml.Serialization.IXmlSerializable.WriteXml(System.Xml.XmlWriter)"/> 
		///                 method and consumed by the <see cref="M:System.Xml.Serialization.IXmlSerializable.ReadXml(System.Xml.XmlReader)"/> 
		///                  method.
		///</returns>
		public XmlSchema GetSchema() {
			return null;
		}

		///<summary>
		///Generates an object from its XML representation.
		///</summary>
		///
		///<param name="reader">The <see cref="T:System.Xml.XmlReader"/> stream from which the object is deserialized. </param>
		public void ReadXml(XmlReader reader) {
			// IsEmptyElement must be read before Read() moves past the start tag. After that it
			// describes a different node.
			var wasEmpty = reader.IsEmptyElement;
			reader.Read();
			// All members are reset first, so elements missing from the XML keep their invalid
			// defaults, not stale values.
			InfoAreaId = null;
			RecordId = RecordId.Invalid;
			LinkId = -1;
			if (wasEmpty)
				return; // an empty LinkRecordUid.

			// Child elements may come in any order. Each one read advances the reader, and the
			// loop ends at the end tag.
			while (reader.IsStartElement()) {
				switch (reader.LocalName) {
					case "InfoAreaId":
						InfoAreaId = reader.ReadElementString();
						break;
					case "RecordId":
						var recordIdText = reader.ReadElementString();
						if (!string.IsNullOrEmpty(recordIdText)) {
							RecordId = RecordId.FromString(recordIdText);
						}
						break;
					case "LinkId":
						var linkIdText = reader.ReadElementString();
						if (!string.IsNullOrEmpty(linkIdText)) {
							LinkId =
								int.Parse(linkIdText, CultureInfo.CurrentCulture);
						}
						break;
					default:
						// Unknown elements are skipped, so extra data in the XML does not break
						// reading.
						reader.Skip();
						break;
				}
			}

			// Consumes the closing tag. It is only reached for non-empty elements; the empty case
			// returned above.
			reader.ReadEndElement();
		}

		///<summary>
		///Converts an object into its XML representation.
		///</summary>
		///
		///<param name="writer">The <see cref="T:System.Xml.XmlWriter"/> stream to which the object is serialized. </param>
		public void WriteXml(XmlWriter writer) {
			// Members still at their invalid default are not written. ReadXml restores those
			// defaults when the elements are missing, so values round-trip.
			if (InfoAreaId != null)
				writer.WriteElementString("InfoAreaId", InfoAreaId);
			if (!RecordId.IsInvalid)
				writer.WriteElementString("RecordId", RecordId.ToString());
			if (LinkId != -1)
				writer.WriteElementString("LinkId",
												  LinkId.ToString(
													  CultureInfo.InvariantCulture));
		}

		#endregion
	}
}
