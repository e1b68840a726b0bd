/*
 * Declares the engine's cursor contracts for reading and writing records, together with the data
 * objects they fill. IReadCursor reads single records of one info area into a reusable
 * ICursorResultRow. IReadCursorMD runs a tree of IReadCursorMDInfoAreaSettings nodes and fills a
 * CursorMDResultRow per Read, either itself or through an IJob whose Result is the reader.
 * IFavoritesCursor reads listed record ids across several info areas, and IWriteCursor writes one
 * record with its links, blob, triggers and checks. StatSeqNo packs a station number and a
 * sequence number into one 64-bit record id.
 */
namespace update.Crm.Core.Contracts
{
    using System;
    using System.Globalization;
    using System.IO;
    using System.Xml;

    /// <summary>Reads single records of one info area by record id.</summary>
    public interface IReadCursor : IDisposable
    {
        CursorFlags Flags { get; set; }

        int[] FieldIds { get; set; }

        int MaxRecords { get; set; }

        LinkRecordReference[] LinkRecordReferences { get; set; }

        Message[] Messages { get; }

        void Open();

        void Close();

        ICursorResultRow CreateResultRow();

        /// <summary>
        /// Fills the row the caller obtained from CreateResultRow, so one row object can be reused
        /// across records instead of allocating one per read.
        /// </summary>
        bool Read(long recordId, ICursorResultRow row);

        /// <summary>
        /// The blob body goes to the caller's stream or XmlWriter, and the returned BlobInfo gives
        /// its file name, content type and length.
        /// </summary>
        BlobInfo ReadBlob(long recordId, Stream output);

        BlobInfo ReadBlob(long recordId, XmlWriter output);

        ConditionalRight[] CheckConditionalRights(long recordId, FieldAndValue[] values, CheckConditionalRightsOptions options);

        /// <summary>
        /// Without a record id, the rights are checked against the given field values only.
        /// </summary>
        ConditionalRight[] CheckConditionalRights(FieldAndValue[] values, CheckConditionalRightsOptions options);

        void Delete(long feContactRecordId, int flags = 0);
    }

    /// <summary>One row of an <see cref="IReadCursor"/>: the values of its field ids, in order.</summary>
    public interface ICursorResultRow
    {
        string[] Values { get; }
    }

    /// <summary>Reads the rows of a query tree; each node is an info area with its filter, fields and link.</summary>
    public interface IReadCursorMDReader : IDisposable
    {
        /// <summary>
        /// Read fills a caller-owned row; ReadCount, TotalRows and SkippedRows report counts of the
        /// run.
        /// </summary>
        bool Read(CursorMDResultRow row);

        int ReadCount();

        int TotalRows { get; }

        int SkippedRows { get; }

        void Close();
    }

    /// <summary>The multi-dimensional read cursor: runs a tree of info-area settings.</summary>
    public interface IReadCursorMD : IReadCursorMDReader
    {
        CursorFlags Flags { get; set; }

        CursorFlags2 Flags2 { get; set; }

        int MaxRecords { get; set; }

        /// <summary>
        /// SkipRows is the setting asking for rows to be skipped; the reader's SkippedRows reports
        /// the count.
        /// </summary>
        int SkipRows { get; set; }

        RecordReference SelectionRecord { get; set; }

        LinkRecordReference[] LinkRecordReferences { get; set; }

        /// <summary>
        /// InfoAreaSettings is the root of the tree; nodes come from CreateInfoAreaSettings and
        /// nest through Children.
        /// </summary>
        IReadCursorMDInfoAreaSettings InfoAreaSettings { get; set; }

        IReadCursorMDInfoAreaSettings CreateInfoAreaSettings();

        void Open();

        /// <summary>Runs the cursor as an abortable job whose result reads the rows.</summary>
        IJob<IReadCursorMDReader> CreateJob();

        void WriteTo(TextWriter writer);
    }

    /// <summary>One node of the query tree.</summary>
    public interface IReadCursorMDInfoAreaSettings
    {
        int InfoAreaIndex { get; set; }

        string Alias { get; set; }

        int[] FieldIds { get; set; }

