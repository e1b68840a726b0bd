// Stands in for the product's native CRM core engine: the session facets over the data file: the data model (whose
// field labels can be changed),
// the catalogs (one text per value, for every language), the configuration entries and the stored formats
// (records of the info area FT when the data file has one: type F1, owner F2 for private formats, name F4, XML as blob;
// a format is read with its record id, dates and, when private, the header's Local; found rows give dates and times
// in the locale's display form).
namespace update.Crm.Core
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Xml.Linq;
    using update.Crm.Core.Contracts;
    using update.Crm.Core.Contracts.DataModel;

    internal sealed class CoreDataModel : IDataModel
    {
        private readonly CoreSession _session;

        public CoreDataModel(CoreSession session)
        {
            _session = session;
        }

        public IDataModelInfoArea[] GetInfoAreas(bool checkRights) { return _session.Store.InfoAreas.ToArray<IDataModelInfoArea>(); }
        public IDataModelInfoArea GetInfoArea(int infoAreaIndex) { return _session.Store.Area(infoAreaIndex); }

        public InfoAreaLinkType GetInfoAreaLinkType(int sourceInfoAreaIndex, int targetInfoAreaIndex)
        {
            Link link = _session.Store.Area(sourceInfoAreaIndex).FindLink(_session.Store.Area(targetInfoAreaIndex), -1);
            return link == null ? InfoAreaLinkType.None : link.Type;
        }

        public string ResolvePlaceholders(string text, int languageNo) { return text; }

        /// <summary>The info area and field labels that contain the text.</summary>
        public IList<FindTextResponse> FindTexts(string text, int languageNo)
        {
            return _session.Store.InfoAreas
                .SelectMany(a => a.Fields.Select(f => new { Text = f.Label, Uid = new CoreFieldUid { InfoAreaIndex = a.InfoAreaIndex, FieldId = f.FieldId } })
                    .Concat(new[] { new { Text = a.InfoAreaLabel, Uid = new CoreFieldUid { InfoAreaIndex = a.InfoAreaIndex, FieldId = -1 } } }))
                .Where(t => t.Text != null && t.Text.IndexOf(text ?? string.Empty, StringComparison.OrdinalIgnoreCase) >= 0)
                .GroupBy(t => t.Text)
                .Select(g => new FindTextResponse { Text = g.Key, Usages = g.Select(t => t.Uid).ToList() })
                .ToList();
        }

        public InfoAreaEditorModel BuildEditorModel(int infoAreaIndex)
        {
            return new InfoAreaEditorModel { InfoAreaIndex = _session.Store.Area(infoAreaIndex).InfoAreaIndex };
        }

        public FieldEditorModel BuildEditorModel(int infoAreaIndex, int fieldId)
        {
            DataModelFieldDetails field = _session.Store.Area(infoAreaIndex).Field(fieldId);
            if (field == null)
            {
                throw Errors.Internal("Info area index {0} has no field {1}.", infoAreaIndex, fieldId);
            }

            var label = new LocalizedText { LanguageNo = _session.LanguageNo, Text = field.Label, DisplayText = field.Label };
            return new FieldEditorModel { InfoAreaIndex = infoAreaIndex, FieldId = fieldId, Label = new LocalizedTexts { Key = StatSeqNo.Invalid, Texts = new List<LocalizedText> { label } } };
        }

        public long AcquireLock()
        {
            CoreApplication application = _session.Application;
            lock (application)
            {
                if (application.DataModelLock != 0)
                {
                    throw Errors.Internal("The data model is already locked.");
                }

                return application.DataModelLock = new StatSeqNo(application.StationNumber, _session.SessionId).ToInt64();
            }
        }

        public long GetLock() { return _session.Application.DataModelLock; }

        public void ReleaseLock(long recordId)
        {
            CoreApplication application = _session.Application;
            lock (application)
            {
                if (application.DataModelLock == recordId)
                {
                    application.DataModelLock = 0;
                }
            }
        }

        /// <summary>Sets the labels of fields (in the session's language, else the first text given) and writes them to the data file;
        /// adding or deleting info areas and fields is done by editing the file.</summary>
        public void Update(UpdateRequest request)
        {
            DataStore store = _session.Store;
            lock (store)
            {
                foreach (InfoAreaUpdateRequest infoArea in request.InfoAreas ?? new List<InfoAreaUpdateRequest>())
                {
                    InfoArea area = store.Area(infoArea.InfoAreaId);
                    foreach (FieldUpdateRequest field in infoArea.Fields ?? new List<FieldUpdateRequest>())
                    {
                        if (area.Field(field.FieldId) == null || field.Operation == UpdateOperation.Delete || (infoArea.Operation != UpdateOperation.None && infoArea.Operation != UpdateOperation.Update))
                        {
                            throw Errors.Internal("The data file defines the info areas and fields; field {0} of info area {1} is changed there.", field.FieldId, area.InfoAreaId);
                        }

                        var texts = field.Label == null || field.Label.Texts == null ? new List<LocalizedText>() : field.Label.Texts;
                        LocalizedText text = texts.FirstOrDefault(t => t.LanguageNo == _session.LanguageNo) ?? texts.FirstOrDefault();
                        if (text != null)
                        {
                            store.SetFieldLabel(area, field.FieldId, text.Text);
                        }
                    }
                }

                store.Save();
            }
        }
    }

    internal sealed class CoreCatalogs : ICatalogs
    {
        private readonly CoreSession _session;

        public CoreCatalogs(CoreSession session)
        {
            _session = session;
        }

        /// <summary>Adds the value (a new code when its code is 0) or replaces the value of its code, and saves.</summary>
        public static int AddEntry(DataStore store, CatalogDef catalog, string text, int parentCode)
        {
            return Put(store, catalog, new CatalogEntry { TextValue = text, NumericParentValue = parentCode });
        }

        public Catalog[] GetCatalogs(bool fixedCatalogs)
        {
            return _session.Store.Catalogs.Where(c => c.Fixed == fixedCatalogs).Select(ToCatalog).ToArray();
        }

        public Catalog GetCatalog(int catalogNo, bool fixedCatalog)
        {
            CatalogDef catalog = _session.Store.Catalog(catalogNo, fixedCatalog);
            return catalog == null ? null : ToCatalog(catalog);
        }

        public CatalogEntry[] GetCatalogEntries(int catalogNo, bool fixedCatalog) { return Entries(_session.Store.Catalog(catalogNo, fixedCatalog)); }
        public CatalogEntry[] GetCatalogEntries(int catalogNo, bool fixedCatalog, int languageNo) { return GetCatalogEntries(catalogNo, fixedCatalog); }
        public CatalogEntry[] GetCatalogEntries(int infoAreaIndex, int fieldId) { return Entries(FieldCatalog(infoAreaIndex, fieldId)); }

        public CatalogEntry[] GetHierarchicalCatalogEntries(int catalogNo, string parentCatalogValue)
        {
            return Children(_session.Store.Catalogs.FirstOrDefault(c => c.No == catalogNo), parentCatalogValue);
        }

        public CatalogEntry[] GetHierarchicalCatalogEntries(int catalogNo, string parentCatalogValue, int languageNo) { return GetHierarchicalCatalogEntries(catalogNo, parentCatalogValue); }
        public CatalogEntry[] GetHierarchicalCatalogEntries(int infoAreaIndex, int fieldId, string parentCatalogValue) { return Children(FieldCatalog(infoAreaIndex, fieldId), parentCatalogValue); }

        public MaintenanceCatalogEntry[] FindCatalogEntries(FindCatalogEntriesOptions options)
        {
            return _session.Store.Catalogs.Where(c => !c.Fixed).SelectMany(c => Find(c, options)).ToArray();
        }

        public MaintenanceCatalogEntry[] FindCatalogEntries(int catalogNo, FindCatalogEntriesOptions options)
        {
            return Find(Catalog(catalogNo), options).ToArray();
        }

        public int AddCatalogEntry(int infoAreaIndex, int fieldId, string text, string parentCatalogValue)
        {
            CatalogDef catalog = FieldCatalog(infoAreaIndex, fieldId);
            if (catalog == null)
            {
                throw Errors.Internal("Field {0} of info area index {1} has no catalog.", fieldId, infoAreaIndex);
            }

            CatalogEntry existing = catalog.Entries.FirstOrDefault(e => string.Equals(e.TextValue, text, StringComparison.OrdinalIgnoreCase));
            return existing != null ? existing.NumericValue : AddEntry(_session.Store, catalog, text, ParentCode(catalog, parentCatalogValue));
        }

        public MaintenanceCatalogEntry AddCatalogEntry(AddNewCatalogEntryRequest request)
        {
            return Write(request, 0);
        }

        public MaintenanceCatalogEntry UpdateCatalogEntry(UpdateCatalogEntryRequest request)
        {
            int code = request.Languages == null || request.Languages.Length == 0 ? 0 : request.Languages[0].CatalogCode;
            if (!Catalog(request.CatalogNo).Entries.Any(e => e.NumericValue == code))
            {
                throw Errors.Internal("Catalog {0} has no value {1}.", request.CatalogNo, code);
            }

            return Write(request, code);
        }

        public void ImportCatalogEntry(int catalogNo, NewCatalogEntry entry)
        {
            Put(_session.Store, Catalog(catalogNo), new CatalogEntry { NumericValue = entry.NumericValue, NumericParentValue = entry.ParentNumericValue, TenantNo = entry.TenantNo, TextValue = entry.TextValue });
        }

        public string NumericValueToText(int infoAreaIndex, int fieldId, int numericValue)
        {
            CatalogDef catalog = FieldCatalog(infoAreaIndex, fieldId);
            CatalogEntry entry = catalog == null ? null : catalog.Entries.FirstOrDefault(e => e.NumericValue == numericValue);
            return entry == null ? string.Empty : entry.TextValue;
        }

        public string HierarchicalNumericValueToText(int infoAreaIndex, int fieldId, int numericValue, string parentCatalogValue)
        {
            return NumericValueToText(infoAreaIndex, fieldId, numericValue);
        }

        public bool TryGetCatalogNo(int infoAreaIndex, int fieldId, out int catalogNo, out bool fixedCatalog)
        {
            DataModelFieldDetails field = _session.Store.Area(infoAreaIndex).Field(fieldId);
            catalogNo = field == null ? 0 : field.CatalogNumber;
            fixedCatalog = field != null && field.DataType == FieldDataType.FixedCatalog;
            return catalogNo > 0;
        }

        public int GetRights(int catalogNo)
        {
            return (int)(RightsFlags.View | RightsFlags.Read | RightsFlags.New | RightsFlags.Update | RightsFlags.Delete | RightsFlags.NewCatalog);
        }

        public CatalogMaintenanceResponse ExecuteMaintenance(CatalogMaintenanceRequest request)
        {
            throw new NotSupportedException("The CRM core stand-in has no catalog maintenance engine.");
        }

        private static int Put(DataStore store, CatalogDef catalog, CatalogEntry entry)
        {
            lock (store)
            {
                if (entry.NumericValue == 0)
                {
                    entry.NumericValue = catalog.Entries.Select(e => e.NumericValue).DefaultIfEmpty(0).Max() + 1;
                }

                catalog.Entries.RemoveAll(e => e.NumericValue == entry.NumericValue);
                catalog.Entries.Add(entry);
                catalog.Element.Elements("entry").Where(e => (int)e.Attribute("code") == entry.NumericValue).Remove();
                catalog.Element.Add(new XElement(
                    "entry",
                    new XAttribute("code", entry.NumericValue),
                    entry.NumericParentValue != 0 ? new XAttribute("parent", entry.NumericParentValue) : null,
                    entry.ExternalKey != null ? new XAttribute("key", entry.ExternalKey) : null,
                    entry.TenantNo != 0 ? new XAttribute("tenant", entry.TenantNo) : null,
                    entry.SortNumber != 0 ? new XAttribute("sort", entry.SortNumber) : null,
                    entry.TextValue ?? string.Empty));
                store.Save();
                return entry.NumericValue;
            }
        }

        private static Catalog ToCatalog(CatalogDef catalog)
        {
            return new Catalog { CatNo = catalog.No, CatNoCore = catalog.No, ParentCatNo = catalog.ParentNo, Fixed = catalog.Fixed, Text = catalog.Text };
        }

        private static CatalogEntry[] Entries(CatalogDef catalog)
        {
            return catalog == null ? new CatalogEntry[0] : catalog.Entries.OrderBy(e => e.SortNumber).ThenBy(e => e.TextValue).ToArray();
        }

        private MaintenanceCatalogEntry Write(AddNewCatalogEntryRequest request, int code)
        {
            MaintenanceCatalogEntryLanguage language = request.Languages == null ? null : request.Languages.FirstOrDefault();
            CatalogDef catalog = Catalog(request.CatalogNo);
            // an update that gives no text or key keeps the value's own
            CatalogEntry existing = catalog.Entries.FirstOrDefault(e => code != 0 && e.NumericValue == code);
            var entry = new CatalogEntry
                {
                    NumericValue = code,
                    NumericParentValue = request.ParentCatalogCode,
                    TenantNo = request.TenantNo,
                    TextValue = language != null && language.Text != null ? language.Text : existing == null ? null : existing.TextValue,
                    ExternalKey = language != null && language.ExternalKey != null ? language.ExternalKey : existing == null ? null : existing.ExternalKey,
                    SortNumber = language == null ? 0 : language.SortNumber
                };
            Put(_session.Store, catalog, entry);
            return ToMaintenance(catalog, entry);
        }

        private MaintenanceCatalogEntry ToMaintenance(CatalogDef catalog, CatalogEntry entry)
        {
            return new MaintenanceCatalogEntry
                {
                    CatalogNo = catalog.No,
                    CatalogCode = entry.NumericValue,
                    TenantNo = entry.TenantNo,
                    Text = entry.TextValue,
                    Languages = new[]
                        {
                            new MaintenanceCatalogEntryLanguage
                                {
                                    CatalogLanguage = _session.CatalogLanguage,
                                    CatalogCode = entry.NumericValue,
                                    Text = entry.TextValue,
                                    ExternalKey = entry.ExternalKey,
                                    SortNumber = entry.SortNumber
                                }
                        }
                };
        }

        private IEnumerable<MaintenanceCatalogEntry> Find(CatalogDef catalog, FindCatalogEntriesOptions options)
        {
            return catalog.Entries
                .Where(e => options == null || (options.Text == null || TextMatches(e.TextValue, options.Text))
                    && (options.ExternalKey == null || e.ExternalKey == options.ExternalKey)
                    && (options.TenantNo <= 0 || e.TenantNo == options.TenantNo))
                .Select(e => ToMaintenance(catalog, e));
        }

        /// <summary>The text equals the value ignoring case; "*" and "?" in it stand for any characters and any one.</summary>
        private static bool TextMatches(string value, string text)
        {
            string pattern = "^" + System.Text.RegularExpressions.Regex.Escape(text).Replace(@"\*", ".*").Replace(@"\?", ".") + "$";
            return System.Text.RegularExpressions.Regex.IsMatch(value ?? string.Empty, pattern, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
        }

        private CatalogDef Catalog(int catalogNo)
        {
            CatalogDef catalog = _session.Store.Catalog(catalogNo, false) ?? _session.Store.Catalog(catalogNo, true);
            if (catalog == null)
            {
                throw Errors.Internal("Catalog {0} does not exist.", catalogNo);
            }

            return catalog;
        }

        private CatalogDef FieldCatalog(int infoAreaIndex, int fieldId)
        {
            return _session.Store.Catalog(_session.Store.Area(infoAreaIndex).Field(fieldId));
        }

        private CatalogEntry[] Children(CatalogDef catalog, string parentCatalogValue)
        {
            int parent = catalog == null ? 0 : ParentCode(catalog, parentCatalogValue);
            return Entries(catalog).Where(e => e.NumericParentValue == parent).ToArray();
        }

        /// <summary>The parent value's code, given as "#n", n or the text of the parent catalog's value.</summary>
        private int ParentCode(CatalogDef catalog, string parentCatalogValue)
        {
            int code;
            if (string.IsNullOrEmpty(parentCatalogValue))
            {
                return 0;
            }

            if (int.TryParse(parentCatalogValue.TrimStart('#'), NumberStyles.Integer, CultureInfo.InvariantCulture, out code))
            {
                return code;
            }

            CatalogDef parent = _session.Store.Catalogs.FirstOrDefault(c => c.No == catalog.ParentNo);
            CatalogEntry entry = parent == null ? null : parent.Entries.FirstOrDefault(e => string.Equals(e.TextValue, parentCatalogValue, StringComparison.OrdinalIgnoreCase));
            return entry == null ? -1 : entry.NumericValue;
        }
    }

    internal sealed class CoreConfiguration : IConfiguration
    {
        private readonly CoreSession _session;

        public CoreConfiguration(CoreSession session)
        {
            _session = session;
        }

        public string GetStringValue(ConfigurationEntryKey key) { string value; return TryGetStringValue(key, out value) ? value : null; }
        public string GetStringValue(ConfigurationEntryKey key, GetConfigurationOptions options) { return GetStringValue(key); }
        public double GetDoubleValue(ConfigurationEntryKey key) { double value; return TryGetDoubleValue(key, out value) ? value : 0; }
        public double GetDoubleValue(ConfigurationEntryKey key, GetConfigurationOptions options) { return GetDoubleValue(key); }
        public bool GetBoolValue(ConfigurationEntryKey key) { bool value; return TryGetBoolValue(key, out value) && value; }
        public bool GetBoolValue(ConfigurationEntryKey key, GetConfigurationOptions options) { return GetBoolValue(key); }

        public bool TryGetStringValue(ConfigurationEntryKey key, out string value)
        {
            var entries = Entries(key, true);
            value = entries.Length > 0 ? entries[0].Value : null;
            return entries.Length > 0;
        }

        public bool TryGetStringValue(ConfigurationEntryKey key, out string value, GetConfigurationOptions options) { return TryGetStringValue(key, out value); }

        public bool TryGetDoubleValue(ConfigurationEntryKey key, out double value)
        {
            string text;
            value = 0;
            return TryGetStringValue(key, out text) && double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
        }

        public bool TryGetDoubleValue(ConfigurationEntryKey key, out double value, GetConfigurationOptions options) { return TryGetDoubleValue(key, out value); }

        public bool TryGetBoolValue(ConfigurationEntryKey key, out bool value)
        {
            string text;
            bool found = TryGetStringValue(key, out text);
            value = found && (text == "1" || string.Equals(text, "true", StringComparison.OrdinalIgnoreCase) || string.Equals(text, "Y", StringComparison.OrdinalIgnoreCase));
            return found;
        }

        public bool TryGetBoolValue(ConfigurationEntryKey key, out bool value, GetConfigurationOptions options) { return TryGetBoolValue(key, out value); }

        /// <summary>The entries of the key's section and option; with the key's id only that one.</summary>
        public KeyValuePair<ConfigurationEntryKey, string>[] GetStringValues(ConfigurationEntryKey key) { return Entries(key, key.Id != null); }
        public KeyValuePair<ConfigurationEntryKey, string>[] GetStringValues(ConfigurationEntryKey key, GetConfigurationOptions options) { return GetStringValues(key); }
        public ConfigurationEntry<string> GetStringEntry(ConfigurationEntryKey key) { string value; return TryGetStringValue(key, out value) ? new ConfigurationEntry<string> { Key = key, Value = value } : null; }
        public ConfigurationEntry<string> GetStringEntry(ConfigurationEntryKey key, GetConfigurationOptions options) { return GetStringEntry(key); }
        public ConfigurationEntry<double> GetDoubleEntry(ConfigurationEntryKey key) { double value; return TryGetDoubleValue(key, out value) ? new ConfigurationEntry<double> { Key = key, Value = value } : null; }
        public ConfigurationEntry<double> GetDoubleEntry(ConfigurationEntryKey key, GetConfigurationOptions options) { return GetDoubleEntry(key); }
        public ConfigurationEntry<bool> GetBoolEntry(ConfigurationEntryKey key) { bool value; return TryGetBoolValue(key, out value) ? new ConfigurationEntry<bool> { Key = key, Value = value } : null; }
        public ConfigurationEntry<bool> GetBoolEntry(ConfigurationEntryKey key, GetConfigurationOptions options) { return GetBoolEntry(key); }
        public void RefreshCache() { }

        private KeyValuePair<ConfigurationEntryKey, string>[] Entries(ConfigurationEntryKey key, bool matchId)
        {
            return _session.Store.Configuration
                .Where(e => e.Key.Section == key.Section && e.Key.Option == key.Option && (!matchId || string.Equals(e.Key.Id ?? string.Empty, key.Id ?? string.Empty, StringComparison.OrdinalIgnoreCase)))
                .ToArray();
        }
    }

    internal sealed class CoreFormats : IFormats
    {
        private const int TypeField = 1, OwnerField = 2, NameField = 4;

        /// <summary>The body element of each format type that the stand-in has a template of.</summary>
        private static readonly Dictionary<int, string> TemplateBodies = new Dictionary<int, string> { { 32, "Query" }, { 19, "DefaultValues" }, { 259, "RepSets" } };
        private readonly CoreSession _session;

        public CoreFormats(CoreSession session)
        {
            _session = session;
        }

        public FormatResultRow[] Find(FormatFindOptions options)
        {
            DataStore store = _session.Store;
            lock (store)
            {
                InfoArea area = store.InfoAreas.FirstOrDefault(a => a.InfoAreaId == "FT");
                if (area == null)
                {
                    return new FormatResultRow[0];
                }

                string type = options.FormatType.ToString(CultureInfo.InvariantCulture), user = options.UserName ?? _session.UserName;
                Regex name = options.Filter == null ? null : new Regex("^" + Regex.Escape(options.Filter).Replace(@"\*", ".*").Replace(@"\?", ".") + "$", RegexOptions.IgnoreCase);
                var rows = area.Records.Values
                    .Where(r => (options.FormatType == 0 || r.Get(TypeField) == type) && IsInScope(r.Get(OwnerField), options.FormatScope, user) && (name == null || name.IsMatch(r.Get(NameField))))
                    .OrderBy(r => r.Get(NameField), StringComparer.OrdinalIgnoreCase)
                    .Select(r => new FormatResultRow
                        {
                            RecordId = r.Id,
                            FormatName = r.Get(NameField),
                            FormatType = int.Parse(r.Get(TypeField), CultureInfo.InvariantCulture),
                            FieldValues = (options.FieldIds ?? new int[0]).Select(f => Display(area.Field(f), r.Get(f))).ToArray()
                        });
                return (options.MaxResults > 0 ? rows.Take(options.MaxResults) : rows).ToArray();
            }
        }

        /// <summary>The format as written, with its record id, its header's creation and update dates (yyyyMMdd) and, for a user's own (private) format, the header's Local.</summary>
        public void Read(long recordId, Stream output, FormatReadOptions options)
        {
            DataStore store = _session.Store;
            byte[] xml;
            lock (store)
            {
                Record record;
                if (Area(store) == null || !Area(store).Records.TryGetValue(recordId, out record) || record.Blob == null)
                {
                    throw new CoreException(-1, string.Format(CultureInfo.InvariantCulture, "The format {0} does not exist.", new StatSeqNo(recordId)));
                }

                XDocument format = XDocument.Parse(Encoding.UTF8.GetString(record.Blob));
                format.Root.SetAttributeValue("id", recordId.ToString(CultureInfo.InvariantCulture));
                XElement header = format.Root.Element("FormatHeader");
                if (header != null)
                {
                    header.SetAttributeValue("new", record.Get(4010).Length == 0 ? null : record.Get(4010));
                    header.SetAttributeValue("upd", record.Get(4011).Length == 0 ? null : record.Get(4011));
                    header.SetElementValue("Local", record.Get(OwnerField).Length == 0 ? null : "true");
                }

                xml = Encoding.Unicode.GetBytes(format.ToString(SaveOptions.DisableFormatting));
            }

            output.Write(xml, 0, xml.Length);
        }

        /// <summary>The empty format of a type whose body the stand-in knows: a query (32), default values (19) or rep sets (259).</summary>
        public void ReadTemplate(int formatType, Stream output)
        {
            string body;
            if (!TemplateBodies.TryGetValue(formatType, out body))
            {
                throw new CoreException(-1, string.Format(CultureInfo.InvariantCulture, "The CRM core stand-in has no template for format type {0}.", formatType));
            }

            byte[] xml = Encoding.Unicode.GetBytes(string.Format(CultureInfo.InvariantCulture, "<FormatDefinition id=\"0\" type=\"{0}\" name=\"{1}\"><Version /><FormatHeader type=\"{0}\" attr=\"0\"><Name /><User /></FormatHeader><{1} /></FormatDefinition>", formatType, body));
            output.Write(xml, 0, xml.Length);
        }

        public long Create(string xml, out bool newFormat) { return Write(0, xml, out newFormat); }

        public long Update(long recordId, string xml, out bool newFormat, bool bypassPrivateCheck) { return Write(recordId, xml, out newFormat); }

        public long CreateCopy(long recordId) { throw new NotSupportedException("The CRM core stand-in keeps no format copies."); }
        public long GetCopy(long recordId) { return 0; }
        public void DeleteCopy(long recordId) { throw new NotSupportedException("The CRM core stand-in keeps no format copies."); }
        public bool IsCopy(long recordId) { return false; }
        public bool IsOriginal(long recordId) { return true; }
        public bool IsCopyingAllowed(long recordId) { return false; }

        private static InfoArea Area(DataStore store)
        {
            return store.InfoAreas.FirstOrDefault(a => a.InfoAreaId == "FT");
        }

        /// <summary>A date (yyyyMMdd) or time (HHmm, or a creation or change time HHmmssfff) in the display form of the session's locale, as the core's format rows give it; other values as they are.</summary>
        private string Display(DataModelFieldDetails field, string value)
        {
            bool time = field != null && field.DataType == FieldDataType.Time && (value.Length == 4 || value.Length == 9);
            if (!time && (field == null || field.DataType != FieldDataType.Date || value.Length != 8))
            {
                return value;
            }

            LocaleSettings locale = _session.GetLocaleSettings();
            return time
                ? value.Substring(0, 2) + locale.TimeSeparator + value.Substring(2, 2)
                : string.Join(locale.DateSeparator.ToString(), locale.DateFormat.ToString().ToUpperInvariant().Select(part => value.Substring(part == 'Y' ? 0 : part == 'M' ? 4 : 6, part == 'Y' ? 4 : 2)));
        }

        private static bool IsInScope(string owner, FormatScope scope, string user)
        {
            switch (scope)
            {
                case FormatScope.Private:
                case FormatScope.Personal:
                case FormatScope.User:
                case FormatScope.SpecificUser:
                    return string.Equals(owner, user, StringComparison.OrdinalIgnoreCase);
                case FormatScope.Public:
                case FormatScope.Original:
                    return owner.Length == 0;
                default:
                    return owner.Length == 0 || string.Equals(owner, user, StringComparison.OrdinalIgnoreCase);
            }
        }

        /// <summary>Stores the format by its header's type and name (private formats under their user) as a record of FT.</summary>
        private long Write(long recordId, string xml, out bool newFormat)
        {
            DataStore store = _session.Store;
            lock (store)
            {
                InfoArea area = Area(store);
                if (area == null)
                {
                    throw Errors.Internal("The data file has no format info area FT.");
                }

                XElement header = XDocument.Parse(xml).Descendants("FormatHeader").FirstOrDefault();
                if (header == null)
                {
                    throw Errors.Internal("The format has no FormatHeader.");
                }

                string type = (string)header.Attribute("type") ?? "0", name = (string)header.Element("Name") ?? string.Empty;
                string owner = (string)header.Element("Private") == "true" ? (string)header.Element("User") ?? _session.UserName : string.Empty;
                if (recordId == 0)
                {
                    recordId = area.Records.Values.Where(r => r.Get(TypeField) == type && r.Get(NameField) == name && r.Get(OwnerField) == owner).Select(r => r.Id).FirstOrDefault();
                }

                newFormat = recordId == 0;
                var cursor = new WriteCursor(_session, area, recordId)
                    {
                        Fields = new[]
                            {
                                new WriteCursorField { FieldId = TypeField, Value = type },
                                new WriteCursorField { FieldId = OwnerField, Value = owner },
                                new WriteCursorField { FieldId = NameField, Value = name }
                            }
                    };
                recordId = cursor.Write();
                cursor.WriteBlob(new MemoryStream(Encoding.UTF8.GetBytes(xml)));
                return recordId;
            }
        }
    }
}
