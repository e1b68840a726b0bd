// Stands in for the product's native CRM core engine: its database. One XML data file holds the data model
// (info areas, numbered fields, links), users and reps, catalogs, texts, configuration, variables, conditional rights
// and the records;
// it is kept in memory and written back after each change (after a loop of changes once, see HoldSaves). A record's id
// is StatNo<<32|SeqNo; its key fields (statNoField/seqNoField) hold the two numbers, and a link copies the linked
// record's key into link fields.
namespace update.Crm.Core
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Security.Cryptography;
    using System.Text;
    using System.Xml.Linq;
    using update.Crm.Core.Contracts;
    using update.Lib.Contracts;

    internal static class Errors
    {
        public const int RecordNotFound = -24;
        public const int InvalidLogin = 100;

        public static CoreException Internal(string format, params object[] args)
        {
            return new CoreException(ErrorCode.InternalError, string.Format(CultureInfo.InvariantCulture, format, args));
        }
    }

    internal sealed class Record
    {
        public long Id;
        public Dictionary<int, string> Values = new Dictionary<int, string>();
        public byte[] Blob;

        public string Get(int fieldId)
        {
            string value;
            return Values.TryGetValue(fieldId, out value) && value != null ? value : string.Empty;
        }

        public Record Clone()
        {
            return new Record { Id = Id, Values = new Dictionary<int, string>(Values), Blob = Blob };
        }
    }

    /// <summary>A conditional right of the data file: the right of a field (-1: of the record) and the filter of the records it holds for.</summary>
    internal sealed class ConditionalRightDef
    {
        public string InfoAreaId;
        public string Filter;
        public ConditionalRight Right;
    }

    /// <summary>One direction of a link between two info areas; the declared direction's source records hold the link fields.</summary>
    internal sealed class Link
    {
        public int Id;
        public InfoArea Source, Target;
        public int[] SourceFields, TargetFields;
        /// <summary>Source fields that hold a fixed value in each linked record, e.g. the info area of a generic link.</summary>
        public Dictionary<int, string> Constants = new Dictionary<int, string>();
        public InfoAreaLinkType Type;
        public InfoAreaRelationType Relation;
        public Link Declared;

        /// <summary>True when the source record's link fields hold the target record's values.</summary>
        public bool Matches(Record source, Record target)
        {
            if (Constants.Any(c => source.Get(c.Key) != c.Value))
            {
                return false;
            }

            for (int i = 0; i < SourceFields.Length; i++)
            {
                string value = source.Get(SourceFields[i]);
                if (value.Length == 0 || value != target.Get(TargetFields[i]))
                {
                    return false;
                }
            }

            return SourceFields.Length > 0;
        }

        /// <summary>True when the two records (of this link's source and target area) are linked.</summary>
        public bool Links(Record source, Record target)
        {
            return Declared == this ? Matches(source, target) : Declared.Matches(target, source);
        }

        public DataModelLink ToDataModelLink()
        {
            return new DataModelLink
                {
                    LinkId = Id,
                    ReverseLinkId = Id,
                    SourceInfoArea = Source,
                    DestinationInfoArea = Target,
                    LinkType = Type,
                    RelationType = Relation,
                    KeySetLen = SourceFields.Length,
                    LinkFields = SourceFields.Select((f, i) => new DataModelLinkField
                        {
                            SourceInfoAreaId = Source.InfoAreaId,
                            SourceFieldId = f,
                            TargetInfoAreaId = Target.InfoAreaId,
                            TargetFieldId = TargetFields[i]
                        }).ToArray()
                };
        }
    }

    internal sealed class InfoArea : IDataModelInfoArea
    {
        public readonly List<DataModelFieldDetails> Fields = new List<DataModelFieldDetails>();
        public readonly List<Link> Links = new List<Link>();
        public Dictionary<long, Record> Records = new Dictionary<long, Record>();
        public int StatNoField = -1, SeqNoField = -1;
        /// <summary>The highest sequence number this station gave a new record of the info area (the data file's lastSeqNo).</summary>
        public uint LastSeqNo;
        public int[] ReferenceFields;
        /// <summary>Two fields that a new record writes empty (or 0) take its own key, e.g. the key of the first text of a text group.</summary>
        public int[] KeyCopyFields;
        /// <summary>The link fields (a field with link="XX"): field id to the id of the info area it refers to.</summary>
        public readonly Dictionary<int, string> LinkFields = new Dictionary<int, string>();
        /// <summary>The data file's infoArea element, which keeps the lastSeqNo.</summary>
        public XElement Element;

        public string InfoAreaId { get; set; }
        public string InfoAreaIdBase { get { return InfoAreaId; } }
        public int InfoAreaIndex { get; set; }
        public string InfoAreaLabel { get; set; }
        public string InfoAreaXmlName { get; set; }
        public InfoAreaVerticalTypes Vertical { get { return 0; } }
        public bool HasPlausibilityTrigger { get { return false; } }

        public DataModelFieldDetails Field(int fieldId)
        {
            return Fields.FirstOrDefault(f => f.FieldId == fieldId);
        }

        /// <summary>The link to the target: the given id, or for the default ids (0, -1) link 0 or else the first one.</summary>
        public Link FindLink(InfoArea target, int linkId)
        {
            var links = Links.Where(l => l.Target == target).OrderBy(l => l.Id).ToList();
            var link = links.FirstOrDefault(l => l.Id == linkId);
            return link ?? (linkId <= 0 ? links.FirstOrDefault() : null);
        }

        public DataModelFieldDetails[] GetFieldDetails(int[] fieldIds) { return fieldIds == null ? Fields.ToArray() : fieldIds.Select(Field).ToArray(); }
        public DataModelFieldDetails GetFieldDetails(int fieldId) { return Field(fieldId); }
        public DataModelField[] GetFields() { return GetFields(false); }

        public DataModelField[] GetFields(bool checkRights)
        {
            return Fields.Select(f => new DataModelField { FieldId = f.FieldId, Label = f.Label, SqlName = f.XmlName }).ToArray();
        }

        public DataModelKey[] GetKeys()
        {
            if (StatNoField < 0 || SeqNoField < 0)
            {
                return new DataModelKey[0];
            }

            return new[]
                {
                    new DataModelKey
                        {
                            KeyType = KeyTypesMask.Primary | KeyTypesMask.RecId | KeyTypesMask.Unique,
                            IsAutoNumbered = true,
                            KeyFields = new[] { new DataModelKeyField { FieldId = StatNoField }, new DataModelKeyField { FieldId = SeqNoField } }
                        }
                };
        }

        public DataModelLink[] GetLinks() { return GetLinks(false); }
        public DataModelLink[] GetLinks(bool checkRights) { return Links.Select(l => l.ToDataModelLink()).ToArray(); }

        public DataModelLink[] GetLinks(int infoAreaIndex, bool checkRights)
        {
            return Links.Where(l => l.Target.InfoAreaIndex == infoAreaIndex).Select(l => l.ToDataModelLink()).ToArray();
        }

        /// <summary>The links to the info area with the id; for the default ids (0, -1) the link that FindLink takes.</summary>
        public DataModelLink[] GetLinks(int infoAreaIndex, int linkId, bool checkRights)
        {
            Link link = FindLink(Links.Select(l => l.Target).FirstOrDefault(t => t.InfoAreaIndex == infoAreaIndex), linkId);
            return link == null ? new DataModelLink[0] : new[] { link.ToDataModelLink() };
        }

        /// <summary>Each link field refers to its info area by the first link to it.</summary>
        public DataModelReferenceField[] GetReferenceFields()
        {
            return LinkFields.Select(f => new { FieldId = f.Key, Link = Links.Where(l => l.Target.InfoAreaId == f.Value).OrderBy(l => l.Id).FirstOrDefault() })
                .Where(f => f.Link != null)
                .Select(f => new DataModelReferenceField { FieldId = f.FieldId, LinkId = f.Link.Id, ReferencedInfoAreaId = f.Link.Target.InfoAreaId, ReferencedFieldLinks = f.Link.ToDataModelLink().LinkFields })
                .ToArray();
        }

        public InfoAreaRights GetRights()
        {
            return new InfoAreaRights { AllowRead = true, AllowUpdate = true, AllowNew = true, AllowDelete = true };
        }

        public DataModelTriggerFields GetTriggerFields(DataModelGetTriggerFieldsOptions options)
        {
            return new DataModelTriggerFields { Fields = new DataModelTriggerField[0] };
        }
    }

    internal sealed class User
    {
        public string Name, PasswordHash, RepName;
        public int RepId, GroupId;
        public LanguageCode Language;
        public string[] Roles;
        public XElement Element;

        public bool HasPassword(string password)
        {
            return string.Equals(PasswordHash, Hash(password), StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>Passwords are kept as the hex SHA-256 of their UTF-8 bytes.</summary>
        public static string Hash(string password)
        {
            using (var sha = SHA256.Create())
            {
                return string.Concat(sha.ComputeHash(Encoding.UTF8.GetBytes(password ?? string.Empty)).Select(b => b.ToString("x2", CultureInfo.InvariantCulture)));
            }
        }
    }

    internal sealed class CatalogDef
    {
        public int No, ParentNo;
        public bool Fixed;
        public string Text;
        public List<CatalogEntry> Entries = new List<CatalogEntry>();
        public XElement Element;
    }

    /// <summary>A process of the data file: active for the users holding one of its roles (all users when it names none), unless disabled or under an inactive parent.</summary>
    internal sealed class ProcessDef
    {
        public Process Process;
        public string[] Roles;
        public bool Disabled;
    }

    internal sealed class DataStore
    {
        private const int EmailFieldAttribute = 0x00200000;

        private readonly XDocument _document;
        private Dictionary<InfoArea, Dictionary<long, Record>> _snapshot;
        private int _holds;
        private bool _unsaved;

        public readonly string FileName;
        public readonly List<InfoArea> InfoAreas = new List<InfoArea>();
        public readonly List<User> Users = new List<User>();
        public readonly List<SalesRep> Reps = new List<SalesRep>();
        public readonly List<CatalogDef> Catalogs = new List<CatalogDef>();
        public readonly List<Role> Roles = new List<Role>();
        public readonly List<ProcessDef> Processes = new List<ProcessDef>();
        public readonly Dictionary<int, string> Texts = new Dictionary<int, string>();
        public readonly List<KeyValuePair<ConfigurationEntryKey, string>> Configuration = new List<KeyValuePair<ConfigurationEntryKey, string>>();
        public readonly Dictionary<string, VariableValue> Variables = new Dictionary<string, VariableValue>(StringComparer.OrdinalIgnoreCase);
        /// <summary>The conditional rights (element rights): each holds for the records of its info area that its filter passes.</summary>
        public readonly List<ConditionalRightDef> ConditionalRights = new List<ConditionalRightDef>();
        /// <summary>The standard phone profile: the content of the data file's element phoneProfile.</summary>
        public readonly string PhoneProfileXml;
        public readonly int StationNumber;
        public readonly int MinimumPasswordLength;
        public readonly LocaleSettings Locale;

        private DataStore(string fileName)
        {
            FileName = fileName;
            _document = XDocument.Load(fileName);
            XElement root = _document.Root;
            StationNumber = Int(root, "station", 1);
            MinimumPasswordLength = Int(root, "minPasswordLength", 0);
            PhoneProfileXml = string.Concat(root.Elements("phoneProfile").Elements().Select(p => p.ToString(SaveOptions.DisableFormatting)));

            XElement locale = root.Element("locale");
            Locale = new LocaleSettings
                {
                    DecimalSeparator = Str(locale, "decimal", ".")[0],
                    ThousandSeparator = Str(locale, "thousand", ",")[0],
                    DateSeparator = Str(locale, "date", "-")[0],
                    TimeSeparator = Str(locale, "time", ":")[0],
                    DateFormat = Enum<DateFormatType>(locale, "dateFormat", DateFormatType.Ymd),
                    DateFormatFlags = DateFormatFlagsType.YearFourDigit,
                    TimeFormatFlags = Str(locale, "hour24", "true") == "true" ? TimeFormatFlagsType.Hour24 : TimeFormatFlagsType.None,
                    LCID = Int(locale, "lcid", CultureInfo.InvariantCulture.LCID),
                    TimezoneStandardName = Str(locale, "timezone", TimeZoneInfo.Local.Id)
                };

            foreach (XElement e in Elements(root, "users", "user"))
            {
                var user = new User
                    {
                        Name = Str(e, "name", null),
                        PasswordHash = Str(e, "password", string.Empty),
                        RepId = Int(e, "repId", 0),
                        RepName = Str(e, "repName", Str(e, "name", null)),
                        GroupId = Int(e, "group", 0),
                        Language = Enum(e, "language", LanguageCode.English),
                        Roles = Str(e, "roles", string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries),
                        Element = e
                    };
                Users.Add(user);
                Reps.Add(new SalesRep { Id = user.RepId, Name = user.RepName, Type = SalesRepType.User, MainGroupId = user.GroupId, Groups = user.GroupId > 0 ? new[] { user.GroupId } : new int[0] });
            }

            foreach (XElement e in Elements(root, "reps", "rep"))
            {
                int group = Int(e, "group", 0);
                Reps.Add(new SalesRep { Id = Int(e, "id", 0), Name = Str(e, "name", null), Type = Enum(e, "type", SalesRepType.Group), MainGroupId = group, Groups = group > 0 ? new[] { group } : new int[0] });
            }

            foreach (XElement e in Elements(root, "catalogs", "catalog"))
            {
                var catalog = new CatalogDef { No = Int(e, "no", 0), Fixed = Str(e, "fixed", "false") == "true", Text = Str(e, "text", null), ParentNo = Int(e, "parent", 0), Element = e };
                catalog.Entries.AddRange(e.Elements("entry").Select(x => new CatalogEntry
                    {
                        NumericValue = Int(x, "code", 0),
                        NumericParentValue = Int(x, "parent", 0),
                        ExternalKey = Str(x, "key", null),
                        TenantNo = Int(x, "tenant", 0),
                        SortNumber = Int(x, "sort", 0),
                        TextValue = x.Value
                    }));
                Catalogs.Add(catalog);
            }

            foreach (XElement e in Elements(root, "roles", "role"))
            {
                Roles.Add(new Role { RoleId = Str(e, "id", null), Label = Str(e, "label", null) });
            }

            foreach (XElement e in Elements(root, "processes", "process"))
            {
                Processes.Add(new ProcessDef
                    {
                        Process = new Process { Id = Str(e, "id", null), ProcessId = Str(e, "id", null), ParentId = Str(e, "parent", null), Label = Str(e, "label", null) },
                        Roles = Str(e, "roles", string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries),
                        Disabled = Str(e, "state", "Active") == "Disabled"
                    });
            }

            Processes.ForEach(p => p.Process.ChildIds = Processes.Where(c => c.Process.ParentId == p.Process.Id).Select(c => c.Process.Id).ToArray());

            foreach (XElement e in Elements(root, "texts", "text"))
            {
                Texts[Int(e, "no", 0)] = e.Value;
            }

            foreach (XElement e in Elements(root, "configuration", "entry"))
            {
                var key = new ConfigurationEntryKey(Enum(e, "section", ConfigurationSectionType.User), Enum(e, "option", ConfigurationOptionType.PartialXml), Str(e, "id", null));
                Configuration.Add(new KeyValuePair<ConfigurationEntryKey, string>(key, e.Value));
            }

            foreach (XElement e in Elements(root, "variables", "variable"))
            {
                Variables[Str(e, "name", null)] = new VariableValue { Value = e.Value, DataType = Enum(e, "type", FieldDataType.Char), CatNo = Int(e, "catalog", 0), CatNumericValue = Int(e, "code", 0) };
            }

            foreach (XElement e in Elements(root, "rights", "conditional"))
            {
                ConditionalRights.Add(new ConditionalRightDef
                {
                    InfoAreaId = Str(e, "area", null),
                    Filter = e.Value,
                    Right = new ConditionalRight { FieldId = Int(e, "field", -1), Reason = Enum(e, "access", AccessType.None), Message = Str(e, "message", null) }
                });
            }

            LoadDataModel(root);

            foreach (XElement e in Elements(root, "records", "record"))
            {
                var record = new Record { Id = StatSeqNo.Parse(Str(e, "id", null)).ToInt64() };
                foreach (XElement v in e.Elements("value"))
                {
                    record.Values[Int(v, "field", -1)] = v.Value;
                }

                XElement blob = e.Element("blob");
                record.Blob = blob == null ? null : Convert.FromBase64String(blob.Value);
                Area(Str(e, "area", null)).Records[record.Id] = record;
            }
        }

        public bool IsTransactionActive
        {
            get { return _snapshot != null; }
        }

        public static DataStore Load(string fileName)
        {
            if (!File.Exists(fileName))
            {
                throw Errors.Internal("The CRM data file '{0}' does not exist.", fileName);
            }

            return new DataStore(fileName);
        }

        public InfoArea Area(int infoAreaIndex)
        {
            InfoArea area = InfoAreas.FirstOrDefault(a => a.InfoAreaIndex == infoAreaIndex);
            if (area == null)
            {
                throw Errors.Internal("Unknown info area index {0}.", infoAreaIndex);
            }

            return area;
        }

        public InfoArea Area(string infoAreaId)
        {
            InfoArea area = InfoAreas.FirstOrDefault(a => a.InfoAreaId == infoAreaId);
            if (area == null)
            {
                throw Errors.Internal("Unknown info area '{0}'.", infoAreaId);
            }

            return area;
        }

        public CatalogDef Catalog(int catalogNo, bool fixedCatalog)
        {
            return Catalogs.FirstOrDefault(c => c.No == catalogNo && c.Fixed == fixedCatalog);
        }

        public CatalogDef Catalog(DataModelFieldDetails field)
        {
            return field == null || field.CatalogNumber <= 0 ? null : Catalog(field.CatalogNumber, field.DataType == FieldDataType.FixedCatalog);
        }

        /// <summary>Starts the (store-wide) transaction: changes are kept in memory until <see cref="EndTransaction"/>.</summary>
        public void BeginTransaction()
        {
            if (_snapshot != null)
            {
                throw Errors.Internal("A transaction is already active.");
            }

            _snapshot = InfoAreas.ToDictionary(a => a, a => a.Records.ToDictionary(r => r.Key, r => r.Value.Clone()));
        }

        public void EndTransaction(bool commit)
        {
            if (_snapshot == null)
            {
                return;
            }

            if (!commit)
            {
                foreach (var entry in _snapshot)
                {
                    entry.Key.Records = entry.Value;
                }
            }

            _snapshot = null;
            if (commit)
            {
                Save();
            }
        }

        /// <summary>
        /// Holds the saves back until the returned object is disposed, e.g. while a loop writes many records: Save() only
        /// notes the changes, and the release of the outermost hold writes the data file once when there are any. The
        /// caller holds the store's lock until the release.
        /// </summary>
        public IDisposable HoldSaves()
        {
            _holds++;
            return new SaveHold(this);
        }

        /// <summary>Writes the changes to the data file, unless a transaction or a hold (<see cref="HoldSaves"/>) holds them back.</summary>
        public void Save()
        {
            if (_snapshot != null)
            {
                return;
            }

            if (_holds > 0)
            {
                _unsaved = true;
                return;
            }

            XElement root = _document.Root;
            XElement records = root.Element("records");
            if (records == null)
            {
                root.Add(records = new XElement("records"));
            }

            records.ReplaceNodes(InfoAreas.SelectMany(a => a.Records.Values.Select(r => new XElement(
                "record",
                new XAttribute("area", a.InfoAreaId),
                new XAttribute("id", new StatSeqNo(r.Id).ToString()),
                r.Values.OrderBy(v => v.Key).Select(v => new XElement("value", new XAttribute("field", v.Key), v.Value ?? string.Empty)),
                r.Blob == null ? null : new XElement("blob", Convert.ToBase64String(r.Blob))))));
            foreach (InfoArea area in InfoAreas.Where(a => a.LastSeqNo > 0))
            {
                area.Element.SetAttributeValue("lastSeqNo", area.LastSeqNo);
            }
            _document.Save(FileName);
        }

        /// <summary>Ends a hold: the outermost one writes the changes that Save() noted meanwhile.</summary>
        private void ReleaseSaves()
        {
            if (--_holds == 0 && _unsaved)
            {
                _unsaved = false;
                Save();
            }
        }

        /// <summary>Sets the field's label in the data model and in the data file's field element.</summary>
        public void SetFieldLabel(InfoArea area, int fieldId, string label)
        {
            area.Field(fieldId).Label = label;
            Elements(_document.Root, "infoAreas", "infoArea").Where(e => Str(e, "id", null) == area.InfoAreaId)
                .SelectMany(e => e.Elements("field")).Where(f => Int(f, "id", -1) == fieldId).ToList()
                .ForEach(f => f.SetAttributeValue("label", label));
        }

        private void LoadDataModel(XElement root)
        {
            var areaElements = Elements(root, "infoAreas", "infoArea").ToList();
            foreach (XElement e in areaElements)
            {
                var area = new InfoArea
                    {
                        InfoAreaId = Str(e, "id", null),
                        InfoAreaIndex = Int(e, "index", 0),
                        InfoAreaLabel = Str(e, "label", Str(e, "id", null)),
                        InfoAreaXmlName = Str(e, "name", Str(e, "id", null)),
                        StatNoField = Int(e, "statNoField", -1),
                        SeqNoField = Int(e, "seqNoField", -1),
                        LastSeqNo = (uint)Int(e, "lastSeqNo", 0),
                        ReferenceFields = Ints(Str(e, "reference", string.Empty), ','),
                        KeyCopyFields = Ints(Str(e, "keyCopy", string.Empty), ','),
                        Element = e
                    };
                foreach (XElement f in e.Elements("field"))
                {
                    var type = Enum(f, "type", FieldDataType.Char);
                    area.Fields.Add(new DataModelFieldDetails
                        {
                            FieldId = Int(f, "id", -1),
                            FieldIdBase = Int(f, "id", -1),
                            FieldNumber = Int(f, "id", -1),
                            XmlName = Str(f, "name", null),
                            Label = Str(f, "label", Str(f, "name", null)),
                            DataType = type,
                            Length = Int(f, "length", 0),
                            // Whole numbers show no decimal digits (FieldFormats.NoDecimalDigits) unless the field names its format.
                            Format = Int(f, "format", type == FieldDataType.Long || type == FieldDataType.Short ? 4 : 0),
                            CatalogNumber = Int(f, "catalog", 0),
                            ParentCatalogFieldId = Int(f, "parentField", -1),
                            MustField = Str(f, "must", "false") == "true",
                            ViewRight = true,
                            NewRight = true,
                            UpdateRight = true,
                            DeleteRight = true,
                            NewCatalogRight = type != FieldDataType.FixedCatalog,
                            // the attribute bit of an e-mail field, as the CRM base reads the field attributes
                            Attributes = type == FieldDataType.Email ? (DataModelFieldAttribute)EmailFieldAttribute : 0
                        });
                    if (f.Attribute("link") != null)
                    {
                        area.LinkFields[Int(f, "id", -1)] = Str(f, "link", null);
                    }
                }

                InfoAreas.Add(area);
            }

            // Each declared link (source fields = target fields) also gets its reverse direction.
            foreach (XElement e in areaElements)
            {
                InfoArea source = Area(Str(e, "id", null));
                foreach (XElement l in e.Elements("link"))
                {
                    InfoArea target = Area(Str(l, "to", null));
                    // a pair "field='text'" is a source field that holds the text in every linked record
                    var all = Str(l, "fields", string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    var pairs = all.Where(p => !p.Contains("'")).Select(p => Ints(p, '=')).ToArray();
                    var link = new Link
                        {
                            Id = Int(l, "id", 0),
                            Source = source,
                            Target = target,
                            SourceFields = pairs.Select(p => p[0]).ToArray(),
                            TargetFields = pairs.Select(p => p[1]).ToArray(),
                            Type = Enum(l, "type", InfoAreaLinkType.ToOne),
                            Relation = Enum(l, "relation", InfoAreaRelationType.Parent),
                            Constants = all.Where(p => p.Contains("'")).ToDictionary(p => Ints(p.Substring(0, p.IndexOf('=')), '=')[0], p => p.Substring(p.IndexOf('=') + 1).Trim().Trim('\''))
                        };
                    link.Declared = link;
                    source.Links.Add(link);
                    target.Links.Add(new Link
                        {
                            Id = link.Id,
                            Source = target,
                            Target = source,
                            SourceFields = link.TargetFields,
                            TargetFields = link.SourceFields,
                            Type = Enum(l, "reverseType", InfoAreaLinkType.ToMany),
                            Relation = Enum(l, "reverseRelation", InfoAreaRelationType.Child),
                            Declared = link
                        });
                }
            }

            // A phone field's prefixes="XX,c,a": the info area whose record holds its country code (field c) and area code (field a).
            foreach (XElement e in areaElements)
            {
                foreach (XElement f in e.Elements("field").Where(f => f.Attribute("prefixes") != null))
                {
                    string[] prefixes = Str(f, "prefixes", null).Split(',');
                    InfoArea area = Area(Str(e, "id", null));
                    area.Field(Int(f, "id", -1)).TelephoneDetails = new DataModelFieldTelephoneDetails
                        {
                            TelephoneFieldId = Int(f, "id", -1),
                            TelephoneInfoAreaIndex = area.InfoAreaIndex,
                            PrefixInfoAreaIndex = Area(prefixes[0]).InfoAreaIndex,
                            CountryCodeFieldId = Ints(prefixes[1], ',')[0],
                            AreaCodeFieldId = Ints(prefixes[2], ',')[0],
                            ExtensionFieldId = -1
                        };
                }
            }
        }

        private sealed class SaveHold : IDisposable
        {
            private DataStore _store;

            public SaveHold(DataStore store)
            {
                _store = store;
            }

            public void Dispose()
            {
                if (_store != null)
                {
                    DataStore store = _store;
                    _store = null;
                    store.ReleaseSaves();
                }
            }
        }

        private static IEnumerable<XElement> Elements(XElement root, string container, string name)
        {
            XElement element = root.Element(container);
            return element == null ? Enumerable.Empty<XElement>() : element.Elements(name);
        }

        private static string Str(XElement e, string name, string defaultValue)
        {
            XAttribute attribute = e == null ? null : e.Attribute(name);
            return attribute == null ? defaultValue : attribute.Value;
        }

        private static int Int(XElement e, string name, int defaultValue)
        {
            string value = Str(e, name, null);
            return value == null ? defaultValue : int.Parse(value, NumberStyles.Integer, CultureInfo.InvariantCulture);
        }

        private static T Enum<T>(XElement e, string name, T defaultValue) where T : struct
        {
            string value = Str(e, name, null);
            return value == null ? defaultValue : (T)System.Enum.Parse(typeof(T), value, true);
        }

        private static int[] Ints(string text, char separator)
        {
            return text.Split(new[] { separator }, StringSplitOptions.RemoveEmptyEntries)
                .Select(s => int.Parse(s.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture)).ToArray();
        }
    }
}