        /// <summary>The filter statement, e.g. <c>F12='x' AND (F5&lt;'?')</c>.</summary>
        string Filter { get; set; }

        SortField[] SortFields { get; set; }

        CursorReadDirection ReadDirection { get; set; }

        CursorKey Key { get; set; }

        /// <summary>
        /// ParentLinkId is the link id tied to this node's place under its parent in the tree.
        /// </summary>
        int ParentLinkId { get; set; }

        int MaxRecords { get; set; }

        InfoAreaCursorFlags Flags { get; set; }

        InfoAreaCursorFlags2 Flags2 { get; set; }

        IReadCursorMDInfoAreaSettings[] Children { get; set; }
    }

    /// <summary>A row of an <see cref="IReadCursorMD"/>: one result per node of the tree, in tree order.</summary>
    public class CursorMDResultRow
    {
        public ReadCursorMDInfoAreaResult[] InfoAreaResults { get; set; }
    }

    public class ReadCursorMDInfoAreaResult
    {
        /// <summary>
        /// Points back to the node that produced this result, so a caller can match results to
        /// nodes without relying on position.
        /// </summary>
        public IReadCursorMDInfoAreaSettings InfoAreaSettings { get; set; }

        public long RecordId { get; set; }

        public string[] Values { get; set; }
    }

    /// <summary>An abortable piece of engine work.</summary>
    public interface IJob<out T> : IDisposable
    {
        /// <summary>
        /// The out modifier makes IJob covariant in T, so a job yielding a more derived reader type
        /// can be used as IJob&lt;IReadCursorMDReader&gt;.
        /// </summary>
        void Execute();

        void Abort();

        bool IsComplete { get; }

        bool IsAborted { get; }

        /// <summary>
        /// Error and Result are the outcome properties, and IsComplete and IsAborted report the
        /// job's state.
        /// </summary>
        Exception Error { get; }

        T Result { get; }
    }

    public class SortField
    {
        public int FieldId { get; set; }

        public bool Descending { get; set; }

        public SortFieldFlags Flags { get; set; }
    }

    /// <summary>
    /// KeyFieldRanges bound the key's fields by minimum and maximum text values; KeyId names the
    /// key they belong to.
    /// </summary>
    public class CursorKey
    {
        public int KeyId { get; set; }

        public int KeySetLen { get; set; }

        public CursorKeyFieldRange[] KeyFieldRanges { get; set; }
    }

    public class CursorKeyFieldRange
    {
        public int FieldId { get; set; }

        public string MinValue { get; set; }

        public string MaxValue { get; set; }
    }

    /// <summary>Reads given records of several info areas at once.</summary>
    public interface IFavoritesCursor : IDisposable
    {
        int Flags { get; set; }

        FavoritesCursorInfoAreaSettings[] InfoAreas { get; set; }

        void Open();

        bool Fetch(FavoritesCursorResultRow row);

        void Close();
    }

    public class FavoritesCursorInfoAreaSettings
    {
        public int InfoAreaIndex { get; set; }

        public int[] FieldIds { get; set; }

        /// <summary>
        /// RecordIds lists the records of this info area to read, and SortFields orders them.
        /// </summary>
        public long[] RecordIds { get; set; }

        public SortField[] SortFields { get; set; }
    }

    public class FavoritesCursorResultRow
    {
        /// <summary>
        /// Holds one result per info area setting, each linked back through its InfoAreaSettings
        /// property.
        /// </summary>
        public FavoritesCursorInfoAreaResult[] InfoAreaResults { get; set; }
    }

    public class FavoritesCursorInfoAreaResult
    {
        public FavoritesCursorInfoAreaSettings InfoAreaSettings { get; set; }

        public long RecordId { get; set; }

        public string[] Values { get; set; }
    }

    /// <summary>Writes (creates, updates, deletes) one record, with its links, triggers and blob.</summary>
    public interface IWriteCursor : IDisposable
    {
        CursorFlags Flags { get; set; }

        CursorFlags2 Flags2 { get; set; }

        WriteCursorField[] Fields { get; set; }

        /// <summary>
        /// OldFields is carried alongside Fields as a second set of field id and value pairs.
        /// </summary>
        WriteCursorField[] OldFields { get; set; }

