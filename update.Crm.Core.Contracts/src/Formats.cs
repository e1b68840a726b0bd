/*
 * Declares service contracts and plain data carriers for stored XML formats, document locks, the
 * system lock table with its active users, record change history and record merging. The
 * interfaces keep no state of their own. Each one takes or returns the option and result classes
 * declared beside it, such as FormatFindOptions in and FormatResultRow out, or NewSystemLock in
 * and a long back from SetLock. Formats and templates are written into a Stream the caller
 * supplies, and records are addressed by long ids or RecordReference values.
 */
namespace update.Crm.Core.Contracts
{
    using System;
    using System.Collections.Generic;
    using System.IO;

    /// <summary>Stored XML formats (saved queries, layouts, templates), found by type, name and scope.</summary>
    public interface IFormats
    {
        /// <summary>
        /// Reads all of its criteria from one FormatFindOptions object and returns the matches at
        /// once as an array of FormatResultRow.
        /// </summary>
        FormatResultRow[] Find(FormatFindOptions options);

        /// <summary>Writes the format's XML (UTF-16) to the stream.</summary>
        void Read(long recordId, Stream output, FormatReadOptions options);

        /// <summary>Writes the template of a format type (UTF-16) to the stream.</summary>
        void ReadTemplate(int formatType, Stream output);

        /// <summary>
        /// Create and Update both take the whole format as one XML string and return a long, the
        /// same type that Read and the copy methods take as recordId; newFormat is an out flag, so
        /// every caller must supply a variable for it.
        /// </summary>
        long Create(string xml, out bool newFormat);

        /// <summary>
        /// The bypassPrivateCheck argument mirrors FormatReadOptions.BypassPrivateCheck: for writes
        /// it is passed directly, for reads through the options object.
        /// </summary>
        long Update(long recordId, string xml, out bool newFormat, bool bypassPrivateCheck);

        /// <summary>
        /// CreateCopy and GetCopy both take a format's record id and return a long; IsCopy,
        /// IsOriginal and IsCopyingAllowed let a caller test a record before calling them or
        /// DeleteCopy.
        /// </summary>
        long CreateCopy(long recordId);

        long GetCopy(long recordId);

        void DeleteCopy(long recordId);

        bool IsCopy(long recordId);

        bool IsOriginal(long recordId);

        bool IsCopyingAllowed(long recordId);
    }

    public class FormatFindOptions
    {
        /// <summary>
        /// FormatType is a plain int here and also in FormatResultRow and ReadTemplate, so the same
        /// number is used to filter, to report and to fetch a template.
        /// </summary>
        public int FormatType { get; set; }

        public FormatScope FormatScope { get; set; }

        public string UserName { get; set; }

        /// <summary>
        /// An int array, so it is null unless the caller sets it.
        /// </summary>
        public int[] FieldIds { get; set; }

        /// <summary>A filter on the formats' names; null for all.</summary>
        public string Filter { get; set; }

        /// <summary>
        /// An int property, so it is 0 when the caller does not set it.
        /// </summary>
        public int MaxResults { get; set; }
    }

    public class FormatResultRow
    {
        public long RecordId { get; set; }

        public string FormatName { get; set; }

        public int FormatType { get; set; }

        /// <summary>
        /// Every value arrives as a string, whatever the field's type.
        /// </summary>
        public string[] FieldValues { get; set; }
    }

    /// <summary>
    /// All three flags are bools and default to false, so a new FormatReadOptions turns none of
    /// them on.
    /// </summary>
    public class FormatReadOptions
    {
        public bool UseCoreFieldIds { get; set; }

        public bool PrintXml { get; set; }

        public bool BypassPrivateCheck { get; set; }
    }

    /// <summary>Document blobs: locks on documents.</summary>
    public interface IDocuments
    {
        /// <summary>
        /// Locking and unlocking take the same RecordReference; IsDocumentLocked reports a lock as
        /// a ProcessTrackingEntry, with the user and machine that hold it.
        /// </summary>
        void LockDocument(RecordReference document);

        void UnLockDocument(RecordReference document);

        /// <summary>The lock on the document, or null when it is not locked.</summary>
        ProcessTrackingEntry IsDocumentLocked(RecordReference document);
    }

    public class DocumentInfo
    {
        public string DocumentKey { get; set; }

        public string DocumentName { get; set; }

        public string DocumentClass { get; set; }

        public string ContentType { get; set; }

        /// <summary>
        /// A long, so the size can go beyond the int range.
        /// </summary>
        public long SizeInBytes { get; set; }

        public string Keyword { get; set; }

        public DateTime LastModified { get; set; }
    }

    public class ReadDocumentOptions
    {
    }

    public class StoreDocumentOptions
    {
        public string ContentType { get; set; }

        /// <summary>
        /// A reference type, so it is null unless set.
        /// </summary>
        public CertificateReference EncryptionCertificate { get; set; }
    }

