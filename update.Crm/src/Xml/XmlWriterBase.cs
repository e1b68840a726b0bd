/*
 * Writes CRM business data as XML through a wrapped XmlWriter: single field elements with catalog
 * and rep resolution, version info, query statements, record link and reference elements, session
 * variables, and catalog tables for the catalogs a set of business objects uses. The constructor
 * resolves everything from the settings once, namely the service locator, session, caches, XML
 * names and a type converter chosen by the format flags. WriteCatalogs first collects catalog
 * usages and their parent values, then emits a language block and two catalog sections through
 * WriteCatalogUsages and WriteCatalogValue. Record URLs are built lazily and memoized per record
 * uid in _urls, and the virtual members let subclasses change element naming and value formatting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using System.Web;
using System.Xml;
using update.Crm.Catalogs;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Catalogs;
using update.Crm.Contracts.Data;
using update.Crm.Contracts.Schema;
using update.Crm.Contracts.Services;
using update.Crm.Formats;
using update.Crm.Data;
using update.Crm.Lib;
using update.Crm.Schema;
using update.Crm.Core.Contracts;
using update.Lib;
using update.Lib.ComponentModel;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Lib.Xml;
using IQueryStatement = update.Crm.Contracts.Data.IQueryStatement;
using update.Crm.Extensions;
using ISession = update.Crm.Core.Contracts.ISession;

namespace update.Crm.Xml
{
    public class XmlWriterBase : XmlWrappingWriter
    {
        public XmlWriterBase(XmlWriter writer, XmlWriterSettingsBase settings) : this(writer, settings, false)
        {}

        /// <summary>
        /// A null settings object is replaced by default settings bound to
        /// ServiceManager.BestLocator, and settings without a locator also fall back to it. The
        /// locator must resolve here, because the session, the caches and the database schema are
        /// all taken from it.
        /// </summary>
        public XmlWriterBase(XmlWriter writer, XmlWriterSettingsBase settings, bool validate) : base(writer, validate)
        {
            var s = settings;
            if (s == null)
            {
                s = new XmlWriterSettingsBase();
                s.Services = ServiceManager.BestLocator;
            }
            Settings = s;
            Services = Settings.Services ?? ServiceManager.BestLocator;
            Assumes.NotNull(Services);

            Session = Services.Get<ICrmBaseSession>();
            // Caches passed in through the settings are reused, so several writers can share them;
            // otherwise each writer gets its own cache.
            CatalogsCache = Settings.CatalogsCache ?? new CatalogValuesCache(Services);
            RepsCache = Settings.RepsCache ?? new RepsCache(Services);

            XmlNames = Settings.XmlNames ?? XmlNamesTools.DefaultNames;

            // The XML-native flag wins over the invariant flag, and only when both are off are
            // values formatted with the session's converter. For example, with EmitXmlNativeFormat
            // and EmitInvariantFormat both true, the XML converter is used.
            if (Settings.EmitXmlNativeFormat)
            {
                TypeConverter = update.Lib.TypeConverter.XmlTypeConverter;
            }
            else if (Settings.EmitInvariantFormat)
            {
                TypeConverter = update.Lib.TypeConverter.InvariantTypeConverter;
            }
            else
            {
                TypeConverter = Session.TypeConverter;
            }

            DatabaseSchema = Services.Get<IDatabaseSchema>();
        }

        public XmlWriterSettingsBase Settings { get; private set; }

        protected ICrmBaseSession Session { get; private set; }

        protected IServiceLocator Services { get; private set; }

        protected IXmlNames XmlNames { get; private set; }

        protected ITypeConverter TypeConverter { get; private set; }

        protected ICatalogValuesCache CatalogsCache { get; private set; }

        protected IRepsCache RepsCache { get; private set; }

        protected IDatabaseSchema DatabaseSchema { get; private set; }

        #region Private Members

        private IUrlBuilderService _urlBuilder;

        /// <summary>
        /// Lazy lookup that stays null while EmitLinks is off. If the locator has no
        /// IUrlBuilderService, TryGet is called again on every access because the field remains
        /// null.
        /// </summary>
        protected IUrlBuilderService UrlBuilder
        {
            get 
            {
                if (_urlBuilder == null && Settings.EmitLinks)
                {
                    _urlBuilder = this.Services.TryGet<IUrlBuilderService>();
                }
                return _urlBuilder;
            } 
        }

        #endregion
        #region Public Methods

        /// <summary>
        /// Writes one field element with id attributes and the display text, or writes nothing when
        /// the settings filter the field out. Every attribute is written before the text, as
        /// XmlWriter requires attributes to come before element content.
        /// </summary>
        public virtual void WriteField(IBusinessObject bo, int fieldId)
        {
            var names = XmlNames;
            var ias = bo.InfoArea.Schema;
            var fs = ias[fieldId];

            var fieldCategory = fs.FieldIdBase.ToFieldCategory();
            var isVariable = fieldCategory == FieldCategory.DbVariable || fieldCategory == FieldCategory.FormVariable
                             || fieldCategory == FieldCategory.FilterVariable;

            // With EmitOnlyBaseFields, fields without a positive base id and variable fields are
            // dropped, except in info areas whose Verticals value is OutlookAndWord.
            if (Settings.EmitOnlyBaseFields && (fs.FieldIdBase <= 0 || isVariable) && ias.Verticals != InfoAreaVerticalTypes.OutlookAndWord)
            {
                return;
            }
            // When encoded fields are not wanted, binary objects and fields flagged Encoded are
            // skipped entirely, so no empty element is left behind.
            if (!Settings.EmitEncodedFields)
            {
                if (fs.DataType == FieldDataType.BinaryObject || (fs.Attributes & FieldAttributes.Encoded) != 0)
                {
                    return;
                }
            }

            WriteStartFieldElement(bo, fieldId);
            // The field id is emitted twice, under the field-number name and the fid name, and the
            // base id is added only when it is positive.
            WriteAttributeString(names.FieldNoAttribute, XmlConvert.ToString(fieldId));
            WriteAttributeString(names.FidAttribute, XmlConvert.ToString(fieldId));
            if (Settings.EmitBaseFieldIds && fs.FieldIdBase > 0)
            {
                WriteAttributeString(names.FidCoreAttribute, XmlConvert.ToString(fs.FieldIdBase));
            }
            string s;
            if (fs.IsCatalog())
            {
                // With name/value encoding, the raw stored code goes into the catalog-value
                // attribute and the element text is resolved from the catalog cache. The stored
                // value is parsed as an integer code with the current culture. The text stays
                // empty when the value is empty or the cache does not know the code.
                if (bo.CatalogValueEncoding == CatalogValueEncoding.NameValue)
                {
                    // Write catalog key/index separately
                    var val = bo.Get(fieldId);
                    WriteAttributeString(names.CatNoAttribute, fs.CatalogNo.ToString(CultureInfo.InvariantCulture));
                    WriteAttributeString(names.CatValAttribute, val);

                    s = string.Empty;
                    if (!string.IsNullOrEmpty(val))
                    {
                        ICatalogValue cv;
                        var values = CatalogsCache.GetValues(bo, fieldId);
                        if (values != null && values.TryFromCode(int.Parse(val, CultureInfo.CurrentCulture), out cv))
                        {
                            this.WriteAttributeStringIfNotNullOrEmpty(names.ExtKeyAttribute, cv.ExternalKey);
                            // A tenant number of zero is not written.
                            if (cv.TenantNo != 0)
                            {
                                WriteAttributeString(names.TenantNoAttribute, cv.TenantNo.ToString(CultureInfo.InvariantCulture));
                            }
                            s = cv.Text;
                        }
                    }
                }
                else
                {
                    s = FormatField(bo, fieldId);
                }
            }
            else if (fs.IsRepField() && Settings.EmitRepNames)
            {
                // An auto-increment rep field holds a single numeric rep id resolved to one name,
                // while other rep fields hold a participant string resolved to a list of names.
                // Both lookups are "Try" variants and may yield null, in which case no text is
                // written.
                s = (fs.DataType == FieldDataType.AutoIncrement)
                    ? RepsCache.TryGetName(bo.GetInt32(fieldId))
                    : RepsCache.TryGetParticipantNames(bo.Get(fieldId));
            }
            else
            {
                s = FormatField(bo, fieldId);
            }
            // Date, time and numeric fields get an extra Value attribute in invariant form unless
            // the element text is already invariant. For example, EmitInvariantFormat true with
            // EmitXmlNativeFormat false skips it, while EmitXmlNativeFormat true always adds it.
            if (!Settings.EmitInvariantFormat || Settings.EmitXmlNativeFormat)
                if (fs.DataType == FieldDataType.DateTime ||
                        fs.DataType == FieldDataType.Double ||
                        fs.DataType == FieldDataType.Time ||
                        fs.DataType == FieldDataType.Decimal ||
                        fs.DataType == FieldDataType.Int32 ||
                        fs.DataType == FieldDataType.AutoIncrement)
                {
                    var convertedValue = FormatField(bo, fieldId, update.Lib.TypeConverter.InvariantTypeConverter);

                    this.WriteAttributeStringIfNotNullOrEmpty(names.ValueAttribute, convertedValue);
                }
            this.WriteStringIfNotNullOrEmpty(s);

            WriteEndElement();
        }

        /// <summary>
        /// Writes a Version block with the application version, language code, station number,
        /// login name and creation time.
        /// </summary>
        public virtual void WriteVersion()
        {
            WriteStartElement("Version");
            var s = Session;
            var app = s.Application;
            WriteElementString("WebVersion", app.VersionString);
            WriteElementString("LangId", XmlConvert.ToString((int)s.Language.Code));
            WriteElementString("StationNo", XmlConvert.ToString(app.StationNumber));
            WriteElementString("User", s.User.LoginName);
            // RoundtripKind keeps the local DateTime kind, so the timestamp carries the local
            // offset.
            WriteElementString("Created", XmlConvert.ToString(DateTime.Now, XmlDateTimeSerializationMode.RoundtripKind));
            WriteEndElement();
        }

        /// <summary>
        /// A null statement writes nothing. Preparation and expression evaluation run on a clone,
        /// not on the caller's instance, and the result is converted to a QueryFormatBody that
        /// writes itself into this writer.
        /// </summary>
        public virtual void Write(IQueryStatement statement)
        {
            if (statement == null)
            {
                return;
            }

            statement = (IQueryStatement)statement.Clone();

            // Variables are skipped while preparing, and only unprepared statements are prepared.
            if (!statement.IsPrepared)
                statement.Prepare(this.Services, ExpressionEvaluationPolicies.SkipVariables);

            statement.EvaluateExpressions(Services);

            var qf = new QueryFormatBody();
            qf.FromQueryCommand(Services, new QueryCommand { Statement = statement });
            qf.WriteXml(this);
        }

        /// <summary>
        /// Writes a link element holding the URL and a reference element holding the title for one
        /// record, or nothing when no URL builder is available. A null built URL is cached as well,
        /// so it is not rebuilt, and it produces two empty elements.
        /// </summary>
        public virtual void WriteUrls(RecordUid uid)
        {
            if (Settings.ExportPhysicalInfoAreaIds)
            {
                uid = RecordUid.From(uid.InfoAreaId.ToBaseInfoAreaId(), uid.RecordId);
            }

            var urlService = UrlBuilder;
            if (urlService == null)
            {
                return;
            }

            if (_urls == null)
            {
                _urls = new Dictionary<RecordUid, IRecordUrl>();
            }

            IRecordUrl url;
            if (!_urls.TryGetValue(uid, out url))
            {
                url = urlService.BuildUrl(Services, uid, null);
                _urls.Add(uid, url);
            }

            var names = XmlNames;
                WriteStartElement(names.FieldLinkTag);
                WriteAttributeString(names.TableShortAttribute, uid.InfoAreaId);
                this.WriteStringIfNotNullOrEmpty(url != null ? url.Url : null);
                WriteEndElement();

                WriteStartElement(names.FieldRefTag);
                WriteAttributeString(names.TableShortAttribute, uid.InfoAreaId);
                this.WriteStringIfNotNullOrEmpty(url != null ? url.Title : null);
                WriteEndElement();
        }

        /// <summary>
        /// Always emits the variables container, which is left empty when the session returns no
        /// values. Each variable's type attribute is its FieldDataType value cast to a single
        /// character.
        /// </summary>
        public virtual void WriteVariables()
        {
            var names = XmlNames;
            var session = Services.Get<ISession>();
            var options = new GetVariableValuesOptions();

            var vars = session.GetVariableValues(options);
            WriteStartElement(names.VariablesTag);
            if (vars == null)
            {
                WriteEndElement(); // variables
                return;
            }
            foreach (var kv in vars)
            {
                var val = kv.Value;
                WriteStartElement(names.VariableTag);
                WriteAttributeString(names.VariableNameAttribute, kv.Key);
                WriteAttributeString(names.FieldTypeAttribute, ((char) (int) val.DataType).ToString(CultureInfo.InvariantCulture));
                // Catalog attributes are added only for catalog-typed variables with a positive
                // catalog number. The second GetCatalog argument asks for the fixed catalog when
                // the type is FixedCatalog.
                if ((val.DataType == FieldDataType.VariableCatalog || val.DataType == FieldDataType.FixedCatalog) && val.CatNo > 0)
                {
                    WriteAttributeString(names.CatNoAttribute, val.CatNo.ToString(CultureInfo.InvariantCulture));
                    var cat = session.Catalogs.GetCatalog(val.CatNo, val.DataType == FieldDataType.FixedCatalog);
                    if (Settings.EmitBaseFieldIds && cat.CatNoCore > 0)
                    {
                        WriteAttributeString(names.CatNoCoreAttribute, cat.CatNoCore.ToString(CultureInfo.InvariantCulture));
                    }
                    if (cat.ParentCatNo > 0)
                    {
                        WriteAttributeString(names.ParCatNoAttributeEx, cat.ParentCatNo.ToString(CultureInfo.InvariantCulture));
                    }
                    WriteAttributeString(names.CatValAttribute, val.CatNumericValue.ToString(CultureInfo.InvariantCulture));
                }

                WriteString(val.Value);
                WriteEndElement(); // var
            }
            WriteEndElement(); // variables
        }

        /// <summary>
        /// Two passes. First, each catalog referenced by any field of the given objects is resolved
        /// once into a CatalogUsage keyed by CatalogUid, together with the parent codes actually
        /// set on the objects. Second, the language block and the variable and fixed catalog
        /// sections are written.
        /// </summary>
        public virtual void WriteCatalogs(IEnumerable<IBusinessObject> businessObjects)
        {
            Requires.NotNull(businessObjects, "businessObjects");

            var cache = CatalogsCache;

            var cs = Services.Get<ICatalogsService>();

            // Make a list of all catalogs used by the BO's (only baseentries and parent cats)
            var catalogs = new Dictionary<CatalogUid, CatalogUsage>();
            foreach (var bo in businessObjects)
            {
                var ias = bo.InfoArea.Schema;
                foreach (var fieldId in bo.FieldIds)
                {
                    var fs = ias[fieldId];
                    if (fs.IsCatalog())
                    {
                        var uid = CatalogUid.From(fs);

                        // Check catalog for usage
                        CatalogUsage usage;
                        if (!catalogs.TryGetValue(uid, out usage))
                        {
                            usage = new CatalogUsage
                            {
                                Catalog = cs.GetCatalog(uid),
                                Parent = fs.HasParentCatalog() ? cs.GetCatalog(FieldUid.From(fs.InfoAreaId, fs.CatalogParentFieldId)) : null
                            };

                            // A catalog without a positive core number is not kept under
                            // EmitOnlyBaseFields. Its usage is still used for the current field,
                            // is rebuilt for each later field of the same catalog, and is never
                            // written.
                            if (!Settings.EmitOnlyBaseFields || usage.Catalog.CatalogNoCore > 0)
                            {
                                catalogs.Add(uid, usage);
                            }
                        }

                        // Check parent catalog value in use
                        if (fs.HasParentCatalog() && bo.IsSet(fs.CatalogParentFieldId))
                        {
                            var code = bo.GetInt32(fs.CatalogParentFieldId);
                            if (!usage.ContainsParentCode(code))
                            {
                                var pcv = cache.ValueFromCode(CatalogUid.From(usage.Parent), code);
                                if (pcv != null)
                                {
                                    usage.AddParentValue(pcv);
                                }
                            }
                        }
                    }
                }
            }

            var names = XmlNames;
            // CurrentLanguage and BaseLanguage are written before the catalogs so a reader can
            // interpret the LangId on each entry.
            var currentLangNo = Services.Get<ISession>().CatalogLanguage;
            var baseLang = Services.Get<ILanguagesService>().CatalogBaseLanguage;


            WriteStartElement("Languages");

            // Emit current language element
            WriteStartElement("CurrentLanguage");
            WriteAttributeString(names.LangIdAttribute, currentLangNo.ToString(CultureInfo.InvariantCulture));
            WriteEndElement();

            // Emit base language element
            WriteStartElement("BaseLanguage");
            WriteAttributeString(names.LangIdAttribute, baseLang.No.ToString(CultureInfo.InvariantCulture));
            WriteEndElement();

            WriteEndElement(); // Languages


            // The two filters are complementary on Catalog.Fixed, so each kept usage lands in
            // exactly one of the two sections.
            WriteStartElement(names.CataloguesTag);
            WriteCatalogUsages(catalogs.Values, u => !u.Catalog.Fixed);
            WriteEndElement();

            WriteStartElement(names.FixedCataloguesTag);
            WriteCatalogUsages(catalogs.Values, u => u.Catalog.Fixed);
            WriteEndElement();
        }
        #endregion

        #region Protected Members

        /// <summary>
        /// The default formatting goes through the converter chosen in the constructor. The
        /// overload lets WriteField force the invariant converter for the Value attribute.
        /// </summary>
        protected virtual string FormatField(IBusinessObject bo, int fieldId)
        {
            return FormatField(bo, fieldId, TypeConverter);
        }

        protected virtual string FormatField(IBusinessObject bo, int fieldId, ITypeConverter typeConverter)
        {
            return bo.Format(fieldId, typeConverter);
        }

        /// <summary>
        /// Schema names and labels are passed through XmlConvert.EncodeName so that spaces or other
        /// invalid characters still give a legal element name; otherwise the element is named
        /// "field".
        /// </summary>
        protected virtual void WriteStartFieldElement(IBusinessObject bo, int fieldId)
        {
            switch (Settings.FieldXmlElementNameOption)
            {
                case FieldXmlElementNameOption.EnglishOriginalFieldNames:
                    WriteStartElement(XmlConvert.EncodeName(bo.InfoArea.Schema[fieldId].Name));
                    break;
                case FieldXmlElementNameOption.FieldLabels:
                    WriteStartElement(XmlConvert.EncodeName(bo.InfoArea.Schema[fieldId].Label));
                    break;
                default:
                    WriteStartElement("field");
                    break;
            }
        }

        /// <summary>
        /// Opens the table element and writes its attributes but leaves it open, so the caller must
        /// write the matching end element. With physical ids, the base schema is used when one
        /// exists, and the prefix attribute appears only for a non-null alias.
        /// </summary>
        protected virtual void WriteTableStartElement(IBusinessObject bo, string alias = null)
        {
            var names = XmlNames;
            WriteStartElement(names.TableTag);

            var ias = bo.InfoArea.Schema;
            if (Settings.ExportPhysicalInfoAreaIds)
            {
                ias = ias.Base ?? ias;
            }

            WriteAttributeString(names.TableShortAttribute, ias.InfoAreaId);
            WriteAttributeString(names.TableNameAttribute, ias.InfoAreaName);
            if (Settings.EmitBaseFieldIds)
            {
                this.WriteAttributeStringIfNotNullOrEmpty(names.TableCoreAttribute, ias.InfoAreaIdBase);
            }
            WriteAttributeString(names.RecIdAttribute, bo.Uid.RecordId.ToString());
            this.WriteAttributeStringIfNotNull(names.PrefixAttribute, alias);
            WriteAttributeString(names.TableLabelAttribute, ias.InfoAreaLabel);
        }

        protected virtual void WriteTableStartElement()
        {
            WriteStartElement(XmlNames.TableTag);
        }

        #endregion

        #region Private Members

        /// <summary>
        /// Per-writer URL memo, created on the first WriteUrls call that has a URL builder.
        /// </summary>
        Dictionary<RecordUid, IRecordUrl> _urls;

        /// <summary>
        /// For a catalog without recorded parent values, all unlocked entries are written in the
        /// current language. When the base language differs, base-language entries whose code is
        /// missing from that set or whose text differs are then written tagged with the base
        /// language. For example, code 3 with the text "Rot" in the current language and "Red" in
        /// the base language produces two entries.
        /// </summary>
        private void WriteCatalogUsages(IEnumerable<CatalogUsage> usages, Func<CatalogUsage, bool> filter)
        {
            var session = Services.Get<ISession>();
            var languages = Services.Get<ILanguagesService>();

            var currentLang = languages.ToLanguageUid(session.CatalogLanguage);
            var baseLang = languages.CatalogBaseLanguage;
            var cache = CatalogsCache;
            foreach (var usage in usages.Where(filter))
            {
                var uid = CatalogUid.From(usage.Catalog);

                // Loop all top level catalog entries (not dependent on parent catalog)
                if (usage.ParentValues == null)
                {
                    // These values are fetched without a language argument and serve as the set
                    // that base-language entries are compared against.
                    var base1 = cache.GetValues(uid);
                    if (base1 != null)
                    {
                        foreach (var entry in base1.Where(e => !e.IsLocked))
                        {
                            WriteCatalogValue(usage, entry, null, currentLang);
                        }

                        // Now write any entries unique for base language
                        if (currentLang != baseLang)
                        {
                            var base2 = cache.GetValues(uid, baseLang);
                            if (base2 != null)
                            {
                                foreach (var entry in base2)
                                {
                                    ICatalogValue cv;
                                    // The comparison is ordinal, so text differing only in case
                                    // also counts as unique and is emitted.
                                    if (!base1.TryFromCode(entry.Code, out cv) || string.Compare(cv.Text, entry.Text, StringComparison.Ordinal) != 0)
                                    {
                                        WriteCatalogValue(usage, entry, null, baseLang);
                                    }
                                }
                            }
                        }
                    }

                    continue;
                }

                // Catalog is dependent on parent catalog
                // Write all entries in current language
                foreach (var pv in usage.ParentValues)
                {
                    var parCode = pv.Code;
                    var base1 = cache.GetValues(uid, parCode);
                    if (base1 != null)
                    {
                        foreach (var entry in base1.Where(e => !e.IsLocked))
                        {
                            WriteCatalogValue(usage, entry, pv, currentLang);
                        }

                        // Now write any entries unique for base language
                        if (currentLang != baseLang)
                        {
                            var base2 = cache.GetValues(uid, parCode, baseLang);
                            if (base2 != null)
                            {
                                foreach (var entry in base2)
                                {
                                    ICatalogValue cv;
                                    if (!base1.TryFromCode(entry.Code, out cv) || string.Compare(cv.Text, entry.Text, StringComparison.Ordinal) != 0)
                                    {
                                        WriteCatalogValue(usage, entry, pv, baseLang);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes one catalog entry element. The type is "X" for fixed catalogs and "K" otherwise,
        /// and the code, tenant, language, sort number and external key are always present. Parent
        /// code, parent catalog number and parent external key are added only for entries written
        /// under a parent value.
        /// </summary>
        private void WriteCatalogValue(CatalogUsage usage, ICatalogValue entry, ICatalogValue parent, LanguageUid language)
        {
            var names = XmlNames;
            WriteStartElement(names.CatalogueTag);
            WriteAttributeString(names.TypeAttribute, usage.Catalog.Fixed ? 'X'.ToString(CultureInfo.InvariantCulture) : 'K'.ToString(CultureInfo.InvariantCulture));
            WriteAttributeString(names.CatNoAttribute, usage.Catalog.CatalogNo.ToString(CultureInfo.InvariantCulture));
            if (Settings.EmitBaseFieldIds && usage.Catalog.CatalogNoCore > 0)
            {
                WriteAttributeString(names.CatNoCoreAttribute, usage.Catalog.CatalogNoCore.ToString(CultureInfo.InvariantCulture));
            }
            WriteAttributeString(names.CatValAttribute, entry.Code.ToString(CultureInfo.InvariantCulture));
            WriteAttributeString(names.TenantNoAttribute, entry.TenantNo.ToString(CultureInfo.InvariantCulture));
            WriteAttributeString(names.LangIdAttribute, language.No.ToString(CultureInfo.InvariantCulture));
            WriteAttributeString(names.SortNumberAttribute, entry.SortNumber.ToString(CultureInfo.InvariantCulture));
            WriteAttributeString(names.ExtKeyAttribute, entry.ExternalKey);
            if (parent != null)
            {
                WriteAttributeString(names.ParCatValAttribute2, parent.Code.ToString(CultureInfo.InvariantCulture));
                WriteAttributeString(names.ParCatNoAttribute2, usage.Parent.CatalogNo.ToString(CultureInfo.InvariantCulture));
                WriteAttributeString(names.ParCatExtKey, parent.ExternalKey);
            }
            WriteString(entry.Text);
            WriteEndElement(); // cat
        }
        #endregion

        /// <summary>
        /// Tracks one catalog in use, its parent catalog, and the parent values seen on the
        /// objects. ParentValues stays null until a parent value is added, and WriteCatalogUsages
        /// then treats the catalog as top-level even if it has a parent.
        /// </summary>
        private class CatalogUsage
        {
            public ICatalog Catalog { get; set; }

            public ICatalog Parent { get; set; }

            [CanBeNull]
            public IList<ICatalogValue> ParentValues { get; private set; }

            /// <summary>
            /// Linear scan that returns false while no parent value has been recorded.
            /// </summary>
            public bool ContainsParentCode(int parentCode)
            {
                return ParentValues != null
                    && ParentValues.Any(pv => pv.Code == parentCode);
            }

            /// <summary>
            /// Creates the list on first use. Duplicates are not checked here, because
            /// WriteCatalogs calls ContainsParentCode first.
            /// </summary>
            public void AddParentValue([NotNull] ICatalogValue parent)
            {
                if(parent == null)
                {
                    throw new ArgumentNullException("parent");
                }
                if(ParentValues == null)
                {
                    ParentValues = new List<ICatalogValue>();
                }

                ParentValues.Add(parent);
            }
        }
    }
}
