// Stands in for the product's native CRM core engine: the session's smaller facets. Rights allow everything;
// processes and roles are those of the data file (a process is active for the users holding one of its roles); the system lock is kept in memory for the process, a document lock as a process tracking record (T3);
// the telephone search looks through the Phone and Email fields. The engines the web application's channels call
// answer plainly from the data file: a workflow runs no steps and changes nothing, a report writes the records' fields
// as XML, the standard phone profile is the data file's (element phoneProfile), a background query is run into a snapshot or a
// CSV file (QueryResults). The other business engines (geocoding, import/export, campaigns,
// selections, ...) are not part of the stand-in and refuse with NotSupportedException.
namespace update.Crm.Core
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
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

        public Role GetRole(string roleId) { return _session.Store.Roles.FirstOrDefault(r => r.RoleId == roleId); }
        public Role[] GetCurrentRoles() { return _session.Store.Roles.Where(r => IsCurrentRole(r.RoleId)).ToArray(); }

        public RepRole[] GetCurrentRepRoles()
        {
            return _session.User.Roles.Select(id => new RepRole { RoleId = id, Label = (GetRole(id) ?? new Role()).Label, Active = IsCurrentRole(id), Default = true }).ToArray();
        }

        /// <summary>The session works in the given roles; each must be one of the user's.</summary>
        public void SetCurrentRoles(string[] roleIds)
        {
            string missing = roleIds.FirstOrDefault(id => !_session.User.Roles.Contains(id));
            if (missing != null)
            {
                throw Errors.Internal("The role '{0}' is not a role of {1}.", missing, _session.UserName);
            }

            _session.CurrentRoles = roleIds;
        }

        public bool IsCurrentRole(string roleId) { return _session.CurrentRoles.Contains(roleId); }
        public Role[] FindRoles(FindRolesOptions options) { return _session.Store.Roles.ToArray(); }
        public Process GetProcess(string id) { return _session.Store.Processes.Where(p => p.Process.Id == id).Select(p => p.Process).FirstOrDefault(); }
        public Process[] GetCurrentProcesses() { return _session.Store.Processes.Where(p => State(p) == ProcessState.Active).Select(p => p.Process).ToArray(); }
        public ProcessAndState[] GetCurrentProcessesAndStates() { return _session.Store.Processes.Select(p => new ProcessAndState { Process = p.Process, State = State(p) }).ToArray(); }

        /// <summary>The top processes, or with Recursive all of them.</summary>
        public Process[] FindProcesses(FindProcessesOptions options)
        {
            return _session.Store.Processes.Where(p => options.Recursive || p.Process.ParentId == null).Select(p => p.Process).ToArray();
        }

        /// <summary>NotFound when the data file holds none of the processes, Disabled when one found is not active, else Active.</summary>
        public ProcessState GetAggregatedProcessState(string[] processIds)
        {
            var found = _session.Store.Processes.Where(p => processIds.Contains(p.Process.Id)).ToList();
            return found.Count == 0 ? ProcessState.NotFound : found.All(p => State(p) == ProcessState.Active) ? ProcessState.Active : ProcessState.Disabled;
        }

        private ProcessState State(ProcessDef process)
        {
            ProcessDef parent = _session.Store.Processes.FirstOrDefault(p => p.Process.Id == process.Process.ParentId);
            bool active = !process.Disabled && (process.Roles.Length == 0 || process.Roles.Any(IsCurrentRole)) && (parent == null || State(parent) == ProcessState.Active);
            return active ? ProcessState.Active : ProcessState.Disabled;
        }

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

        /// <summary>Locks the document for the session's user: a process tracking record (T3) "&lt;name&gt; &lt;D1-id&gt; File locked &lt;D1-statno-seqno&gt;".</summary>
        public void LockDocument(RecordReference document)
        {
            DataStore store = _session.Store;
            lock (store)
            {
                ProcessTrackingEntry entry = IsDocumentLocked(document);
                if (entry != null && entry.User != _session.UserName)
                {
                    throw Errors.Internal("The document {0} is locked by {1}.", document, entry.User);
                }

                if (entry == null)
                {
                    InfoArea area = store.Area(document.InfoAreaIndex);
                    RecordTools.Find(area, document.RecordId);
                    var key = new StatSeqNo(document.RecordId);
                    string text = string.Format(CultureInfo.InvariantCulture, "{0} {1} File locked <{2}-{3}-{4}>", _session.GetRecordReferenceString(document.InfoAreaIndex, document.RecordId), LockMark(area, document.RecordId), area.InfoAreaId, key.StatNo, unchecked((uint)key.SeqNo));
                    new WriteCursor(_session, store.Area("T3"), 0)
                        {
                            Fields = new[]
                                {
                                    new WriteCursorField { FieldId = 0, Value = _session.UserName },
                                    new WriteCursorField { FieldId = 1, Value = text },
                                    new WriteCursorField { FieldId = 2, Value = "0" },
                                    new WriteCursorField { FieldId = 3, Value = "#0" }
                                }
                        }.Write();
                }
            }
        }

        public void UnLockDocument(RecordReference document)
        {
            DataStore store = _session.Store;
            lock (store)
            {
                ProcessTrackingEntry entry = IsDocumentLocked(document);
                if (entry != null)
                {
                    store.Area("T3").Records.Remove(entry.RecordId);
                    store.Save();
                }
            }
        }

        public ProcessTrackingEntry IsDocumentLocked(RecordReference document)
        {
            DataStore store = _session.Store;
            lock (store)
            {
                InfoArea locks = store.Area("T3");
                string mark = LockMark(store.Area(document.InfoAreaIndex), document.RecordId);
                Record record = locks.Records.Values.FirstOrDefault(r => r.Get(1).Contains(mark));
                return record == null ? null : new ProcessTrackingEntry
                    {
                        RecordId = record.Id,
                        User = record.Get(0),
                        Text = record.Get(1),
                        DateTimeCreated = DateTime.ParseExact(record.Get(4010) + record.Get(4015), new[] { "yyyyMMddHHmmssfff", "yyyyMMddHHmm" }, CultureInfo.InvariantCulture, DateTimeStyles.None),
                        WindowsUserName = Environment.UserName,
                        WindowsComputerName = Environment.MachineName
                    };
            }
        }

        private static string LockMark(InfoArea area, long recordId)
        {
            return string.Format(CultureInfo.InvariantCulture, "<{0}-{1}>", area.InfoAreaId, recordId);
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
        public string GetStandardProfileXml() { return _session.Store.PhoneProfileXml; }
        public void CalculateSupportCosts(CalculateSupportCostsRequest request) { throw None("service management"); }
        public void UpdateRepHierarchy() { throw None("account management"); }
        public void AttachSalesGroups() { throw None("sales"); }
        public void UpdateTerritoryManagement(UpdateTerritoryManagementRequest request) { throw None("territory management"); }
        public void BuildCalendars(BuildCalendarsOptions options) { throw None("calendar"); }

        /// <summary>
        /// The to-dos (TD) that are not done and still Open (or have no State) become due when their NextDate and NextTime
        /// have come: Show (1) when due today or without a NextDate (due now), Missed (3) when due on an earlier day; a
        /// shown to-do of an earlier day becomes Missed. Dates and times are the data file's yyyyMMdd and HHmm.
        /// </summary>
        public void UpdateEscalations(UpdateEscalationRequest request)
        {
            _session.AssertLoggedIn();
            DataStore store = _session.Store;
            lock (store)
            {
                InfoArea todos = store.Area("TD");
                Func<string, int> field = name => todos.Fields.First(f => f.XmlName == name).FieldId;
                int done = field("Done"), nextDate = field("NextDate"), nextTime = field("NextTime"), state = field("State");
                DateTime now = DateTime.Now;
                string today = now.ToString("yyyyMMdd", CultureInfo.InvariantCulture), time = now.ToString("HHmm", CultureInfo.InvariantCulture);
                bool changed = false;
                foreach (Record todo in todos.Records.Values.Where(r => FilterExpression.Truth(r.Get(done)) == "0"))
                {
                    string current = todo.Get(state), date = todo.Get(nextDate).Length == 0 ? today : todo.Get(nextDate);
                    string due = string.CompareOrdinal(date, today) < 0 ? "3"
                        : date == today && string.CompareOrdinal(todo.Get(nextTime).PadLeft(4, '0'), time) <= 0 ? "1" : null;
                    if (due != null && (current == string.Empty || current == "0" || (current == "1" && due == "3")))
                    {
                        todo.Values[state] = due;
                        changed = true;
                    }
                }
                if (changed)
                {
                    store.Save();
                }
            }
        }
        public string ExportToFile(ExportQueryToFileRequest request) { _session.AssertLoggedIn(); return new QueryResults(_session).ExportToFile(request); }
        public long CreateSnapshot(CreateQueryResultSnapshotRequest request) { _session.AssertLoggedIn(); return new QueryResults(_session).CreateSnapshot(request); }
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