    /// <summary>A certificate in a certificate store, found by the value of the given type.</summary>
    public class CertificateReference
    {
        public string Store { get; set; }

        public CertificateValueType ValueType { get; set; }

        public string Value { get; set; }
    }

    /// <summary>An entry of the process tracking (e.g. a document lock).</summary>
    public class ProcessTrackingEntry
    {
        /// <summary>
        /// Holds both the application User and the Windows account and computer, so an entry can be
        /// traced to a login and to a machine.
        /// </summary>
        public long RecordId { get; set; }

        public string User { get; set; }

        public string Text { get; set; }

        public int ProcessType { get; set; }

        public DateTime DateTimeCreated { get; set; }

        public string WindowsUserName { get; set; }

        public string WindowsComputerName { get; set; }
    }

    /// <summary>The system lock table and tracking of active users.</summary>
    public interface ITracking
    {
        bool IsLocked { get; }

        /// <summary>
        /// GetCurrentLock and GetPendingLock both return a SystemLock, so the current lock and the
        /// pending lock are read through separate calls.
        /// </summary>
        SystemLock GetCurrentLock();

        SystemLock GetPendingLock();

        TrackingInfo GetTrackingInfo();

        /// <summary>
        /// This overload builds a lock from NewSystemLock and returns a long, the type taken by
        /// SetLock(long) and ReleaseLock(long).
        /// </summary>
        long SetLock(NewSystemLock options);

        void SetLock(long recordId);

        /// <summary>
        /// ReleaseLock without an argument needs no record id, while the overload below targets one
        /// record.
        /// </summary>
        void ReleaseLock();

        void ReleaseLock(long recordId);

        int Cleanup();
    }

    public class SystemLock
    {
        public string Text { get; set; }

        public int[] RepIds { get; set; }

        /// <summary>
        /// A read lock gives its time as a relative TimeSpan, while NewSystemLock takes an absolute
        /// Start.
        /// </summary>
        public TimeSpan DueIn { get; set; }
    }

    public class NewSystemLock
    {
        public string Text { get; set; }

        public int[] RepIds { get; set; }

        public DateTime Start { get; set; }
    }

    public class TrackingInfo
    {
        public ActiveUser[] ActiveUsers { get; set; }
    }

    public class ActiveUser
    {
        public string RepName { get; set; }

        public string ModuleName { get; set; }

        public int NumberOfLogins { get; set; }

        /// <summary>
        /// Reported for each user next to the login count and the Windows account.
        /// </summary>
        public bool IgnoreSystemLock { get; set; }

        public string WindowsUserName { get; set; }

        public string WindowsComputerName { get; set; }
    }

    /// <summary>The change history of records.</summary>
    public interface IRecordHistory
    {
        /// <summary>
        /// Addresses the record by a numeric info area index and a record id, unlike
        /// RecordMergeOptions, which uses a string InfoAreaId.
        /// </summary>
        RecordHistoryItem[] Get(int infoAreaIndex, long recordId);
    }

    public class RecordHistoryItem
    {
        public DateTime Date { get; set; }

        public string User { get; set; }

        public int FieldId { get; set; }

        public string OldValue { get; set; }

        public string NewValue { get; set; }
    }

    /// <summary>Merges two records and their child records.</summary>
    public interface IRecordMerge
    {
        /// <summary>
        /// Takes no argument and returns every conflict as a RecordMergeConflict, each carrying its
        /// per-field differences in Fields.
        /// </summary>
        RecordMergeConflict[] GetConflicts();
    }

    public class RecordMergeOptions
    {
        public string InfoAreaId { get; set; }

        public long SourceRecordId { get; set; }

        public long DestinationRecordId { get; set; }
    }

    /// <summary>
    /// A conflict names the parent and child info areas joined by LinkId, and three record ids:
    /// source, destination and MatchupRecordId.
    /// </summary>
    public class RecordMergeConflict
    {
        public string ParentInfoAreaId { get; set; }

        public string ChildInfoAreaId { get; set; }

        public int LinkId { get; set; }

        public long SourceRecordId { get; set; }

        public long DestinationRecordId { get; set; }

        public long MatchupRecordId { get; set; }

        public int ConflictType { get; set; }

        public RecordMergeConflictField[] Fields { get; set; }
    }

    /// <summary>
    /// Each field pairs the value on both sides with its last-modified time, so a caller can
    /// compare both the values and their dates.
    /// </summary>
    public class RecordMergeConflictField
    {
        public int FieldId { get; set; }

        public string SourceValue { get; set; }

        public DateTime SourceLastModified { get; set; }

        public string DestinationValue { get; set; }

        public DateTime DestinationLastModified { get; set; }
    }

    /// <summary>
    /// Recursive defaults to false, and PartnerRoleRecordIds is null unless the caller sets it.
    /// </summary>
    public class CopyRecordOptions
    {
        public bool Recursive { get; set; }

        public IList<long> PartnerRoleRecordIds { get; set; }
    }
}
