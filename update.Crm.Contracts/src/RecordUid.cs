/*
 * Pairs an info area id with a RecordId to name a record, or with an invalid id to mark a new
 * record in that area. Equality, hashing and ordering use both parts, and ordering compares the
 * area text ordinally first. The text form joins the parts with a delimiter and Parse splits it
 * back. The XML form writes each part as an optional child element and reads the children in any
 * order.
 */
using System;
using System.Globalization;

namespace update.Crm.Contracts
{
    // This is a external serializable type and as such:
    // NOTE: Do not change the serialized form of this type.
    [System.Xml.Serialization.XmlSchemaProvider("GetXmlSchema")]
    [System.ComponentModel.TypeConverter(typeof(RecordUidTypeConverter))]
    [Serializable]
    public struct RecordUid : ICloneable, IComparable, IEquatable<RecordUid>, IComparable<RecordUid>, System.Xml.Serialization.IXmlSerializable
    {
        public string InfoAreaId { get; set; }
        public RecordId RecordId { get; set; }

        [Lib.Contracts.Volatile]
        public bool IsValid { get { return (!string.IsNullOrEmpty(InfoAreaId)) && RecordId.IsValid; } }

        /// <summary>
        /// True when the area is set but the id is invalid. Invalid, whose area is null, is neither
        /// valid nor new.
        /// </summary>
        [Lib.Contracts.Volatile]
        public bool IsNew { get { return (!string.IsNullOrEmpty(InfoAreaId)) && (!RecordId.IsValid); } }

        public object Clone() { return new RecordUid { InfoAreaId = this.InfoAreaId, RecordId = this.RecordId }; }

        public int CompareTo(object obj)
        {
            // The direct unbox throws for null or for any object that is not a boxed RecordUid,
            // unlike RecordId.CompareTo.
            var rhs = ((RecordUid)obj);
            var result = string.CompareOrdinal(InfoAreaId, rhs.InfoAreaId);
            if (result != 0) return result;
            return RecordId.CompareTo(rhs.RecordId);
        }

        public int CompareTo(RecordUid other) { return CompareTo((object)other); }

        /// <summary>
        /// The static object.Equals treats two null area ids as equal and compares strings by
        /// ordinal content.
        /// </summary>
        public bool Equals(RecordUid other) { return Equals(other.InfoAreaId, this.InfoAreaId) && other.RecordId.Equals(this.RecordId); }

        /* IXmlSerializable */public System.Xml.Schema.XmlSchema GetSchema() { return null; }

        public void ReadXml(System.Xml.XmlReader reader)
        {
            var empty = reader.IsEmptyElement;
            reader.Read();
            // Fields are cleared before reading so that values from earlier use of this instance
            // do not leak into the result.
            InfoAreaId = null;
            RecordId = RecordId.Invalid;
            // Read has already consumed an empty element, so returning here must skip
            // ReadEndElement.
            if (empty) return;
            while (reader.IsStartElement())
            {
                switch (reader.LocalName)
                {
                    case "InfoAreaId": InfoAreaId = reader.ReadElementString(); break;
                    case "RecordId":
                        {
                            string recordIdText = reader.ReadElementString();
                            // An empty RecordId element leaves the id Invalid, and malformed text
                            // also ends up Invalid through FromString.
                            if (string.IsNullOrEmpty(recordIdText)) break;
                            RecordId = RecordId.FromString(recordIdText);
                            break;
                        }
                    default: reader.Skip(); break;
                }
            }
            reader.ReadEndElement();
        }

        public void WriteXml(System.Xml.XmlWriter writer)
        {
            // A null area and an invalid id are omitted, so Invalid writes nothing and reads back
            // as Invalid, and a new uid reads back as new.
            if (InfoAreaId != null)
                writer.WriteElementString("InfoAreaId", InfoAreaId);
            if (!RecordId.IsInvalid)
                writer.WriteElementString("RecordId", RecordId.ToString());
        }

        public override string ToString() { return ToString(';'); }

        public string ToString(char delimiter)
        {
            // Example: area "FI" with id 42 gives "FI;x000000000000002a". With an invalid id the
            // result is just "FI", or null when the area is also null.
            if (RecordId.IsInvalid) return InfoAreaId;
            return string.Format(CultureInfo.CurrentCulture, "{0}{1}{2}", InfoAreaId, delimiter, RecordId);
        }

        public override int GetHashCode() { return ((((InfoAreaId != null) ? InfoAreaId.GetHashCode() : 0) * 397) ^ RecordId.GetHashCode()); }

        public override bool Equals(object obj)
        {
            if (obj == null || obj.GetType() != typeof(RecordUid)) return false;
            return Equals((RecordUid)obj);
        }

        public static RecordUid Parse(String infoAreaId, String recordIdText)
        {
            var recordId = RecordId.Invalid;
            if (!string.IsNullOrEmpty(recordIdText))
                recordId = RecordId.FromString(recordIdText);
            return From(infoAreaId, recordId);
        }

        public static RecordUid Parse(string uidText)
        {
            if (string.IsNullOrEmpty(uidText)) return Invalid;
            // Any of the four separators works, so "FI/x2a" and "FI,42" both parse, but an area id
            // containing one of them cannot be parsed.
            var parts = uidText.Split(new[] { '/', ';', ',', '.' });
            // More than one separator, as in "FI/1/2", is rejected; "FI;" gives an empty id text
            // and therefore a new uid.
            if (parts.Length > 2) throw new FormatException(string.Format(CultureInfo.InvariantCulture, "Failed to parse record uid! Expected 'InfoAreaId/RecordId' had '{0}'.", uidText));
            if (parts.Length > 1) return Parse(parts[0], parts[1]);
            return From(parts[0], RecordId.Invalid);
        }

        public static RecordUid From(string infoAreaId, RecordId recordId) { return new RecordUid { InfoAreaId = infoAreaId, RecordId = recordId }; }

        public static readonly RecordUid Invalid = From(null, RecordId.Invalid);

        public static RecordUid New(string infoAreaId) { return From(infoAreaId, RecordId.Invalid); }

        public static implicit operator RecordId(RecordUid uid) { return uid.RecordId; }

        public static bool operator ==(RecordUid left, RecordUid right) { return Equals(left, right); }

        public static bool operator !=(RecordUid left, RecordUid right) { return !Equals(left, right); }

        public static bool operator <(RecordUid left, RecordUid right) { return left.CompareTo(right) < 0; }

        public static bool operator >(RecordUid left, RecordUid right) { return left.CompareTo(right) > 0; }

        /// <summary>
        /// XmlSerializer calls this through the XmlSchemaProvider attribute, which names it by
        /// string, so the method name and the attribute must stay in sync.
        /// </summary>
        public static System.Xml.XmlQualifiedName GetXmlSchema(System.Xml.Schema.XmlSchemaSet xs) { return Serialization.XmlSchemata.ProvideCrmSchemaFor(xs, "RecordUid"); }
    }
}
