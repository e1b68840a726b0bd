/*
 * Provides the session's catalog service by wrapping the core session's Catalogs API and turning
 * core catalog and entry records into ICatalog and ICatalogValue objects. Init must run once
 * before use: it stores the service locator, the database schema and the vertical service, and
 * reads the tenant display setting. Every core call goes through Try, which fetches the session's
 * Catalogs on each call and rethrows failures through ExceptionTools with a message built only
 * when something fails. FieldUid overloads map the field to a CatalogUid with ToCatalogUid and
 * then delegate to the CatalogUid overloads, and integer parent codes become "#code" strings.
 * Fixed catalogs take enum member names from the vertical service and always report DisableUpdates
 * rights.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using update.Crm.Catalogs;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Catalogs;
using update.Crm.Contracts.Exceptions;
using update.Crm.Contracts.Schema;
using update.Crm.Contracts.Services;
using update.Crm.Core.Contracts;
using update.Crm.Extensions;
using update.Crm.Filters;
using update.Lib;
using update.Lib.ComponentModel;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using ISession = update.Crm.Core.Contracts.ISession;

namespace update.Crm.Services
{
    [Export(typeof (ICatalogsService), Scope = "update/Session/CrmBase/Logout")]
    internal sealed class CatalogsService : Object, ICatalogsService
    {
        #region private class Catalog

        /// <summary>
        /// Copies the core catalog's number, text, fixed flag and parent numbers once, at
        /// construction. Name and Rights stay settable because BuildCatalog fills them in after the
        /// object is created.
        /// </summary>
        private class Catalog : ICatalog
        {
            #region Construction

            public Catalog(Core.Contracts.Catalog catalog)
            {
                if (catalog == null)
                    throw new ArgumentNullException("catalog");
                CatalogNo = catalog.CatNo;
                Text = catalog.Text;
                Fixed = catalog.Fixed;
                ParentCatalogNo = catalog.ParentCatNo;
                CatalogNoCore = catalog.CatNoCore;
            }

            #endregion

            #region ICatalog Members

            public int CatalogNo { get; private set; }
            public int CatalogNoCore { get; private set; }
            public string Text { get; private set; }
            public bool Fixed { get; private set; }
            public int ParentCatalogNo { get; private set; }
            /// <summary>
            /// Set only for fixed catalogs that have an enum type in the vertical service;
            /// otherwise it stays null.
            /// </summary>
            public string Name { get; set; }
            public RightsFlags Rights { get; set; }

            #endregion
        }

        #endregion

        #region private class CatalogTextComparer

        /// <summary>
        /// Compares catalog text values.
        /// </summary>
        /// <remarks>
        /// Catalog texts are compared ordinally.
        /// </remarks>
        private static class CatalogTextComparer
        {
            /// <summary>
            /// Ordinal comparison, so it is case- and culture-sensitive: "Red" and "red" differ.
            /// Two null texts compare equal, and null never equals a non-null text.
            /// </summary>
            public static bool Equals(string text1, string text2)
            {
                return (String.CompareOrdinal(text1, text2) == 0);
            }
        }

        #endregion

        #region private class CatalogValue

        /// <summary>
        /// Mutable value object filled field by field in BuildValue(entry); Name is set later from
        /// a fixed catalog's enum type when one exists.
        /// </summary>
        private class CatalogValue : ICatalogValue
        {
            #region ICatalogValue Members

            public int Code { get; set; }
            public string Text { get; set; }

            public bool IsLocked
            {
                // Any access right other than None counts as locked.
                get { return Rights != CatalogEntryAccessRights.None; }
            }

            public CatalogEntryAccessRights Rights { get; set; }
            public Int32 TenantNo { get; set; }
            public string DisplayText { get; set; }
            public string ExternalKey { get; set; }
            public int ParentCode { get; set; }
            public int SortNumber { get; set; }
            public string Name { get; set; }
            public string Description { get; set; }
            public DateTime ValidFrom { get; set; }
            public DateTime ValidUntil { get; set; }

            #endregion

            #region Methods

            public override string ToString()
            {
                // DisplayText may carry a tenant suffix, for example "Red (12)", so it can differ
                // from Text.
                return DisplayText;
            }

            #endregion
        }

        #endregion

        #region Fields

        /// <summary>
        /// Assigned in Init and used to map info area ids to base info area indexes before every
        /// field-based core call.
        /// </summary>
        private IDatabaseSchema _databaseSchema;

        /// <summary>
        /// The service locator is still present after initialization and
        /// will be given to the services provided by the CatalogsService. The
        /// purpose is to support nested service request and release cycles
        /// that incorporate parts of the catalog maintenance.
        /// </summary>
        private IServiceLocator _services;
        /// <summary>
        /// Looks up the enum type that names the values of a fixed catalog.
        /// </summary>
        private IVerticalService _verticals;

        /// <summary>
        /// Null means not yet computed. Once BuildIsCatalogMaintenanceStation returns, the result
        /// is cached, including false.
        /// </summary>
        private bool? _isCatalogMaintenanceStation;
        /// <summary>
        /// Stays false unless the application setting supplies a value during Init.
        /// </summary>
        private bool _showTenantNoInCatalogs;

        #endregion

        #region Properties

        private ISession CoreSession
        {
            // Resolved from the locator on each access rather than cached, so each call uses
            // whatever session the locator currently returns.
            get { return _services.Get<ISession>(); }
        }

        #endregion

        #region ICatalogsService Members

        public bool IsCatalogMaintenanceStation
        {
            get
            {
                // Computed on the first read only. If the query throws anything other than access
                // denied, the field stays null and the next read tries again.
                if (_isCatalogMaintenanceStation == null)
                    _isCatalogMaintenanceStation = BuildIsCatalogMaintenanceStation();
                return _isCatalogMaintenanceStation.Value;
            }
        }

        /// <summary>
        /// Returns an empty list when the core returns null or an empty array. Each catalog goes
        /// through BuildCatalog, which makes one extra rights request per variable catalog, nested
        /// inside this Try.
        /// </summary>
        public ICollection<ICatalog> GetCatalogs(bool fixedCatalogs)
        {
            AssertInit();
            var results = new List<ICatalog>();
            return Try(cc =>
            {
                var coreCatalogs = cc.GetCatalogs(fixedCatalogs);
                if (coreCatalogs == null || coreCatalogs.Length == 0)
                    return results;
                results.AddRange(coreCatalogs.Select(BuildCatalog));
                return results;
            }, () => fixedCatalogs ? "Failed to get fixed catalogs." : "Failed to get catalogs.");
        }

        /// <summary>
        /// A catalog the core does not know raises ArgumentException inside the lambda. That
        /// exception goes through Try's catch and its message handling like any core failure.
        /// </summary>
        public ICatalog GetCatalog(CatalogUid uid)
        {
            AssertInit();
            return Try(catalogs =>
            {
                var coreCatalog = catalogs.GetCatalog(uid.CatalogNo, uid.IsFixed);
                if (coreCatalog == null)
                    throw new ArgumentException(String.Format(CultureInfo.CurrentCulture, "Failed to get catalog {0}.", uid));
                return BuildCatalog(coreCatalog);
            }, () => String.Format(CultureInfo.CurrentCulture, "Failed to get catalog {0}.", uid));
        }

        /// <summary>
        /// Same lookup as GetCatalog, but an unknown catalog yields null instead of an exception;
        /// core failures are still rethrown.
        /// </summary>
        public ICatalog TryGetCatalog(CatalogUid uid)
        {
            AssertInit();
            return Try(catalogs =>
            {
                var coreCatalog = catalogs.GetCatalog(uid.CatalogNo, uid.IsFixed);
                return coreCatalog == null ? null : BuildCatalog(coreCatalog);
            }, () => String.Format(CultureInfo.CurrentCulture, "Failed to get catalog {0}.", uid));
        }

        public ICatalog GetCatalog(FieldUid fieldUid)
        {
            AssertInit();
            // ToCatalogUid yields CatalogUid.Invalid for a field with no catalog, and that uid is
            // passed on unchanged.
            var uid = ToCatalogUid(fieldUid);
            return GetCatalog(uid);
        }

        /// <summary>
        /// Catalogs with a ParentCatalogNo above zero are hierarchical and need a parent value, so
        /// they are rejected here. The GetCatalog call opens its own Try nested inside this one.
        /// </summary>
        public ICatalogValueCollection GetValues(CatalogUid uid)
        {
            return Try(catalogs =>
            {
                var catalog = GetCatalog(uid);
                if (catalog.ParentCatalogNo > 0)
                {
                    var message = String.Format(
                        CultureInfo.CurrentCulture,
                        "Getting hierarchical catalog values for catalog {0} without a parent code is an invalid operation.",
                        uid);
                    throw new InvalidOperationException(message);
                }
                // This overload passes no language number to the core.
                var result = catalogs.GetCatalogEntries(uid.CatalogNo, uid.IsFixed);
                return BuildValues(catalog, result);
            }, () => String.Format(CultureInfo.CurrentCulture, "Failed to get catalog values for catalog {0}.", uid));
        }

        public ICatalogValueCollection GetValues(CatalogUid uid, LanguageUid language)
        {
            return Try(catalogs =>
            {
                var catalog = GetCatalog(uid);
                if (catalog.ParentCatalogNo > 0)
                {
                    var message = String.Format(
                        CultureInfo.CurrentCulture,
                        "Getting hierarchical catalog values for catalog {0} without a parent code is an invalid operation.",
                        uid);
                    throw new InvalidOperationException(message);
                }
                // Same as the overload above, except the entries are requested in the given
                // language number.
                var result = catalogs.GetCatalogEntries(uid.CatalogNo, uid.IsFixed, language.No);
                return BuildValues(catalog, result);
            }, () => String.Format(CultureInfo.CurrentCulture, "Failed to get catalog values for catalog {0}.", uid));
        }

        public ICatalogValueCollection GetValues(CatalogUid uid, int parentCatalogCode)
        {
            // The parent code becomes a string parent value, for example 7 becomes "#7", and a
            // negative code becomes null, which then takes the string overload's null path.
            return GetValues(uid, ToParentValue(parentCatalogCode));
        }

        public ICatalogValueCollection GetValues(CatalogUid uid, int parentCatalogCode, LanguageUid language)
        {
            return GetValues(uid, ToParentValue(parentCatalogCode), language);
        }

        /// <summary>
        /// Variable catalogs always read hierarchical entries with the parent value as given,
        /// including null. Fixed catalogs accept only a null parent, which falls back to the plain
        /// read; any other value is rejected outside Try, so the NotSupportedException is not
        /// passed through the ExceptionTools handling.
        /// </summary>
        public ICatalogValueCollection GetValues(CatalogUid uid, string parentCatalogValue)
        {
            if (uid.IsFixed == false)
            {
                return Try(catalogs =>
                {
                    var catalog = GetCatalog(uid);
                    var result = catalogs.GetHierarchicalCatalogEntries(uid.CatalogNo, parentCatalogValue);
                    return BuildValues(catalog, result);
                }, () => String.Format(CultureInfo.CurrentCulture, "Failed to get catalog values of a hierarchical catalog {0}.", uid));
            }
            // A fixed catalog with a null parent is treated as a request for all its values.
            if (parentCatalogValue == null)
                return GetValues(uid);
            var message = String.Format(
                CultureInfo.InvariantCulture,
                "Getting catalogs values using a parent code is not supported " +
                "for fixed catalog {0}.",
                uid);
            throw new NotSupportedException(message);
        }

        public ICatalogValueCollection GetValues(CatalogUid uid, string parentCatalogValue, LanguageUid language)
        {
            // Same branching as the overload above, with the language number added to the
            // hierarchical read.
            if (uid.IsFixed == false)
            {
                return Try(catalogs =>
                {
                    var catalog = GetCatalog(uid);
                    var result = catalogs.GetHierarchicalCatalogEntries(uid.CatalogNo, parentCatalogValue, language.No);
                    return BuildValues(catalog, result);
                }, () => String.Format(CultureInfo.CurrentCulture, "Failed to get catalog values of a hierarchical catalog {0}.", uid));
            }
            // The null-parent fallback keeps the requested language.
            if (parentCatalogValue == null)
                return GetValues(uid, language);
            var message = String.Format(
                CultureInfo.InvariantCulture,
                "Getting catalogs values using a parent code is not supported " +
                "for fixed catalog {0}.",
                uid);
            throw new NotSupportedException(message);
        }

        public ICatalogValueCollection GetValues(FieldUid fieldUid)
        {
            AssertInit();
            var uid = ToCatalogUid(fieldUid);
            return GetValues(uid);
        }

        /// <summary>
        /// For fixed catalogs a negative code means "no parent" and reads all values, while any
        /// code of zero or more is rejected. For example, -1 returns the plain values and 0 throws
        /// NotSupportedException.
        /// </summary>
        public ICatalogValueCollection GetValues(FieldUid fieldUid, int parentCatalogCode)
        {
            AssertInit();
            var uid = ToCatalogUid(fieldUid);
            if (uid.IsFixed == false)
            {
                // Variable catalogs convert the code with ToParentValue and take the hierarchical
                // string path.
                return GetValues(uid, ToParentValue(parentCatalogCode));
            }
            if (parentCatalogCode < 0)
                return GetValues(uid);
            var message = String.Format(
                CultureInfo.InvariantCulture,
                "Getting catalogs values using a parent code is not supported " +
                "for fixed catalog field {0}.",
                fieldUid);
            throw new NotSupportedException(message);
        }

        /// <summary>
        /// Same rules as the overload above, with the language carried through to both reads.
        /// </summary>
        public ICatalogValueCollection GetValues(FieldUid fieldUid, int parentCatalogCode, LanguageUid language)
        {
            AssertInit();
            var uid = ToCatalogUid(fieldUid);
            if (uid.IsFixed == false)
            {
                return GetValues(uid, ToParentValue(parentCatalogCode), language);
            }
            if (parentCatalogCode < 0)
                return GetValues(uid, language);
            var message = String.Format(
                CultureInfo.InvariantCulture,
                "Getting catalogs values using a parent code is not supported " +
                "for fixed catalog field {0}.",
                fieldUid);
            throw new NotSupportedException(message);
        }

        /// <summary>
        /// Checks the fixed flag here so the error message names the field rather than the catalog;
        /// the delegated overload repeats the same check.
        /// </summary>
        public ICatalogValueCollection GetValues(FieldUid fieldUid, string parentCatalogValue)
        {
            AssertInit();
            var uid = ToCatalogUid(fieldUid);
            if (uid.IsFixed == false)
            {
                return GetValues(uid, parentCatalogValue);
            }
            if (parentCatalogValue == null)
                return GetValues(uid);
            var message = String.Format(
                CultureInfo.InvariantCulture,
                "Getting catalogs values using a parent code is not supported " +
                "for fixed catalog field {0}.",
                fieldUid);
            throw new NotSupportedException(message);
        }

        /// <summary>
        /// Mirrors the string-parent field overload, passing the language to the delegated reads.
        /// </summary>
        public ICatalogValueCollection GetValues(FieldUid fieldUid, string parentCatalogValue, LanguageUid language)
        {
            AssertInit();
            var uid = ToCatalogUid(fieldUid);
            if (uid.IsFixed == false)
            {
                return GetValues(uid, parentCatalogValue, language);
            }
            if (parentCatalogValue == null)
                return GetValues(uid, language);
            var message = String.Format(
                CultureInfo.InvariantCulture,
                "Getting catalogs values using a parent code is not supported " +
                "for fixed catalog field {0}.",
                fieldUid);
            throw new NotSupportedException(message);
        }

        /// <summary>
        /// Adds the base-language entry and then re-reads the catalog to find the new entry by its
        /// returned code; Single throws if the code matches no entry or more than one. Each extra
        /// language text is imported with the same numeric value, parent and tenant. The result is
        /// re-read in the session language when that language is among the texts.
        /// </summary>
        public ICatalogValue AddValue(FieldUid fieldUid, [NotNull] NewCatalogValue newCatalogValue)
        {
            if (newCatalogValue == null)
                throw new ArgumentNullException("newCatalogValue");

            return Try(catalogs =>
            {
                // Captured once so each language in the loop is compared against the same session
                // language number.
                var coreSession = CoreSession;

                var infoAreaIndex = _databaseSchema.ToBaseInfoAreaIndex(fieldUid.InfoAreaId);
                var code = catalogs.AddCatalogEntry(infoAreaIndex, fieldUid.FieldId, newCatalogValue.BaseLanguageText,
                                                    newCatalogValue.ParentCatalogValue ?? string.Empty);

                var catalog = GetCatalog(fieldUid);
                int catalogNumber = catalog.CatalogNo;
                // A ParentCatalogNo of zero or more selects the hierarchical read filtered by the
                // new value's parent; a negative one reads the flat list for the catalog's fixed
                // flag.
                var coreCatalogEntry = ((catalog.ParentCatalogNo >= 0)
                                            ? catalogs.GetHierarchicalCatalogEntries(catalogNumber,
                                                                                     newCatalogValue.ParentCatalogValue)
                                            : catalogs.GetCatalogEntries(catalogNumber, catalog.Fixed))
                    .Where(e => e.NumericValue == code).Single();


                // Stays the entry read above unless one of the language texts matches the session
                // language.
                var result = coreCatalogEntry;
                if (newCatalogValue.LanguageTexts != null)
                {
                    // A parent of -1 is imported as 0, while any other parent is kept; for
                    // example, -1 becomes 0 and 5 stays 5.
                    var numericParentValue = (coreCatalogEntry.NumericParentValue == -1
                                                  ? 0
                                                  : coreCatalogEntry.NumericParentValue);
                    foreach (var languageText in newCatalogValue.LanguageTexts)
                    {
                        var catalogEntry = new NewCatalogEntry
                            {
                                Language = (LanguageCode) languageText.Language.No,
                                NumericValue = coreCatalogEntry.NumericValue,
                                ParentNumericValue = numericParentValue,
                                TenantNo = coreCatalogEntry.TenantNo,
                                TextValue = languageText.Text,
                                Lock = false
                            };
                        // Imports into the catalog number resolved from the field, not into an
                        // info area and field pair.
                        catalogs.ImportCatalogEntry(catalogNumber, catalogEntry);
                        // Only the session language needs a re-read, because that is the text the
                        // returned value should show.
                        if (coreSession.LanguageNo == languageText.Language.No)
                        {
                            result = (catalog.ParentCatalogNo >= 0
                                          ? catalogs.GetHierarchicalCatalogEntries(catalogNumber,
                                                                                   newCatalogValue.ParentCatalogValue,
                                                                                   coreSession.LanguageNo)
                                          : catalogs.GetCatalogEntries(catalogNumber, catalog.Fixed,
                                                                       coreSession.LanguageNo))
                                .Where(e => e.NumericValue == code).Single();
                        }
                    }
                }
                return BuildValue(catalog, result);
            }, () => String.Format(CultureInfo.CurrentCulture, "Failed to add a new catalog value for catalog field {0}.", fieldUid));
        }

        public MaintenanceCatalogEntry AddValue(AddNewCatalogEntryRequest request)
        {
            // Passes the request straight to the core, wrapped in Try with a fixed failure
            // message.
            return Try(catalogs => catalogs.AddCatalogEntry(request), () => "Failed to add catalog value.");
        }

        public MaintenanceCatalogEntry UpdateValue(UpdateCatalogEntryRequest request)
        {
            return Try(catalogs => catalogs.UpdateCatalogEntry(request), () => "Failed to update catalog value.");
        }

        public string CodeToText(FieldUid fieldUid, int catalogCode, string parentCatalogValue)
        {
            // Resolves the base info area index from the schema, then lets the core convert the
            // code to text within the given parent.
            return Try(
                catalogs =>
                    {
                        var infoAreaIndex = _databaseSchema.ToBaseInfoAreaIndex(fieldUid.InfoAreaId);
                        return catalogs.HierarchicalNumericValueToText(infoAreaIndex, fieldUid.FieldId, catalogCode,
                                                                       parentCatalogValue);
                    }, () => String.Format(CultureInfo.InvariantCulture, "Failed to convert catalog code to text for catalog field {0}.", fieldUid));
        }

        public string CodeToText(FieldUid fieldUid, int catalogCode)
        {
            return Try(
                catalogs =>
                    {
                        // Flat variant: no parent value is involved in the conversion.
                        var infoAreaIndex = _databaseSchema.ToBaseInfoAreaIndex(fieldUid.InfoAreaId);
                        return catalogs.NumericValueToText(infoAreaIndex, fieldUid.FieldId, catalogCode);
                    }, () => String.Format(CultureInfo.InvariantCulture, "Failed to convert catalog code to text for catalog field {0}.", fieldUid));
        }

        public int TextToCode(FieldUid fieldUid, string text, string parentCatalogValue)
        {
            return Try(
                catalogs =>
                    {
                        var infoAreaIndex = _databaseSchema.ToBaseInfoAreaIndex(fieldUid.InfoAreaId);
                        // Reads every entry under the parent and returns the first one whose text
                        // matches exactly by ordinal comparison, so "red" does not find "Red".
                        // With duplicate texts, the first entry in core order wins.
                        var result =
                            catalogs.GetHierarchicalCatalogEntries(infoAreaIndex, fieldUid.FieldId, parentCatalogValue)
                                    .Where(e => CatalogTextComparer.Equals(e.TextValue, text))
                                    .FirstOrDefault();
                        // -1 is returned when no entry text matches.
                        return (result != null ? result.NumericValue : -1);
                    }, () => String.Format(CultureInfo.InvariantCulture, "Failed to convert catalog text into a catalog code of a hierarchical catalog for catalog field {0}.", fieldUid));
        }

        public int TextToCode(FieldUid fieldUid, string text)
        {
            return Try(
                catalogs =>
                    {
                        var infoAreaIndex = _databaseSchema.ToBaseInfoAreaIndex(fieldUid.InfoAreaId);
                        // Same linear search as the hierarchical overload, over the field's flat
                        // entry list.
                        var result = catalogs.GetCatalogEntries(infoAreaIndex, fieldUid.FieldId)
                                             .Where(e => CatalogTextComparer.Equals(e.TextValue, text))
                                             .FirstOrDefault();
                        return (result != null ? result.NumericValue : -1);
                    }, () => String.Format(CultureInfo.InvariantCulture, "Failed to convert catalog text into a catalog code fir catalog field {0}.", fieldUid));
        }

        /// <summary>
        /// Converts each non-null business object into one RecordFields entry before Try runs, so
        /// conversion errors are not passed through ExceptionTools. The response copies only the
        /// first and last record ids from the core result.
        /// </summary>
        public Contracts.Services.CatalogMaintenanceResponse ExecuteMaintenance(Contracts.Services.CatalogMaintenanceRequest request)
        {
            if (request == null)
                throw new ArgumentNullException("request");

            if (request.CatalogServiceBusinessObjects == null)
            {
                throw new NotImplementedException("TODO! Implement catalog maintenance for all KW records (like in the rights module).");
            }

            var records = new List<RecordFields>();
            foreach (var businessObject in request.CatalogServiceBusinessObjects)
            {
                // Null business objects are skipped, so the record count can be lower than the
                // input count.
                if (businessObject != null)
                    records.Add(new RecordFields {InputFields = businessObject.ToFieldAndValues()});
            }

            return Try(catalogs =>
            {
                // The external station number is taken from the request unchanged.
                var coreRequest = new Core.Contracts.CatalogMaintenanceRequest
                {
                    Records = records.ToArray(),
                    ExternalStationNo = request.ExternalStationNumber
                };
                var coreResponse = catalogs.ExecuteMaintenance(coreRequest);
                return new Contracts.Services.CatalogMaintenanceResponse
                    {
                        FirstRecordId = coreResponse.FirstRecordId, 
                        LastRecordId = coreResponse.LastRecordId
                    };
            }, () => "Catalog maintenance failed.");
        }

        /// <summary>
        /// Fixed catalogs are rejected before any core call. Found entries then get their catalog
        /// text filled in by AddCatalogTextValues.
        /// </summary>
        public IList<MaintenanceCatalogEntry> FindValues(CatalogUid uid, FindCatalogEntriesOptions options)
        {
            if (uid.IsFixed)
            {
                throw new NotSupportedException(
                    string.Format(CultureInfo.InvariantCulture,
                                  "ICatalogService.FindValues() supports variable catalogs only but not for fixed catalog {0}.",
                                  uid));
            }
            return Try(catalogs =>
                {
                    var entries = catalogs.FindCatalogEntries(uid.CatalogNo, options);
                    AddCatalogTextValues(entries);
                    return entries;
                },
               () => string.Format(CultureInfo.InvariantCulture, "Failed to find catalog values in catalog {0}.", uid));
        }

        /// <summary>
        /// Searches with options alone, across catalogs, and fills in catalog texts the same way.
        /// </summary>
        public IList<MaintenanceCatalogEntry> FindValues(FindCatalogEntriesOptions options)
        {
            return Try(catalogs =>
                {
                    var entries = catalogs.FindCatalogEntries(options);
                    AddCatalogTextValues(entries);
                    return entries;
                },
               () => "Failed to find catalog values.");
        }

        /// <summary>
        /// Treats every entry's catalog and parent catalog as variable. It calls GetCatalog for
        /// each one without caching, so N entries with parents cost 2N catalog lookups, each with
        /// its own rights request. The text written is the catalog's Text, not the value's text.
        /// </summary>
        private void AddCatalogTextValues(IEnumerable<MaintenanceCatalogEntry> catalogEntries)
        {
            foreach (var entry in catalogEntries)
            {
                var entryCatalogUid = CatalogUid.Variable(entry.CatalogNo);
                var catalog = GetCatalog(entryCatalogUid);
                entry.Text = catalog.Text;
                if (entry.ParentEntry != null)
                {
                    var parentCatalogUid = CatalogUid.Variable(entry.ParentEntry.CatalogNo);
                    var parentCatalog = GetCatalog(parentCatalogUid);
                    entry.ParentEntry.Text = parentCatalog.Text;
                }
            }
        }

        public RightsFlags GetCatalogRights(CatalogUid uid)
        {
            // Fixed catalogs are read-only, so they return DisableUpdates without a core call;
            // variable catalogs cast the core rights value to RightsFlags.
            if (uid.IsFixed)
                return RightsFlags.DisableUpdates;
            return Try(
                catalogs => (RightsFlags) catalogs.GetRights(uid.CatalogNo),
                () => String.Format(CultureInfo.InvariantCulture, "Failed to get rights for catalog {0}.", uid));
        }

        /// <summary>
        /// The schema lookup runs outside Try, so its failures are not passed through
        /// ExceptionTools. The method returns CatalogUid.Invalid when the core finds no catalog for
        /// the field.
        /// </summary>
        public CatalogUid ToCatalogUid(FieldUid fieldUid)
        {
            var infoAreaIndex = _databaseSchema.ToBaseInfoAreaIndex(fieldUid.InfoAreaId);
            return Try(
                catalogs =>
                    {
                        int catalogNo;
                        bool fixedCatalog;
                        return (catalogs.TryGetCatalogNo(infoAreaIndex, fieldUid.FieldId, out catalogNo, out fixedCatalog))
                                   ? new CatalogUid(catalogNo, fixedCatalog)
                                   : CatalogUid.Invalid;
                    }, () => String.Format(CultureInfo.InvariantCulture, "Failed to get catalog uid for catalog field {0}.", fieldUid));
        }

        #endregion

        #region IInitable Members

        /// <summary>
        /// May run only once: a null locator or a second call throws. The schema and vertical
        /// service are resolved here and kept for the service's lifetime.
        /// </summary>
        public void Init(IServiceLocator services)
        {
            if (services == null)
                throw new ArgumentNullException("services");
            if (_services != null)
                throw new InvalidOperationException("This service has already been initialized.");
            _services = services;
            _databaseSchema = _services.Get<IDatabaseSchema>();
            _verticals = _services.Get<IVerticalService>();
            // The current field value, false, serves as the default when the setting has no value.
            _showTenantNoInCatalogs = ApplicationBase<ICrmBaseApplication>.Current.Settings.ShowTenantInCatalogText.ValueOrDefault(_showTenantNoInCatalogs);
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            // Clearing the locator makes AssertInit fail on later guarded calls.
            _services = null;
            GC.SuppressFinalize(this);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns an empty collection bound to the catalog when there are no entries. Otherwise it
        /// builds every value, and for fixed catalogs with an enum type it names each value whose
        /// code matches an enum member. For example, an enum with Open=1 and Closed=2 over codes 1
        /// and 3 names code 1 "Open" and leaves code 3 unnamed.
        /// </summary>
        [NotNull]
        private ICatalogValueCollection BuildValues(ICatalog catalog, ICollection<Core.Contracts.CatalogEntry> entries)
        {
            if (catalog == null)
                throw new ArgumentNullException("catalog");

            var result = new CatalogValueCollection(catalog);
            if (entries == null || entries.Count <= 0)
                return result;

            foreach (var entry in entries)
                result.Add(BuildValue(entry));

            // CATALOG.TXT: Internally defined catalog enum types may define
            // a value name as the catalog value text.
            Type enumType;
            if (catalog.Fixed && _verticals.TryGetFixedCatalogEnumType(catalog.CatalogNo, out enumType))
            {
                var names = Enum.GetNames(enumType);
                var values = Enum.GetValues(enumType);
                // GetNames and GetValues return parallel arrays, so index i pairs a name with its
                // value.
                Assumes.IsTrue(names.Length == values.Length);
                for (var i = 0; i < names.Length; i++)
                {
                    // Unboxing the enum value to int succeeds only when the enum's underlying type
                    // is int.
                    var code = (int) values.GetValue(i);
                    ICatalogValue value;
                    // Every value in the collection comes from BuildValue, so the cast to
                    // CatalogValue holds.
                    if (result.TryFromCode(code, out value))
                    {
                        ((CatalogValue) value).Name = names[i];
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Single-value counterpart of BuildValues; Enum.GetName returns null when no enum member
        /// has the code.
        /// </summary>
        private CatalogValue BuildValue(ICatalog catalog, Core.Contracts.CatalogEntry entry)
        {
            CatalogValue value = BuildValue(entry);
            Type enumType;
            if (catalog.Fixed && _verticals.TryGetFixedCatalogEnumType(catalog.CatalogNo, out enumType))
            {
                value.Name = Enum.GetName(enumType, value.Code);
            }
            return value;
        }

        /// <summary>
        /// Wraps the core catalog, names fixed catalogs after their enum type and sets rights.
        /// Variable catalogs trigger a GetCatalogRights core call inside whatever Try is already
        /// running.
        /// </summary>
        [NotNull]
        private ICatalog BuildCatalog([NotNull] Core.Contracts.Catalog coreCatalog)
        {
            if (coreCatalog == null)
                throw new ArgumentNullException("coreCatalog");

            var catalog = new Catalog(coreCatalog);
            Type enumType;
            if (catalog.Fixed && _verticals.TryGetFixedCatalogEnumType(catalog.CatalogNo, out enumType))
            {
                catalog.Name = enumType.Name;
            }
            catalog.Rights = catalog.Fixed ? RightsFlags.DisableUpdates : GetCatalogRights(CatalogUid.From(catalog));
            return catalog;
        }

        /// <summary>
        /// Guards the public members that must not run before Init or after Dispose.
        /// </summary>
        private void AssertInit()
        {
            if (_services == null)
                throw new InvalidOperationException("This method must not be called because the service has not been initialized.");
        }

        /// <summary>
        /// Queries info area "AS" for the record whose field 0 equals the application's station
        /// number, reading only field 3. The result is true only when such a record exists and
        /// field 3 is true. Access denied yields false; other exceptions propagate to the caller.
        /// </summary>
        private bool BuildIsCatalogMaintenanceStation()
        {
            try
            {
                const string StationTable = "AS";
                const int StationNumberField = 0;
                const int CatalogMaintenanceField = 3;

                var result = _services.FromInfoArea(StationTable)
                                    .Where(Filter.Equals(StationNumberField, ApplicationBase<ICrmBaseApplication>.Current.StationNumber))
                                    .Select(CatalogMaintenanceField)
                                    .ExecuteSingle();
                return (result != null && result.GetBoolean(CatalogMaintenanceField));
            }
            catch (DatabaseAccessDeniedException)
            {
                return false;
            }
        }

        /// <summary>
        /// Copies the core entry field by field. DisplayText appends the tenant number only when
        /// the setting is on and the tenant is non-zero, for example "Red" with tenant 12 becomes
        /// "Red (12)" and with tenant 0 stays "Red".
        /// </summary>
        private CatalogValue BuildValue(Core.Contracts.CatalogEntry entry)
        {
            var result = new CatalogValue();
            result.Code = entry.NumericValue;
            result.Text = entry.TextValue;
            result.DisplayText =
                (_showTenantNoInCatalogs && entry.TenantNo != 0)
                    ? String.Format(CultureInfo.CurrentCulture, "{0} ({1})", entry.TextValue, entry.TenantNo)
                    : entry.TextValue;
            result.TenantNo = entry.TenantNo;
            // The core's access rights number is cast directly to the enum, so IsLocked is true
            // for any non-zero value.
            result.Rights = (CatalogEntryAccessRights) entry.AccessRights;
            result.ExternalKey = entry.ExternalKey;
            result.ParentCode = entry.NumericParentValue;
            result.SortNumber = entry.SortNumber;
            result.Description = entry.Description;
            result.ValidFrom = entry.ValidFrom;
            result.ValidUntil = entry.ValidUntil;
            return result;
        }

        private static string ToParentValue(int parentCode)
        {
            // Negative codes mean "no parent" and become null; others are prefixed with "#", so 0
            // becomes "#0" and 42 becomes "#42".
            return (parentCode < 0) ? null : "#" + parentCode;
        }

        /// <summary>
        /// Runs one core operation against the session's Catalogs. On failure,
        /// ExceptionTools.ThrowIfTransformed receives the exception and the message, which is built
        /// only at that point; if it does not throw, the original exception is rethrown.
        /// </summary>
        private T Try<T>(Func<ICatalogs, T> action, Func<string> message)
        {
            var coreSession = CoreSession;
            try
            {
                return action.Invoke(coreSession.Catalogs);
            }
            catch (Exception ex)
            {
                if (!Application.IsEnterpriseVersion)
                    message.Invoke();
                update.Lib.ExceptionTools.ThrowIfTransformed(ex, message.Invoke());
                // A bare throw keeps the original stack trace.
                throw;
            }
        }

        #endregion
    }
}