        LinkRecordReference[] LinkRecordReferences { get; set; }

        Message[] Messages { get; }

        /// <summary>
        /// Lists field ids the write was denied on by field rights.
        /// </summary>
        int[] FieldIdsThatAreDeniedByFieldRights { get; }

        void Open();

        /// <summary>Writes the record and returns its record id.</summary>
        long Write();

        void Close();

        void WriteBlob(Stream input);

        void WriteBlob(XmlReader input);

        void ClearBlob();

        PlausibilityCheckResult CheckPlausibility();

        PlausibilityCheckResult CheckPlausibility(int[] fieldIds);

        /// <summary>
        /// The trigger is named and run for the given access mode over the listed field ids; the
        /// result reports success, changed fields, changed records and messages.
        /// </summary>
        TriggerResult ExecuteTrigger(AccessMode accessMode, string triggerName, int[] fieldIds);

        ExecuteCalculationsResult ExecuteCalculations(int[] fieldIds);

        long Matchup();

        MatchupResponse[] ExternalMatchup();

        FindAddressResponseItem[] ExternalFindAddress();
    }

    public class WriteCursorField
    {
        public int FieldId { get; set; }

        public string Value { get; set; }
    }

    /// <summary>
    /// Same shape as WriteCursorField, but a separate type used for rights checks, matchup results
    /// and catalog maintenance input.
    /// </summary>
    public class FieldAndValue
    {
        public int FieldId { get; set; }

        public string Value { get; set; }
    }

    /// <summary>A record of an info area, addressed by the info area's (base) index.</summary>
    public class RecordReference
    {
        public int InfoAreaIndex { get; set; }

        public long RecordId { get; set; }

        /// <summary>
        /// Factory that sets both properties in one call.
        /// </summary>
        public static RecordReference Create(int infoAreaIndex, long recordId)
        {
            return new RecordReference { InfoAreaIndex = infoAreaIndex, RecordId = recordId };
        }

        public override string ToString()
        {
            // Writes index and record id with the invariant culture, so index 5 and record 12
            // always give "5:12" whatever the current culture.
            return string.Format(CultureInfo.InvariantCulture, "{0}:{1}", InfoAreaIndex, RecordId);
        }
    }

    /// <summary>A record that a written or read record is linked to, by the link id.</summary>
    public class LinkRecordReference : RecordReference
    {
        public int LinkId { get; set; }

        public static LinkRecordReference Create(int infoAreaIndex, long recordId, int linkId)
        {
            return new LinkRecordReference { InfoAreaIndex = infoAreaIndex, RecordId = recordId, LinkId = linkId };
        }

        public override string ToString()
        {
            // Appends "#linkId" to the base form, so index 5, record 12 and link 3 give "5:12#3".
            return string.Format(CultureInfo.InvariantCulture, "{0}#{1}", base.ToString(), LinkId);
        }
    }

    public class Message
    {
        public int InfoAreaIndex { get; set; }

        public int FieldId { get; set; }

        public MessageType MessageType { get; set; }

        public string Source { get; set; }

        public string Text { get; set; }
    }

    public class TriggerResult
    {
        public bool Success { get; set; }

        public WriteCursorField[] ChangedFields { get; set; }

        public ChangedTriggerRecord[] ChangedTriggerRecords { get; set; }

        public Message[] Messages { get; set; }
    }

    public class PlausibilityCheckResult : TriggerResult
    {
    }

    public class ExecuteCalculationsResult
    {
        public WriteCursorField[] ChangedFields { get; set; }
    }

    /// <summary>A record that a trigger or workflow changed, and how.</summary>
    public class ChangedTriggerRecord : RecordReference
    {
        public AccessMode AccessMode { get; set; }
    }

    public class MatchupResponse
    {
        public int InfoAreaIndex { get; set; }

        public long RecordId { get; set; }

        public int Score { get; set; }

        public string Text1 { get; set; }

        public string Text2 { get; set; }
    }

    public class FindAddressResponseItem
    {
        public int Score { get; set; }

        public FieldAndValue[] Fields { get; set; }

        public FieldAndValue[] BadFields { get; set; }
    }

