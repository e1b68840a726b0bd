/*
 * Declares the contract of a user session, the classes that its methods take and return, and a
 * transaction contract. ISession hands out cursors, transactions and default values, and exposes
 * one property per business facet. DummyTransaction implements ITransaction with nothing but an
 * active flag. A new DummyTransaction counts as active, and any of Commit, Rollback, End or
 * Dispose turns the flag off; no other state changes.
 */
namespace update.Crm.Core.Contracts
{
    using System;
    using System.Collections.Generic;
    using System.Xml;
    using update.Lib.Contracts;

    /// <summary>
    /// A logged-in user session of the CRM core engine. All data access of the CRM layers goes through its
    /// cursors; its facets reach the data model, catalogs, formats, rights and the engine's business functions.
    /// A clone is a second session of the same user.
    /// </summary>
    public interface ISession : IDisposable, ICloneable
    {
        IApplication Application { get; }

        int SessionId { get; }

        void Login(UserLoginRequest request);

        void Logout();

        bool AssertLoggedIn();

        bool IsLoggedIn(string loginName, string password);

        void ChangePassword(string userName, string oldPassword, string newPassword);

        void Sleep(TimeSpan duration);

        void ReloadStationConfiguration();

        void Refresh(RefreshOptions options);

        LanguageCode Language { get; set; }

        /// <summary>
        /// Gives the session language as a number, alongside the LanguageCode form in Language.
        /// </summary>
        int LanguageNo { get; set; }

        int CatalogLanguage { get; }

        int BaseCurrency { get; set; }

        int RepId { get; }

        string RepName { get; }

        int RepGroupId { get; }

        string UserName { get; }

        string LoginName { get; }

        string AliasUserName { get; }

        char YesCharacter { get; }

        char NoCharacter { get; }

        ICalendar Calendar { get; }

        LocaleSettings GetLocaleSettings();

        void SetLocaleSettings(LocaleSettings localeSettings);

        string LoadString(int index);

        int GetBestTextLanguage(StatSeqNo key);

        /// <summary>The engine's text for an error code.</summary>
        string GetErrorMessage(int errorCode);

        IDataModel DataModel { get; }

        /// <summary>
        /// Info areas are addressed here by index, the same int that the default-value methods
        /// take.
        /// </summary>
        IReadCursor CreateReadCursor(int infoAreaIndex);

        IReadCursorMD CreateReadCursorMD();

        /// <summary>
        /// Unlike a read cursor, a write cursor also takes a record id, passed as
        /// feContactRecordId.
        /// </summary>
        IWriteCursor CreateWriteCursor(int infoAreaIndex, long feContactRecordId);

        IFavoritesCursor CreateFavoritesCursor();

        bool IsTransactionActive { get; }

        /// <summary>
        /// The caller owns the returned transaction and should end or dispose it, for example in a
        /// using block, so that an exception does not leave it active.
        /// </summary>
        ITransaction BeginTransaction(TransactionFlags flags);

        /// <summary>
        /// Across the four overloads, an optional defaults name is combined with an optional record
        /// id and link references. The encodeCatalogValues flag is passed in every overload.
        /// </summary>
        FieldAndValue[] GetDefaultValues(int infoAreaIndex, bool encodeCatalogValues);

        FieldAndValue[] GetDefaultValues(string name, int infoAreaIndex, bool encodeCatalogValues);

        FieldAndValue[] GetDefaultValues(int infoAreaIndex, long recordId, LinkRecordReference[] links, bool encodeCatalogValues);

        FieldAndValue[] GetDefaultValues(string name, int infoAreaIndex, long recordId, LinkRecordReference[] links, bool encodeCatalogValues);

        /// <summary>
        /// catalogValuesAreText tells the engine how the catalog values in the given array are
        /// written. ResetDefaultValues takes only the info area index.
        /// </summary>
        void SetDefaultValues(int infoAreaIndex, FieldAndValue[] values, bool catalogValuesAreText);

        void ResetDefaultValues(int infoAreaIndex);

        FieldAndValue[] GetTriggerDefaultValues(int infoAreaIndex);

        RecordReference CopyRecord(RecordReference source, int destinationInfoAreaIndex, CopyRecordOptions options);

        RecordReference GetGenericLinkedRecord(RecordReference record);

        RecordIdKeyValues GetRecordIdKeyValues(int infoAreaIndex, long recordId);

        string GetRecordReferenceString(int infoAreaIndex, long recordId);

        IRecordMerge CreateRecordMerge(RecordMergeOptions options);

        void ComputeData(ComputeDataType computationType, RecordReference record);

        string EvaluateFilterExpression(int infoAreaIndex, int fieldId, string expression);

        VariableValue GetVariableValue(string name);

        IDictionary<string, VariableValue> GetVariableValues(GetVariableValuesOptions options);

        SalesRep[] GetSalesReps();

