/*
 * Value type wrapping a 64-bit record number in which only positive values count as valid, with
 * zero as the Invalid sentinel. The text form is 'x' followed by sixteen lowercase hex digits.
 * Parsing accepts that form or plain decimal, so ToString and FromString round-trip for valid ids.
 * The same text form is used for XML serialization, and joining a RecordId with an info area id
 * yields a RecordUid.
 */
using System;
using System.Globalization;

namespace update.Crm.Contracts
{

    // This is a external serializable type and as such:
    // NOTE: Do not change the serialized form of this type.
    [System.ComponentModel.TypeConverter(typeof(RecordIdTypeConverter))]
    [Serializable]
    public struct RecordId : IComparable, IEquatable<RecordId>, System.Xml.Serialization.IXmlSerializable
    {
        private long _recordId;

        [Lib.Contracts.Volatile]
        public bool IsInvalid { get { return (_recordId <= 0); } }

        [Lib.Contracts.Volatile]
        public bool IsValid { get { return _recordId > 0; } }

        /// <summary>
        /// Anything that is not a boxed RecordId, including null, ranks below this value. Otherwise
        /// the order is plain numeric, so negative ids sort before Invalid.
        /// </summary>
        public int CompareTo(object obj) { return !(obj is RecordId) ? +1 : _recordId < ((RecordId)obj)._recordId ? -1 : _recordId > ((RecordId)obj)._recordId ? +1 : 0; }

        public bool Equals(RecordId other) { return other._recordId == _recordId; }

        /* IXmlSerializable */System.Xml.Schema.XmlSchema System.Xml.Serialization.IXmlSerializable.GetSchema() { return null; }
        /* IXmlSerializable */void System.Xml.Serialization.IXmlSerializable.ReadXml(System.Xml.XmlReader reader) { _recordId = FromString(reader.ReadElementContentAsString()).ToInt64(); }
        /* IXmlSerializable */void System.Xml.Serialization.IXmlSerializable.WriteXml(System.Xml.XmlWriter writer) { writer.WriteString(ToString()); }

        public long ToInt64() { return _recordId; }

        public Core.Contracts.StatSeqNo ToStatNoSeqNo() { return new Core.Contracts.StatSeqNo(_recordId); }

        /// <summary>
        /// Example: 255 gives "x00000000000000ff". Invalid ids give an empty string, which
        /// FromString turns back into Invalid.
        /// </summary>
        public override string ToString() { return IsInvalid ? string.Empty : string.Format(CultureInfo.CurrentCulture, "x{0:x16}", _recordId); }
        public override bool Equals(object obj)
        {
            // The check requires the exact type, so a boxed RecordUid is never equal, even though
            // it converts implicitly to RecordId.
            if (obj == null || obj.GetType() != typeof(RecordId)) return false;
            return Equals((RecordId)obj);
        }
        public override int GetHashCode() { return _recordId.GetHashCode(); }

        public static readonly RecordId Invalid = RecordId.FromInt64(0L);
        public static readonly RecordId Max = RecordId.FromInt64(long.MaxValue);

        public static RecordId FromInt64(long recordId) { return new RecordId { _recordId = recordId }; }
        [CLSCompliant(false)]
        public static RecordId FromInt64(ulong recordId) { return new RecordId { _recordId = (Int64)recordId }; }
        public static RecordId FromStatNoSeqNo(int statNo, int seqNo) { return FromInt64(new Core.Contracts.StatSeqNo(statNo, seqNo).ToInt64()); }
        [CLSCompliant(false)]
        public static RecordId FromStatNoSeqNo(int statNo, uint seqNo) { return FromInt64(new Core.Contracts.StatSeqNo(statNo, seqNo).ToInt64()); }

        /// <summary>
        /// Null arrays map to null; otherwise the result has the same length and order.
        /// </summary>
        public static RecordId[] FromInt64(long[] recordIdsInt64) { if (recordIdsInt64 == null) return null; var r = new RecordId[recordIdsInt64.Length]; for (int i = 0; i < recordIdsInt64.Length; i++) r[i] = FromInt64(recordIdsInt64[i]); return r; }
        public static RecordId FromString(string recordIdText) { return FromString(recordIdText, Invalid); }
        public static RecordId[] FromString(string[] recordIdTexts) { return FromString(recordIdTexts, Invalid); }
        public static RecordId[] FromString(string[] recordIdTexts, RecordId defaultValue) { if (recordIdTexts == null) return null; var r = new RecordId[recordIdTexts.Length]; for (int i = 0; i < recordIdTexts.Length; i++) r[i] = FromString(recordIdTexts[i], defaultValue); return r; }
        public static RecordId FromString(string recordId, RecordId defaultValue)
        {
            // Empty input yields Invalid, not defaultValue.
            if (string.IsNullOrEmpty(recordId)) return Invalid;
            try
            {
                // Example: "x2a" is parsed as hex to 42, and "42" is parsed as decimal to 42.
                return recordId.StartsWith("x", StringComparison.CurrentCulture)
                    ? FromInt64(long.Parse(recordId.Substring(1), NumberStyles.HexNumber, CultureInfo.CurrentCulture))
                    : FromInt64(long.Parse(recordId, CultureInfo.CurrentCulture));
            }
            catch (FormatException) { return defaultValue; }
        }
        public static Int64[] ToInt64(params RecordId[] recordIds) { if (recordIds == null) return null; Int64[] r = new Int64[recordIds.Length]; for (int i = 0; i < recordIds.Length; i++) r[i] = recordIds[i].ToInt64(); return r; }

        public static RecordUid operator +(RecordId recordId, string infoAreaId) { return recordId.Add(infoAreaId); }
        public RecordUid Add(string infoAreaId) { return RecordUid.From(infoAreaId, this); }

        public static bool operator ==(RecordId left, RecordId right) { return left.Equals(right); }
        public static bool operator !=(RecordId left, RecordId right) { return !left.Equals(right); }

        public static bool operator <(RecordId left, RecordId right) { return left.CompareTo(right) < 0; }
        public static bool operator >(RecordId left, RecordId right) { return left.CompareTo(right) > 0; }
    }
}
