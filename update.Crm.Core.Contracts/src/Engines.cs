/*
 * Declares the contracts through which callers hand work to the CRM engine: one interface per area
 * (workflows, geocoding, import and export, reports, campaigns, selections, telephone, listings,
 * charges, bulk discounts and others), plus the request, option and result classes those
 * interfaces take and return. Every type is either an interface or a plain property bag, so
 * nothing here checks values or runs logic. Requests derived from OnBehalfOfRequest carry the rep
 * to act for, while a few calls take that id as a parameter instead or carry none at all.
 * Long-running work is handed back as jobs from the Create...Job methods, and the factory
 * interfaces return per-record IListing, ICharge and IBulkDiscount objects whose getters are then
 * called.
 */
namespace update.Crm.Core.Contracts
{
    using System;
    using System.Collections.Generic;
    using update.Lib.Contracts.Jobs;

    /// <summary>A request the engine runs on behalf of a rep (0 for the session's own rep).</summary>
    public abstract class OnBehalfOfRequest
    {
        /// <summary>
        /// A plain int starts at 0, so a request that never sets this runs for the session's own
        /// rep; every class below that derives from OnBehalfOfRequest inherits it.
        /// </summary>
        public int OnBehalfOfRepId { get; set; }
    }

    /// <summary>
    /// There are two ways to run a workflow. The Execute overloads hand the result back as their
    /// return value, while CreateJob wraps the same request in a job typed to yield an
    /// ExecuteWorkflowResult.
    /// </summary>
    public interface IWorkflows
    {
        /// <summary>
        /// This overload is keyed by a single long record id, so Format, Records, Parameters and
        /// Flags cannot be supplied through it.
        /// </summary>
        ExecuteWorkflowResult Execute(long todoRecordId);

        ExecuteWorkflowResult Execute(ExecuteWorkflowRequest request);

        IJob<ExecuteWorkflowResult> CreateJob(ExecuteWorkflowRequest request);
    }

    /// <summary>
    /// It does not derive from OnBehalfOfRequest, so a workflow request carries no rep to act for.
    /// </summary>
    public class ExecuteWorkflowRequest
    {
        /// <summary>The name of the workflow format.</summary>
        public string Format { get; set; }

        public RecordReference[] Records { get; set; }

        /// <summary>
        /// Each parameter has an Id, a Name and an array of Values, so one parameter can carry
        /// several values. The result returns parameters in the same ExecuteParameter shape.
        /// </summary>
        public ExecuteParameter[] Parameters { get; set; }

        /// <summary>
        /// ExecuteFlag declares no members, so this property stays at its default 0 unless a value
        /// is cast from an int.
        /// </summary>
        public ExecuteFlag Flags { get; set; }
    }

    public class ExecuteWorkflowResult
    {
        public IList<ChangedTriggerRecord> ChangedRecords { get; set; }

        public IList<Message> Messages { get; set; }

        public IList<ExecuteParameter> Parameters { get; set; }
    }

