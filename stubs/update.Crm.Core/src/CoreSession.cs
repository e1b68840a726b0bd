// Stands in for the product's native CRM core engine: a user session. Login checks the user and password of the
// data file; the session then reaches the records through its cursors and the data model, catalogs, configuration,
// formats and texts of the data file through its facets. Rights are not restricted.
namespace update.Crm.Core
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Threading;
    using System.Xml;
    using update.Crm.Core.Contracts;
    using IApplication = update.Crm.Core.Contracts.IApplication;
    using ISession = update.Crm.Core.Contracts.ISession;
    using LanguageCode = update.Lib.Contracts.LanguageCode;

    internal sealed class CoreSession : ISession, ICalendar
    {
        private readonly CoreApplication _application;
        private readonly int _id;
        private readonly Dictionary<int, FieldAndValue[]> _defaultValues = new Dictionary<int, FieldAndValue[]>();
        private readonly CoreServices _services;
        private User _user;
        private LocaleSettings _locale;

        public CoreSession(CoreApplication application, int id)
        {
            _application = application;
            _id = id;
            _services = new CoreServices(this);
            DataModel = new CoreDataModel(this);
            Catalogs = new CoreCatalogs(this);
            Configuration = new CoreConfiguration(this);
            Formats = new CoreFormats(this);
        }

        public CoreApplication Application { get { return _application; } }
        IApplication ISession.Application { get { return _application; } }
        public int SessionId { get { return _user == null ? -1 : _id; } }
        public LanguageCode Language { get; set; }
        public int LanguageNo { get; set; }
        public int CatalogLanguage { get { return LanguageNo; } }
        public int BaseCurrency { get; set; }
        public int RepId { get { return User.RepId; } }
        public string RepName { get { return User.RepName; } }
        public int RepGroupId { get { return User.GroupId; } }
        public string UserName { get { return User.Name; } }
        public string LoginName { get { return User.Name; } }
        public string AliasUserName { get { return User.Name; } }
        public char YesCharacter { get { return 'Y'; } }
        public char NoCharacter { get { return 'N'; } }
        public ICalendar Calendar { get { return this; } }
        public IDataModel DataModel { get; private set; }
        public ICatalogs Catalogs { get; private set; }
        public IConfiguration Configuration { get; private set; }
        public IFormats Formats { get; private set; }
        public IDocuments Documents { get { return _services; } }
        public ISecurity Security { get { return _services; } }
        public IProcessesAndRoles ProcessesAndRoles { get { return _services; } }
        public ITracking Tracking { get { return _services; } }
        public IRecordHistory RecordHistory { get { return _services; } }
        public IWorkflows Workflows { get { return _services; } }
        public IGeocoding Geocoding { get { return _services; } }
        public IImportExport ImportExport { get { return _services; } }
        public IReports Reports { get { return _services; } }
        public ICampaignManagement CampaignManagement { get { return _services; } }
        public ISelections Selections { get { return _services; } }
        public IEnterpriseStructures EnterpriseStructures { get { return _services; } }
        public IEventManagement EventManagement { get { return _services; } }
        public IStockManagement StockManagement { get { return _services; } }
        public ITicket Ticket { get { return _services; } }
        public ITelephone Telephone { get { return _services; } }
        public IServiceManagement ServiceManagement { get { return _services; } }
        public IAccountManagement AccountManagement { get { return _services; } }
        public ISales Sales { get { return _services; } }
        public ICollaboration Collaboration { get { return _services; } }
        public IQueries Queries { get { return _services; } }
        public ISmartClient SmartClient { get { return _services; } }
        public bool IsTransactionActive { get { return _application.Store.IsTransactionActive; } }
        public bool IsLoggedInUser { get { return _user != null; } }

        /// <summary>The roles the session works in: at login all roles of the user.</summary>
        internal string[] CurrentRoles { get; set; }

        /// <summary>The data file; a session must be logged in to reach it.</summary>
        public DataStore Store
        {
            get
            {
                AssertLoggedIn();
                return _application.Store;
            }
        }

        internal User User
        {
            get
            {
                AssertLoggedIn();
                return _user;
            }
        }

        public void Login(UserLoginRequest request)
        {
            DataStore store = _application.Store;
            User user = store.Users.FirstOrDefault(u => string.Equals(u.Name, request.Username, StringComparison.OrdinalIgnoreCase));
            if (user == null || !user.HasPassword(request.Password))
            {
                _application.Log(LogMessageSeverity.Warning, "Login of '{0}' refused.", request.Username);
                throw new CoreException(Errors.InvalidLogin, string.Format(CultureInfo.InvariantCulture, "Invalid user name or password for '{0}'.", request.Username));
            }

            _user = user;
            CurrentRoles = user.Roles;
            Language = request.Language != LanguageCode.Invalid ? request.Language : user.Language;
            LanguageNo = request.LanguageNo > 0 ? request.LanguageNo : (int)Language + 1;
            _locale = store.Locale;
        }

        public void Logout()
        {
            _user = null;
        }

        /// <summary>Throws <see cref="ErrorCode.UserNotLoggedIn"/> when the session is not logged in; false (no new login needed) otherwise.</summary>
        public bool AssertLoggedIn()
        {
            if (_user == null)
            {
                throw new CoreException(ErrorCode.UserNotLoggedIn, "The CRM core session is not logged in.");
            }

            return false;
        }

        public bool IsLoggedIn(string loginName, string password)
        {
            return _user != null && string.Equals(_user.Name, loginName, StringComparison.OrdinalIgnoreCase) && _user.HasPassword(password);
        }

        public void ChangePassword(string userName, string oldPassword, string newPassword)
        {
            DataStore store = Store;
            lock (store)
            {
                User user = store.Users.FirstOrDefault(u => string.Equals(u.Name, userName, StringComparison.OrdinalIgnoreCase));
                if (user == null || !user.HasPassword(oldPassword))
                {
                    throw new CoreException(ErrorCode.PasswordChangeRequiredMismatch, "The user name or the old password is wrong.");
                }

                if ((newPassword ?? string.Empty).Length < store.MinimumPasswordLength)
                {
                    throw new CoreException(ErrorCode.PasswordPolicyMinimumLength, string.Format(CultureInfo.InvariantCulture, "The password must have at least {0} characters.", store.MinimumPasswordLength));
                }

                user.PasswordHash = User.Hash(newPassword);
                user.Element.SetAttributeValue("password", user.PasswordHash);
                store.Save();
            }
        }

        public void Sleep(TimeSpan duration) { Thread.Sleep(duration); }
        public void ReloadStationConfiguration() { }
        public void Refresh(RefreshOptions options) { }
        public LocaleSettings GetLocaleSettings() { return _locale ?? _application.GetLocaleSettings(); }
        public void SetLocaleSettings(LocaleSettings localeSettings) { _locale = localeSettings; }
        public string LoadString(int index) { return _application.LoadString(index); }
        public int GetBestTextLanguage(StatSeqNo key) { return LanguageNo; }
        public string GetErrorMessage(int errorCode) { return string.Format(CultureInfo.InvariantCulture, "CRM core error {0}.", errorCode); }

        public DateTime ConvertUtcToLocal(DateTime utcTime)
        {
            return TimeZoneInfo.ConvertTimeFromUtc(DateTime.SpecifyKind(utcTime, DateTimeKind.Utc), TimeZone());
        }

        public DateTime ConvertLocalToUtc(DateTime localTime)
        {
            return TimeZoneInfo.ConvertTimeToUtc(DateTime.SpecifyKind(localTime, DateTimeKind.Unspecified), TimeZone());
        }

        public IReadCursor CreateReadCursor(int infoAreaIndex) { return new ReadCursor(this, Store.Area(infoAreaIndex)); }
        public IReadCursorMD CreateReadCursorMD() { AssertLoggedIn(); return new ReadCursorMD(this); }
        public IWriteCursor CreateWriteCursor(int infoAreaIndex, long feContactRecordId) { return new WriteCursor(this, Store.Area(infoAreaIndex), feContactRecordId); }
        public IFavoritesCursor CreateFavoritesCursor() { AssertLoggedIn(); return new FavoritesCursor(this); }

        public ITransaction BeginTransaction(TransactionFlags flags)
        {
            DataStore store = Store;
            lock (store)
            {
                store.BeginTransaction();
            }

            return new Transaction(store);
        }

        public FieldAndValue[] GetDefaultValues(int infoAreaIndex, bool encodeCatalogValues)
        {
            FieldAndValue[] values;
            return _defaultValues.TryGetValue(infoAreaIndex, out values) ? values : new FieldAndValue[0];
        }

        public FieldAndValue[] GetDefaultValues(string name, int infoAreaIndex, bool encodeCatalogValues) { return GetDefaultValues(infoAreaIndex, encodeCatalogValues); }
        public FieldAndValue[] GetDefaultValues(int infoAreaIndex, long recordId, LinkRecordReference[] links, bool encodeCatalogValues) { return GetDefaultValues(infoAreaIndex, encodeCatalogValues); }
        public FieldAndValue[] GetDefaultValues(string name, int infoAreaIndex, long recordId, LinkRecordReference[] links, bool encodeCatalogValues) { return GetDefaultValues(infoAreaIndex, encodeCatalogValues); }
        public void SetDefaultValues(int infoAreaIndex, FieldAndValue[] values, bool catalogValuesAreText) { _defaultValues[infoAreaIndex] = values; }
        public void ResetDefaultValues(int infoAreaIndex) { _defaultValues.Remove(infoAreaIndex); }
        public FieldAndValue[] GetTriggerDefaultValues(int infoAreaIndex) { return new FieldAndValue[0]; }

        /// <summary>Copies the record's fields (not its key fields) into a new record of the destination info area.</summary>
        public RecordReference CopyRecord(RecordReference source, int destinationInfoAreaIndex, CopyRecordOptions options)
        {
            DataStore store = Store;
            lock (store)
            {
                InfoArea sourceArea = store.Area(source.InfoAreaIndex), destination = store.Area(destinationInfoAreaIndex);
                Record record = RecordTools.Find(sourceArea, source.RecordId);
                var cursor = new WriteCursor(this, destination, 0)
                    {
                        Flags = CursorFlags.Translation_Code,
                        // A field is copied to the destination's field of the same name.
                        Fields = record.Values.Where(v => v.Key < 4000 && v.Key != sourceArea.StatNoField && v.Key != sourceArea.SeqNoField && sourceArea.Field(v.Key) != null)
                            .Select(v => new { Value = v.Value, Field = destination.Fields.FirstOrDefault(f => f.XmlName == sourceArea.Field(v.Key).XmlName) })
                            .Where(v => v.Field != null && v.Field.FieldId != destination.StatNoField && v.Field.FieldId != destination.SeqNoField)
                            .Select(v => new WriteCursorField { FieldId = v.Field.FieldId, Value = v.Value }).ToArray()
                    };
                return RecordReference.Create(destinationInfoAreaIndex, cursor.Write());
            }
        }

        /// <summary>The record that a generic link names: its info area (field 4006) and key (4007, 4008); none (index -1) when it names none.</summary>
        public RecordReference GetGenericLinkedRecord(RecordReference record)
        {
            DataStore store = Store;
            lock (store)
            {
                Record source = RecordTools.Find(store.Area(record.InfoAreaIndex), record.RecordId);
                InfoArea target = store.InfoAreas.FirstOrDefault(a => a.InfoAreaId == source.Get(4006));
                long id = target == null ? 0 : new StatSeqNo(int.Parse("0" + source.Get(4007), CultureInfo.InvariantCulture), uint.Parse("0" + source.Get(4008), CultureInfo.InvariantCulture)).ToInt64();
                return target != null && target.Records.ContainsKey(id) ? RecordReference.Create(target.InfoAreaIndex, id) : new RecordReference { InfoAreaIndex = -1 };
            }
        }

        public RecordIdKeyValues GetRecordIdKeyValues(int infoAreaIndex, long recordId)
        {
            InfoArea area = Store.Area(infoAreaIndex);
            var id = new StatSeqNo(recordId);
            return new RecordIdKeyValues
                {
                    Values = area.StatNoField < 0 || area.SeqNoField < 0 ? new FieldAndValue[0] : new[]
                        {
                            new FieldAndValue { FieldId = area.StatNoField, Value = id.StatNo.ToString(CultureInfo.InvariantCulture) },
                            new FieldAndValue { FieldId = area.SeqNoField, Value = unchecked((uint)id.SeqNo).ToString(CultureInfo.InvariantCulture) }
                        }
                };
        }

        /// <summary>The values of the info area's reference fields (else its first text field).</summary>
        public string GetRecordReferenceString(int infoAreaIndex, long recordId)
        {
            DataStore store = Store;
            lock (store)
            {
                InfoArea area = store.Area(infoAreaIndex);
                Record record = RecordTools.Find(area, recordId);
                var fields = area.ReferenceFields.Length > 0 ? area.ReferenceFields : area.Fields.Where(f => f.DataType == FieldDataType.Char).Take(1).Select(f => f.FieldId).ToArray();
                return string.Join(" ", fields.Select(f => RecordTools.Output(store, area, record, f, CursorFlags.None)).Where(v => v.Length > 0));
            }
        }

        /// <summary>A merge of two records of the data file; its conflict is the fields (not the key fields) that both records fill with different values.</summary>
        public IRecordMerge CreateRecordMerge(RecordMergeOptions options)
        {
            DataStore store = Store;
            lock (store)
            {
                InfoArea area = store.Area(options.InfoAreaId);
                Record source = RecordTools.Find(area, options.SourceRecordId), destination = RecordTools.Find(area, options.DestinationRecordId);
                RecordMergeConflictField[] fields = source.Values.Keys.Where(f => f < 4000 && f != area.StatNoField && f != area.SeqNoField
                        && source.Get(f).Length > 0 && destination.Get(f).Length > 0 && source.Get(f) != destination.Get(f))
                    .OrderBy(f => f).Select(f => new RecordMergeConflictField { FieldId = f, SourceValue = source.Get(f), DestinationValue = destination.Get(f) }).ToArray();
                return new RecordMerge(fields.Length == 0 ? new RecordMergeConflict[0] : new[]
                    {
                        new RecordMergeConflict
                            {
                                ParentInfoAreaId = area.InfoAreaId, ChildInfoAreaId = area.InfoAreaId, LinkId = -1,
                                SourceRecordId = source.Id, DestinationRecordId = destination.Id, Fields = fields
                            }
                    });
            }
        }

        /// <summary>The data file holds no computed statistics fields, so there is nothing to compute.</summary>
        public void ComputeData(ComputeDataType computationType, RecordReference record) { RecordTools.Find(Store.Area(record.InfoAreaIndex), record.RecordId); }
        public string EvaluateFilterExpression(int infoAreaIndex, int fieldId, string expression) { return expression; }

        public VariableValue GetVariableValue(string name)
        {
            VariableValue value;
            return Store.Variables.TryGetValue(name, out value) ? value : null;
        }

        public IDictionary<string, VariableValue> GetVariableValues(GetVariableValuesOptions options)
        {
            string prefix = options == null ? null : options.NamePrefix;
            return Store.Variables.Where(v => prefix == null || v.Key.StartsWith(prefix, StringComparison.OrdinalIgnoreCase)).ToDictionary(v => v.Key, v => v.Value);
        }

        public SalesRep[] GetSalesReps() { return Store.Reps.ToArray(); }
        public SalesRep GetSalesRep(int repId) { return Store.Reps.FirstOrDefault(r => r.Id == repId); }
        public SalesRep[] GetGroupMembers(int repGroupId, GetSalesRepsMask mask) { return Store.Reps.Where(r => r.Groups.Contains(repGroupId)).ToArray(); }

        public int[] GetGroupsForMember(int repId)
        {
            SalesRep rep = GetSalesRep(repId);
            return rep == null ? new int[0] : rep.Groups;
        }

        public BatchOperationResponse BatchUpdate(BatchUpdateRequest request) { return BatchOperations.Update(this, request); }
        public BatchOperationResponse BatchDelete(BatchUpdateRequest request) { return BatchOperations.Delete(this, request); }
        public void GenerateLicenseReport(LicenseReportOptions options, XmlWriter writer) { throw new NotSupportedException("The CRM core stand-in has no licence."); }

        public object Clone()
        {
            var clone = (CoreSession)_application.CreateSession();
            clone._user = _user;
            clone.Language = Language;
            clone.LanguageNo = LanguageNo;
            clone._locale = _locale;
            return clone;
        }

        public void Dispose()
        {
            _user = null;
            lock (_application.Sessions)
            {
                _application.Sessions.Remove(this);
            }
        }

        private TimeZoneInfo TimeZone()
        {
            try
            {
                return TimeZoneInfo.FindSystemTimeZoneById(GetLocaleSettings().TimezoneStandardName);
            }
            catch (TimeZoneNotFoundException)
            {
                return TimeZoneInfo.Local;
            }
        }

        private sealed class RecordMerge : IRecordMerge
        {
            private readonly RecordMergeConflict[] _conflicts;

            public RecordMerge(RecordMergeConflict[] conflicts) { _conflicts = conflicts; }

            public RecordMergeConflict[] GetConflicts() { return _conflicts; }
        }

        private sealed class Transaction : ITransaction
        {
            private readonly DataStore _store;

            public Transaction(DataStore store)
            {
                _store = store;
                IsActive = true;
            }

            public bool IsActive { get; private set; }
            public void Commit() { End(true); }
            public void Rollback() { End(false); }

            public void End(bool commit)
            {
                if (IsActive)
                {
                    IsActive = false;
                    lock (_store)
                    {
                        _store.EndTransaction(commit);
                    }
                }
            }

            public void Dispose() { End(false); }
        }
    }
}