    public class BlobInfo
    {
        public string FileName { get; set; }

        public string ContentType { get; set; }

        public long Length { get; set; }
    }

    public class ConditionalRight
    {
        public int FieldId { get; set; }

        public AccessType Reason { get; set; }

        public int ErrorCode { get; set; }

        public string Message { get; set; }

        public string FormatName { get; set; }
    }

    public class CheckConditionalRightsOptions
    {
        public CheckRightsFlags Flags { get; set; }
    }

    /// <summary>A record id of the engine: the station number and the sequence number in one 64-bit value.</summary>
    [Serializable]
    public struct StatSeqNo : IEquatable<StatSeqNo>
    {
        /// <summary>
        /// The high 32 bits hold the station number and the low 32 bits the sequence number.
        /// </summary>
        private readonly long _value;

        public StatSeqNo(long value)
        {
            _value = value;
        }

        /// <summary>
        /// The unchecked cast reinterprets the int as uint without sign extension, so seqNo -1
        /// becomes 0xFFFFFFFF and cannot spill into the station half.
        /// </summary>
        public StatSeqNo(int statNo, int seqNo)
            : this(statNo, unchecked((uint)seqNo))
        {
        }

        [CLSCompliant(false)]
        public StatSeqNo(int statNo, uint seqNo)
        {
            // Shifting the station into the top half and OR-ing the uint keeps both halves intact:
            // statNo 3 and seqNo 7 give 0x0000000300000007.
            _value = ((long)statNo << 32) | seqNo;
        }

        /// <summary>
        /// Value 0, which IsValid reports as invalid.
        /// </summary>
        public static readonly StatSeqNo Invalid = new StatSeqNo(0L);

        public int StatNo
        {
            // The arithmetic shift returns the top half with its sign, so a negative station
            // number comes back negative.
            get { return (int)(_value >> 32); }
        }

        public int SeqNo
        {
            // Masks the low half and reinterprets it as int, so a stored 0xFFFFFFFF reads back as
            // -1, matching what the int constructor took in.
            get { return unchecked((int)(_value & 0xFFFFFFFFL)); }
        }

        public bool IsValid
        {
            // Only a positive whole value counts as valid. Zero counts as invalid, and so does any
            // negative station number, since that sets the top bit. Station 0 with sequence 5
            // gives the value 5, which is valid.
            get { return _value > 0; }
        }

        public long ToInt64()
        {
            return _value;
        }

        /// <summary>Parses the form <see cref="ToString"/> writes: "statNo-seqNo".</summary>
        public static StatSeqNo Parse(string text)
        {
            // Null or empty text yields Invalid rather than an exception.
            if (string.IsNullOrEmpty(text))
            {
                return Invalid;
            }

            // Searching from index 1 skips a leading minus sign of a negative station number, so
            // "-2-5" splits at the second dash into -2 and 5.
            int separator = text.IndexOf('-', 1);
            if (separator < 0)
            {
                throw new FormatException(string.Format(CultureInfo.InvariantCulture, "'{0}' is not a valid StatSeqNo.", text));
            }

            // Both halves parse with the invariant culture, and a non-numeric or out-of-range half
            // makes int.Parse throw. Because "3--1" splits into 3 and -1, negative sequence
            // numbers written by ToString read back.
            return new StatSeqNo(
                int.Parse(text.Substring(0, separator), NumberStyles.Integer, CultureInfo.InvariantCulture),
                int.Parse(text.Substring(separator + 1), NumberStyles.Integer, CultureInfo.InvariantCulture));
        }

        public override string ToString()
        {
            // Writes both halves as signed ints, so statNo 3 and seqNo 7 give "3-7".
            return string.Format(CultureInfo.InvariantCulture, "{0}-{1}", StatNo, SeqNo);
        }

        public bool Equals(StatSeqNo other)
        {
            // Equality compares the whole 64-bit value, so both halves must match.
            return _value == other._value;
        }

        public override bool Equals(object obj)
        {
            return obj is StatSeqNo && Equals((StatSeqNo)obj);
        }

        public override int GetHashCode()
        {
            return _value.GetHashCode();
        }
    }
}
