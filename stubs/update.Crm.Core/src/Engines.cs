// Stands in for the product's native CRM core engine: the session's smaller facets. Rights allow everything and
// no roles or processes are configured; the system lock and document locks are kept in memory for the process;
// the telephone search looks through the Phone and Email fields. The engines the web application's channels call
// answer plainly from the data file: a workflow runs no steps and changes nothing, a report writes the records' fields
// as XML, the standard phone profile is empty. The other business engines (geocoding, import/export, campaigns,
// selections, ...) are not part of the stand-in and refuse with NotSupportedException.
namespace update.Crm.Core
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Xml.Linq;
    using update.Crm.Core.Contracts;
    using update.Lib.Contracts.Jobs;

    internal sealed class CoreServices : ISecurity, IProcessesAndRoles, ITracking, IRecordHistory, IDocuments, IWorkflows, IGeocoding,
        IImportExport, IReports, ICampaignManagement, ISelections, IEnterpriseStructures, IEventManagement, IStockManagement, ITicket,
        ITelephone, IServiceManagement, IAccountManagement, ISales, ICollaboration, IQueries, ISmartClient
    {
        private readonly CoreSession _session;

        public CoreServices(CoreSession session)
        {
            _session = session;
        }

        public IRight[] GetCurrentRights() { return new IRight[0]; }
        public bool IsAllowedToUse(ApplicationType applicationType) { return true; }

        public Role GetRole(string roleId) { return null; }
        public Role[] GetCurrentRoles() { return new Role[0]; }
        public RepRole[] GetCurrentRepRoles() { return new RepRole[0]; }
        public void SetCurrentRoles(string[] roleIds) { }
        public bool IsCurrentRole(string roleId) { return false; }
        public Role[] FindRoles(FindRolesOptions options) { return new Role[0]; }
        public Process GetProcess(string id) { return null; }
        public Process[] GetCurrentProcesses() { return new Process[0]; }
        public ProcessAndState[] GetCurrentProcessesAndStates() { return new ProcessAndState[0]; }
        public Process[] FindProcesses(FindProcessesOptions options) { return new Process[0]; }
        public ProcessState GetAggregatedProcessState(string[] processIds) { return ProcessState.NotFound; }

        public RecordHistoryItem[] Get(int infoAreaIndex, long recordId) { return new RecordHistoryItem[0]; }

        public bool IsLocked
        {
            get
            {
                NewSystemLock systemLock = _session.Application.SystemLock;
                return systemLock != null && systemLock.Start <= DateTime.Now;
            }
        }

        public SystemLock GetCurrentLock() { return IsLocked ? ToSystemLock(_session.Application.SystemLock) : null; }
        public SystemLock GetPendingLock() { return _session.Application.SystemLock != null && !IsLocked ? ToSystemLock(_session.Application.SystemLock) : null; }

        public TrackingInfo GetTrackingInfo()
        {
            lock (_session.Application.Sessions)
            {
                return new TrackingInfo
                    {
                        ActiveUsers = _session.Application.Sessions.Where(s => s.IsLoggedInUser).GroupBy(s => s.RepName)
                            .Select(g => new ActiveUser { RepName = g.Key, ModuleName = "update.Crm.Core", NumberOfLogins = g.Count(), WindowsUserName = Environment.UserName, WindowsComputerName = Environment.MachineName })
                            .ToArray()
                    };
            }
        }

        public long SetLock(NewSystemLock options)
        {
            CoreApplication application = _session.Application;
            lock (application)
            {
                application.SystemLock = options;
                return ++application.SystemLockId;
            }
        }

        public void SetLock(long recordId)
        {
            if (recordId != _session.Application.SystemLockId || _session.Application.SystemLock == null)
            {
                throw Errors.Internal("There is no system lock {0}.", recordId);
            }
        }

        public void ReleaseLock() { _session.Application.SystemLock = null; }

        public void ReleaseLock(long recordId)
        {
            if (recordId == _session.Application.SystemLockId)
            {
                ReleaseLock();
            }
        }

        public int Cleanup() { return 0; }

        public void LockDocument(RecordReference document)
        {
            var locks = _session.Application.DocumentLocks;
            lock (locks)
            {
                ProcessTrackingEntry entry;
                if (locks.TryGetValue(document.ToString(), out entry) && entry.User != _session.UserName)
                {
                    throw Errors.Internal("The document {0} is locked by {1}.", document, entry.User);
                }

                locks[document.ToString()] = new ProcessTrackingEntry
                    {
                        RecordId = document.RecordId,
                        User = _session.UserName,
                        Text = "Document locked",
                        DateTimeCreated = DateTime.Now,
                        WindowsUserName = Environment.UserName,
                        WindowsComputerName = Environment.MachineName
                    };
            }
        }

        public void UnLockDocument(RecordReference document)
        {
            lock (_session.Application.DocumentLocks)
            {
                _session.Application.DocumentLocks.Remove(document.ToString());
            }
        }

        public ProcessTrackingEntry IsDocumentLocked(RecordReference document)
        {
            lock (_session.Application.DocumentLocks)
            {
                ProcessTrackingEntry entry;
                return _session.Application.DocumentLocks.TryGetValue(document.ToString(), out entry) ? entry : null;
            }
        }

        /// <summary>The records whose Phone fields (digits compared) or Email fields (case ignored) hold what is searched for.</summary>
        public TelephoneFindResponse Find(TelephoneFindRequest request)
        {
            DataStore store = _session.Store;
            bool email = request.FindType == TelephoneFindType.Email;
            Func<string, string> normalize = email ? (Func<string, string>)(s => s.Trim().ToLowerInvariant()) : s => new string(s.Where(char.IsDigit).ToArray());
            string wanted = normalize(request.SearchFor ?? string.Empty);
            lock (store)
            {
                var matches = store.InfoAreas.SelectMany(a => a.Records.Values
                    .Where(r => wanted.Length > 0 && a.Fields.Any(f => f.DataType == (email ? FieldDataType.Email : FieldDataType.Phone) && normalize(r.Get(f.FieldId)) == wanted))
                    .Select(r => RecordReference.Create(a.InfoAreaIndex, r.Id)));
                return new TelephoneFindResponse { Matches = matches.ToArray() };
            }
        }

        public ExecuteWorkflowResult Execute(long todoRecordId) { throw None("workflow"); }

        /// <summary>The data file holds no workflow steps: the workflow runs none, changes no record and hands its parameters back.</summary>
        public ExecuteWorkflowResult Execute(ExecuteWorkflowRequest request)
        {
            _session.AssertLoggedIn();
            return new ExecuteWorkflowResult { ChangedRecords = new List<ChangedTriggerRecord>(), Messages = new List<Message>(), Parameters = (request.Parameters ?? new ExecuteParameter[0]).ToList() };
        }

        public IJob<ExecuteWorkflowResult> CreateJob(ExecuteWorkflowRequest request) { return new Job<ExecuteWorkflowResult>(() => Execute(request)); }
        public IJob CreateGeocodingJob(GeocodingOptions options) { throw None("geocoding"); }
        public IJob CreateGeorecodingJob(GeorecodingOptions options) { throw None("geocoding"); }
        public IJob CreateImportJob(JobImportOptions options) { throw None("import"); }
        public IJob CreateExportJob(JobExportOptions options) { throw None("export"); }
        /// <summary>Writes the records' fields (catalog values as texts) as XML, to the output file when one is given, else into the result.</summary>
        public ExecuteReportResult Execute(ExecuteReportRequest request)
        {
            DataStore store = _session.Store;
            var report = new XElement("Report", new XAttribute("format", request.FormatName ?? string.Empty));
            lock (store)
            {
                foreach (RecordReference reference in request.Records ?? new RecordReference[0])
                {
                    InfoArea area = store.Area(reference.InfoAreaIndex);
                    Record record = RecordTools.Find(area, reference.RecordId);
                    report.Add(new XElement(
                        "Record",
                        new XAttribute("infoArea", area.InfoAreaId),
                        new XAttribute("id", new StatSeqNo(record.Id).ToString()),
                        area.Fields.Select(f => new XElement("Field", new XAttribute("id", f.FieldId), new XAttribute("name", f.XmlName ?? string.Empty), RecordTools.Output(store, area, record, f.FieldId, CursorFlags.None)))));
                }
            }

            byte[] data = Encoding.UTF8.GetBytes(report.ToString());
            if (string.IsNullOrEmpty(request.OutputFilename))
            {
                return new ExecuteReportResult { OutputData = data };
            }

            File.WriteAllBytes(request.OutputFilename, data);
            return new ExecuteReportResult { OutputFilename = request.OutputFilename };
        }

        public ExecuteReportBatchResponse ExecuteBatch(ExecuteReportBatchRequest request) { throw None("report"); }
        public void CalculateCampaign(CalculateCampaignRequest request) { throw None("campaign"); }
        public void CalculateActivity(CalculateActivityRequest request) { throw None("campaign"); }
        public void ExecuteActivity(ExecuteActivityRequest request) { throw None("campaign"); }
        public void Execute(long recordId, int onBehalfOfRepId) { throw None("selection"); }
        public void Execute(string externalKey, int onBehalfOfRepId) { throw None("selection"); }
        public void ExecuteAuto(ExecuteAutoSelectionRequest request) { throw None("selection"); }
        public EnterpriseStructuresResponse Execute(EnterpriseStructuresRequest request) { throw None("enterprise structures"); }
        public void CalculateEvaluationOfAccommodation(CalculateEventRequest request) { throw None("event management"); }
        public void CalculateEvaluationOfTopic(CalculateEventRequest request) { throw None("event management"); }
        public void UpdateInventory(UpdateInventoryRequest request) { throw None("stock management"); }
        public void GenerateRootTicket(ExecuteTicketComputeRequest request) { throw None("ticket"); }
        public void GenerateTelEmail() { throw None("telephone index"); }
        public string GetStandardProfileXml() { return string.Empty; }
        public void CalculateSupportCosts(CalculateSupportCostsRequest request) { throw None("service management"); }
        public void UpdateRepHierarchy() { throw None("account management"); }
        public void AttachSalesGroups() { throw None("sales"); }
        public void UpdateTerritoryManagement(UpdateTerritoryManagementRequest request) { throw None("territory management"); }
        public void BuildCalendars(BuildCalendarsOptions options) { throw None("calendar"); }
        public void UpdateEscalations(UpdateEscalationRequest request) { throw None("escalation"); }
        public string ExportToFile(ExportQueryToFileRequest request) { throw None("query export"); }
        public long CreateSnapshot(CreateQueryResultSnapshotRequest request) { throw None("query snapshot"); }
        public byte[] Request(RequestCode code, byte[] inputData) { throw None("smart client"); }

        private static SystemLock ToSystemLock(NewSystemLock systemLock)
        {
            TimeSpan dueIn = systemLock.Start - DateTime.Now;
            return new SystemLock { Text = systemLock.Text, RepIds = systemLock.RepIds, DueIn = dueIn < TimeSpan.Zero ? TimeSpan.Zero : dueIn };
        }

        private static NotSupportedException None(string engine)
        {
            return new NotSupportedException("The CRM core stand-in has no " + engine + " engine.");
        }
    }
}