        SalesRep GetSalesRep(int repId);

        SalesRep[] GetGroupMembers(int repGroupId, GetSalesRepsMask mask);

        int[] GetGroupsForMember(int repId);

        BatchOperationResponse BatchUpdate(BatchUpdateRequest request);

        BatchOperationResponse BatchDelete(BatchUpdateRequest request);

        void GenerateLicenseReport(LicenseReportOptions options, XmlWriter writer);

        ICatalogs Catalogs { get; }

        IConfiguration Configuration { get; }

        IFormats Formats { get; }

        IDocuments Documents { get; }

        ISecurity Security { get; }

        IProcessesAndRoles ProcessesAndRoles { get; }

        ITracking Tracking { get; }

        IRecordHistory RecordHistory { get; }

        IWorkflows Workflows { get; }

        IGeocoding Geocoding { get; }

        IImportExport ImportExport { get; }

        IReports Reports { get; }

        ICampaignManagement CampaignManagement { get; }

        ISelections Selections { get; }

        IEnterpriseStructures EnterpriseStructures { get; }

        IEventManagement EventManagement { get; }

        IStockManagement StockManagement { get; }

        ITicket Ticket { get; }

        ITelephone Telephone { get; }

        IServiceManagement ServiceManagement { get; }

        IAccountManagement AccountManagement { get; }

        ISales Sales { get; }

        ICollaboration Collaboration { get; }

        IQueries Queries { get; }

        ISmartClient SmartClient { get; }
    }

    /// <summary>What <see cref="ISession.Refresh"/> reloads.</summary>
    public class RefreshOptions
    {
        /// <summary>
        /// Every flag starts false, so a new RefreshOptions requests nothing until at least one
        /// flag is set.
        /// </summary>
        public bool All { get; set; }

        public bool Catalogs { get; set; }

        public bool Variables { get; set; }

        public bool Formats { get; set; }
    }

    public class VariableValue
    {
        /// <summary>
        /// The value is always carried as a string, and DataType tells how it is to be read.
        /// </summary>
        public string Value { get; set; }

        public FieldDataType DataType { get; set; }

        /// <summary>For a catalog variable: the catalog and the value's numeric code.</summary>
        public int CatNo { get; set; }

        /// <summary>
        /// Holds a catalog value's numeric code, alongside CatNo, which names the catalog.
        /// </summary>
        public int CatNumericValue { get; set; }
    }

    public class GetVariableValuesOptions
    {
        /// <summary>
        /// Leaves NamePrefix null.
        /// </summary>
        public GetVariableValuesOptions()
        {
        }

        /// <param name="namePrefix">Only variables whose name starts with it.</param>
        public GetVariableValuesOptions(string namePrefix)
        {
            NamePrefix = namePrefix;
        }

        public string NamePrefix { get; set; }
    }

    /// <summary>The key field values that identify a record.</summary>
    public class RecordIdKeyValues
    {
        public FieldAndValue[] Values { get; set; }
    }

    public class SalesRep
    {
        /// <summary>
        /// Groups lists the rep's group ids, while MainGroupId names a single group on its own.
        /// </summary>
        public int Id { get; set; }

        public string Name { get; set; }

        public SalesRepType Type { get; set; }

        public int TenantId { get; set; }

        public bool Inactive { get; set; }

        public bool Internal { get; set; }

        public bool NoAccess { get; set; }

        public int MainGroupId { get; set; }

        public int[] Groups { get; set; }

        public int LeaderId { get; set; }

        public int DeputyId { get; set; }
    }

    public class LicenseReportOptions
    {
        /// <summary>
        /// Asks for user names to be left out of the written report when set.
        /// </summary>
        public bool AnonymizeUserNames { get; set; }
    }
}

namespace update.Crm.Core.Contracts
{
    using System;

    /// <summary>A database transaction of a session. Disposing an active transaction rolls it back.</summary>
    public interface ITransaction : IDisposable
    {
        bool IsActive { get; }

        void Commit();

        void Rollback();

        /// <summary>Commits or rolls back.</summary>
        void End(bool commit);
    }

    /// <summary>A transaction that wraps nothing: it only tracks whether it has ended.</summary>
    public sealed class DummyTransaction : ITransaction
    {
        /// <summary>
        /// Starts true, so a new instance is active before any call.
        /// </summary>
        private bool _isActive = true;

        public bool IsActive
        {
            get { return _isActive; }
        }

        public void Commit()
        {
            // Commit and Rollback both go through End, which does not read its argument, so both
            // end the transaction in the same way.
            End(true);
        }

        public void Rollback()
        {
            End(false);
        }

        public void End(bool commit)
        {
            // A repeated call leaves the flag false, so ending twice has no effect.
            _isActive = false;
        }

        public void Dispose()
        {
            // Disposing after Commit or Rollback changes nothing, because the flag is already
            // false.
            _isActive = false;
        }
    }
}