    public class ExecuteParameter
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public string[] Values { get; set; }
    }

    public interface IGeocoding
    {
        /// <summary>
        /// Both methods return an untyped IJob, so the signature gives the caller no result type.
        /// </summary>
        IJob CreateGeocodingJob(GeocodingOptions options);

        IJob CreateGeorecodingJob(GeorecodingOptions options);
    }

    /// <summary>
    /// It declares no properties, so every geocoding job is created from the same empty option
    /// object.
    /// </summary>
    public class GeocodingOptions
    {
    }

    public class GeorecodingOptions
    {
        public int Precision { get; set; }

        /// <summary>
        /// The property shares its name with its type System.TimeSpan, which C# permits; outside
        /// the class it reads as options.TimeSpan.
        /// </summary>
        public TimeSpan TimeSpan { get; set; }
    }

    /// <summary>
    /// Unlike IWorkflows.CreateJob, these return untyped jobs, so the result type is known only
    /// from the member comments below, not from the signature.
    /// </summary>
    public interface IImportExport
    {
        /// <summary>A job whose result is <see cref="ImportExportResults"/>.</summary>
        IJob CreateImportJob(JobImportOptions options);

        /// <summary>A job whose result is <see cref="ImportExportResults"/>.</summary>
        IJob CreateExportJob(JobExportOptions options);
    }

    public class JobImportOptions : OnBehalfOfRequest
    {
        public string FormatName { get; set; }

        public string FileName { get; set; }

        /// <summary>
        /// It is nullable, unlike ImportOptions.CreateProtocol, so a job request can leave the
        /// choice unset as null instead of forcing true or false.
        /// </summary>
        public bool? CreateProtocol { get; set; }
    }

    public class JobExportOptions : OnBehalfOfRequest
    {
        public string FormatName { get; set; }

        public string FileName { get; set; }
    }

    public class ImportExportResults
    {
        public int Code { get; set; }

        public string Summary { get; set; }

        /// <summary>The protocol record, if one was written.</summary>
        public RecordReference ComProtocol { get; set; }
    }

    /// <summary>
    /// These are options for an import outside the job interface. Compared with JobImportOptions
    /// they have no format name and no rep, but they add an event handler, and CreateProtocol is a
    /// plain bool that defaults to false.
    /// </summary>
    public class ImportOptions
    {
        public string FileName { get; set; }

        public bool CreateProtocol { get; set; }

        /// <summary>
        /// The delegate is a typed EventHandler, so a subscriber gets ImportEventArgs carrying an
        /// InfoAreaIndex and a State made of ImportAction flags. Null means no subscriber is set.
        /// </summary>
        public EventHandler<ImportEventArgs> Handler { get; set; }
    }

    public class ImportTestOptions : ImportOptions
    {
        /// <summary>
        /// It inherits FileName, CreateProtocol and Handler, so a test run is configured like a
        /// normal import plus this row limit.
        /// </summary>
        public int MaxRows { get; set; }
    }

    public class ImportEventArgs : EventArgs
    {
        /// <summary>
        /// Because the enum is [Flags], several outcomes combine in one State. For example, New |
        /// Matchups is 0x1 | 0x8 = 0x9, and (State &amp; ImportAction.Updated) != 0 tests a single
        /// bit. None (0) is the value with no bit set.
        /// </summary>
        [Flags]
        public enum ImportAction
        {
            None = 0,
            New = 0x1,
            Updated = 0x2,
            Deleted = 0x4,
            Matchups = 0x8,
            Similar = 0x10,
            False = 0x20
        }

        public int InfoAreaIndex { get; set; }

        public ImportAction State { get; set; }
    }

    public class ImportTestResult
    {
        /// <summary>
        /// EOF and Rows are separate properties, so the end of input is read from EOF rather than
        /// from the number of rows.
        /// </summary>
        public bool EOF { get; set; }

        public ImportTestResultRow[] Rows { get; set; }
    }

    public class ImportTestResultRow
    {
        public int No { get; set; }

        /// <summary>
        /// Error exists both on the row and on each of its cells, so row-level and cell-level
        /// errors are reported separately.
        /// </summary>
        public int Error { get; set; }

        public ImportTestResultCell[] Cells { get; set; }
    }

    public class ImportTestResultCell
    {
        public int Error { get; set; }

        public int FieldId { get; set; }

        public string InfoAreaId { get; set; }

        /// <summary>
        /// RawValue and Value are both strings, kept side by side for each cell together with the
        /// FieldId and InfoAreaId the cell belongs to.
        /// </summary>
        public string RawValue { get; set; }

        public string Value { get; set; }
    }

    /// <summary>
    /// These are plain export options without a rep, unlike JobExportOptions, which adds
    /// OnBehalfOfRepId through OnBehalfOfRequest.
    /// </summary>
    public class ExportOptions
    {
        public string FormatName { get; set; }

        public string FileName { get; set; }
    }

    /// <summary>
    /// Execute runs one report and returns its output. ExecuteBatch takes a list of report items
    /// and returns only a success flag and a summary, with no output data.
    /// </summary>
    public interface IReports
    {
        ExecuteReportResult Execute(ExecuteReportRequest request);

        ExecuteReportBatchResponse ExecuteBatch(ExecuteReportBatchRequest request);
    }

    /// <summary>Runs a stored report format over the given records.</summary>
    public class ExecuteReportRequest
    {
        public string FormatName { get; set; }

        /// <summary>
        /// FormatScope.Any is 0, so a request that leaves this unset asks for Any.
        /// </summary>
        public FormatScope FormatScope { get; set; }

        public RecordReference[] Records { get; set; }

        /// <summary>Output up to this many bytes comes back in memory, larger output in <see cref="OutputFilename"/>.</summary>
        public int MemoryThreshold { get; set; }

        /// <summary>
        /// This is the target file for output above MemoryThreshold. The result's OutputFilename
        /// then shows which of the two places was used.
        /// </summary>
        public string OutputFilename { get; set; }
    }

    public class ExecuteReportResult
    {
        /// <summary>The file the output was written to, or null when it is in <see cref="OutputData"/>.</summary>
        public string OutputFilename { get; set; }

        /// <summary>
        /// Read this when OutputFilename is null. With MemoryThreshold set to 1000, an 800-byte
        /// report comes back here, while a 1500-byte report goes to the file instead.
        /// </summary>
        public byte[] OutputData { get; set; }

        /// <summary>The transformations the report format asks to apply to the output.</summary>
        public ReportTransformation[] Transformations { get; set; }
    }

    public class ReportTransformation
    {
        public string Name { get; set; }

        /// <summary>
        /// It tells how Name is to be read, as FileName or as UpdateDocumentUid. FileName is 0, so
        /// an unset NameType reads Name as a file name.
        /// </summary>
        public StorageNameType NameType { get; set; }

        public IDictionary<string, string> Parameters { get; set; }
    }

    /// <summary>What the name of a stored file is.</summary>
    public enum StorageNameType
    {
        FileName,
        UpdateDocumentUid
    }

    /// <summary>
    /// The request carries several report items plus one optional Link record shared by all of
    /// them, and the rep to act for.
    /// </summary>
    public class ExecuteReportBatchRequest : OnBehalfOfRequest
    {
        public IList<ExecuteReportBatchRequestItem> Reports { get; set; }

        /// <summary>The record the reports are linked to, or null.</summary>
        public RecordReference Link { get; set; }
    }

    public class ExecuteReportBatchRequestItem
    {
        public string FormatName { get; set; }

        public bool SaveAsDocument { get; set; }

        /// <summary>
        /// Each item carries its own SaveAsDocument and CreateLink switches, while the Link target
        /// is set once on the batch request, so items in one batch can differ in whether they link.
        /// </summary>
        public bool CreateLink { get; set; }

        public string DocClassExternalKey { get; set; }

        public string Keyword { get; set; }
    }

    public class ExecuteReportBatchResponse
    {
        public bool Success { get; set; }

        public string Summary { get; set; }
    }

    /// <summary>
    /// The query and default values arrive as XML strings, not as parsed objects, so nothing in
    /// this type validates them. The rep comes from OnBehalfOfRequest.
    /// </summary>
    public class BatchUpdateRequest : OnBehalfOfRequest
    {
        public string InfoAreaId { get; set; }

        public string QueryFormatXml { get; set; }

        public string DefaultValuesFormatXml { get; set; }

        public string LogFileName { get; set; }

        /// <summary>Deletes without writing communication (synchronization) records.</summary>
        public bool NoCommunication { get; set; }
    }

    public class BatchOperationResponse
    {
        public string Summary { get; set; }
    }

    /// <summary>
    /// Each method takes a request holding one long record id plus the inherited rep, and returns
    /// nothing.
    /// </summary>
    public interface ICampaignManagement
    {
        void CalculateCampaign(CalculateCampaignRequest request);

        void CalculateActivity(CalculateActivityRequest request);

        void ExecuteActivity(ExecuteActivityRequest request);
    }

    public class CalculateCampaignRequest : OnBehalfOfRequest
    {
        public long RecordId { get; set; }
    }

    public class CalculateActivityRequest : OnBehalfOfRequest
    {
        public long RecordId { get; set; }
    }

    public class ExecuteActivityRequest : OnBehalfOfRequest
    {
        public long RecordId { get; set; }
    }

    public interface ISelections
    {
        /// <summary>
        /// Unlike the request classes, both Execute overloads take the rep id as a parameter. One
        /// identifies the selection by a long record id, the other by an external key string.
        /// </summary>
        void Execute(long recordId, int onBehalfOfRepId);

        void Execute(string externalKey, int onBehalfOfRepId);

        void ExecuteAuto(ExecuteAutoSelectionRequest request);
    }

    public class ExecuteAutoSelectionRequest : OnBehalfOfRequest
    {
        /// <summary>
        /// A string array, so one automatic run can name several info areas.
        /// </summary>
        public string[] InfoAreaIds { get; set; }
    }

    public interface IEnterpriseStructures
    {
        EnterpriseStructuresResponse Execute(EnterpriseStructuresRequest request);
    }

    public class EnterpriseStructuresRequest : OnBehalfOfRequest
    {
        /// <summary>
        /// The four switches are independent bools. Each defaults to false, and any combination can
        /// be set.
        /// </summary>
        public bool ArticleStructure { get; set; }

        public bool Force { get; set; }

        public bool HighLevelUpdate { get; set; }

        public bool Timestamp { get; set; }
    }

    public class EnterpriseStructuresResponse
    {
        public bool Result { get; set; }
    }

    public interface IEventManagement
    {
        /// <summary>
        /// Both calculations share CalculateEventRequest, so they take the same Start date and rep.
        /// </summary>
        void CalculateEvaluationOfAccommodation(CalculateEventRequest request);

        void CalculateEvaluationOfTopic(CalculateEventRequest request);
    }

    public class CalculateEventRequest : OnBehalfOfRequest
    {
        public DateTime Start { get; set; }
    }

    public interface IStockManagement
    {
        void UpdateInventory(UpdateInventoryRequest request);
    }

    public class UpdateInventoryRequest : OnBehalfOfRequest
    {
        public long FormatRecordId { get; set; }

        public DateTime From { get; set; }

        public DateTime To { get; set; }

        /// <summary>
        /// The request carries two rep ids: the inherited OnBehalfOfRepId and this RepId of its
        /// own. They are separate properties and nothing here ties them together, and From and To
        /// are not checked against each other.
        /// </summary>
        public int RepId { get; set; }

        public string Text { get; set; }
    }

    public interface ITicket
    {
        void GenerateRootTicket(ExecuteTicketComputeRequest request);
    }

    public class ExecuteTicketComputeRequest : OnBehalfOfRequest
    {
        public string InfoAreaId { get; set; }
    }

    public interface ITelephone
    {
        /// <summary>
        /// GenerateTelEmail takes and returns nothing, and GetStandardProfileXml returns a string.
        /// Only Find works with a request and response pair.
        /// </summary>
        void GenerateTelEmail();

        string GetStandardProfileXml();

        TelephoneFindResponse Find(TelephoneFindRequest request);
    }

    public class TelephoneFindRequest
    {
        /// <summary>
        /// TelephoneFindType.Phone is 0, so a request that leaves FindType unset searches as Phone.
        /// </summary>
        public TelephoneFindType FindType { get; set; }

        public string SearchFor { get; set; }

        public bool EnableFuzzySearch { get; set; }
    }

    public class TelephoneFindResponse
    {
        public RecordReference[] Matches { get; set; }

        public bool SimilarResults { get; set; }
    }

    public interface IServiceManagement
    {
        void CalculateSupportCosts(CalculateSupportCostsRequest request);
    }

    public class CalculateSupportCostsRequest : OnBehalfOfRequest
    {
        /// <summary>
        /// The company is identified by a long record id, and the period is a From and To pair.
        /// Nothing in this type orders or validates the two dates, and Currency is a plain int.
        /// </summary>
        public long CompanyRecordId { get; set; }

        public DateTime From { get; set; }

        public DateTime To { get; set; }

        public int Currency { get; set; }
    }

    public interface IAccountManagement
    {
        void UpdateRepHierarchy();
    }

    public class RelationshipTreeRequest
    {
        /// <summary>
        /// The request does not derive from OnBehalfOfRequest. Flags combine RelationshipOnly (0x1)
        /// and Reciprocal (0x2), so both together give 0x3, and the three filters are plain
        /// strings.
        /// </summary>
        public RelationshipTreeMask Flags { get; set; }

        public string CompanyFilter { get; set; }

        public string PersonFilter { get; set; }

        public string RelationFilter { get; set; }

        public int MaxRecursionDepth { get; set; }
    }

    /// <summary>Passes requests of the smart client (desktop client) through to the engine.</summary>
    public interface ISmartClient
    {
        /// <summary>
        /// The call takes a byte array in and returns a byte array. RequestCode declares no
        /// members, so every code is cast from an integer.
        /// </summary>
        byte[] Request(RequestCode code, byte[] inputData);
    }

    public enum RequestCode
    {
    }

    public interface ISales
    {
        void AttachSalesGroups();

        void UpdateTerritoryManagement(UpdateTerritoryManagementRequest request);
    }

    public class UpdateTerritoryManagementRequest : OnBehalfOfRequest
    {
        public string[] InfoAreaIds { get; set; }
    }

    public interface ICollaboration
    {
        /// <summary>
        /// BuildCalendarsOptions carries the rep, while UpdateEscalationRequest does not derive
        /// from OnBehalfOfRequest and carries only a Timeout.
        /// </summary>
        void BuildCalendars(BuildCalendarsOptions options);

        void UpdateEscalations(UpdateEscalationRequest request);
    }

    public class BuildCalendarsOptions : OnBehalfOfRequest
    {
        public DateTime From { get; set; }

        public DateTime To { get; set; }

        /// <summary>
        /// An IList of int calendar ids; the type itself allows null or an empty list.
        /// </summary>
        public IList<int> CalendarIds { get; set; }
    }

    public class UpdateEscalationRequest
    {
        public TimeSpan Timeout { get; set; }
    }

    public interface IQueries
    {
        /// <summary>Exports the query's result to a file; the file's full path.</summary>
        string ExportToFile(ExportQueryToFileRequest request);

        /// <summary>Stores the query's result as a snapshot; the snapshot's record id.</summary>
        long CreateSnapshot(CreateQueryResultSnapshotRequest request);
    }

    /// <summary>
    /// Both query requests send the query as an XML string with a MaxRows limit. Export adds a Name
    /// and a ContentType, while the snapshot request adds its own name and an IsPrivate flag.
    /// </summary>
    public class ExportQueryToFileRequest : OnBehalfOfRequest
    {
        public string QueryXml { get; set; }

        public int MaxRows { get; set; }

        public string Name { get; set; }

        public string ContentType { get; set; }
    }

    public class CreateQueryResultSnapshotRequest : OnBehalfOfRequest
    {
        public string QueryXml { get; set; }

        public string SnapshotName { get; set; }

        public int MaxRows { get; set; }

        public bool IsPrivate { get; set; }
    }

    /// <summary>Listings (product listings of companies); implemented by a session that supports them.</summary>
    public interface IListingFactory
    {
        /// <summary>
        /// It takes an info area index and a record id and returns an IListing. On that object,
        /// GetListingTree gives the root node and GetListingProducts expands a given node into a
        /// products node.
        /// </summary>
        IListing CreateListing(int infoAreaIndex, long recordId);
    }

    public interface IListing
    {
        ListingTreeNode GetListingTree();

        ListingProductsTreeNode GetListingProducts(ListingTreeNode node);
    }

    public class ListingTreeNode
    {
        public long RecordId { get; set; }

        public string CompanyName { get; set; }

        /// <summary>
        /// Children are links, not nodes, so every edge carries a LinkCatalogId and a LinkName next
        /// to the child node.
        /// </summary>
        public ListingTreeLink[] Children { get; set; }
    }

    /// <summary>A node of the products of a listing; its children are again products nodes.</summary>
    public class ListingProductsTreeNode : ListingTreeNode
    {
        /// <summary>
        /// The subclass adds an info area index and an array of record ids to the base node. It can
        /// stand wherever a ListingTreeNode is expected, including ListingTreeLink.Child, so
        /// readers must type-check the node to reach these fields.
        /// </summary>
        public int InfoAreaIndex { get; set; }

        public long[] RecordIds { get; set; }
    }

    /// <summary>The link from a listing node to a child, by the listing catalog value.</summary>
    public class ListingTreeLink
    {
        public ListingTreeNode Child { get; set; }

        public int LinkCatalogId { get; set; }

        public string LinkName { get; set; }
    }

    /// <summary>Charges of an order position; implemented by a session that supports them.</summary>
    public interface IChargeFactory
    {
        /// <summary>
        /// It has the same shape as IBulkDiscountFactory.CreateBulkDiscount: an info area index
        /// plus a FieldAndValue array go in, and an object with one getter comes out.
        /// </summary>
        ICharge CreateCharge(int infoAreaIndex, FieldAndValue[] values);
    }

    public interface ICharge
    {
        ChargeInfos GetChargeInfos();
    }

    /// <summary>
    /// It declares no members, so the object GetChargeInfos returns has nothing to read yet;
    /// BulkDiscountInfos is the same.
    /// </summary>
    public class ChargeInfos
    {
    }

    /// <summary>Bulk discounts of an order position; implemented by a session that supports them.</summary>
    public interface IBulkDiscountFactory
    {
        IBulkDiscount CreateBulkDiscount(int infoAreaIndex, FieldAndValue[] values);
    }

    public interface IBulkDiscount
    {
        BulkDiscountInfos GetBulkDiscountInfos();
    }

    public class BulkDiscountInfos
    {
    }

    /// <summary>
    /// One mail-merge entry holds a Label, its Value string and an IsHTML flag that travels with
    /// the value.
    /// </summary>
    public class MailMergeField
    {
        public string Label { get; set; }

        public string Value { get; set; }

        public bool IsHTML { get; set; }
    }
}
