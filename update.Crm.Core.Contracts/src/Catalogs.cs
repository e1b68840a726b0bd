/*
 * Declares the contract for reading and maintaining catalogs, the pick lists behind catalog
 * fields, along with the data objects exchanged through it. A catalog is addressed either by its
 * number plus a fixed or variable flag, or through the info area index and field id of a field
 * that uses it. TryGetCatalogNo turns the second form into the first. Reading returns CatalogEntry
 * rows in one language, and the hierarchical overloads narrow them to the entries under a parent
 * catalog value. Maintenance calls exchange MaintenanceCatalogEntry objects that carry every
 * language of one value at once.
 */
namespace update.Crm.Core.Contracts
{
    using System;
    using update.Lib.Contracts;

    /// <summary>Variable and fixed catalogs (pick lists) with their per-language texts, codes, hierarchy and tenants.</summary>
    public interface ICatalogs
    {
        Catalog[] GetCatalogs(bool fixedCatalogs);

        Catalog GetCatalog(int catalogNo, bool fixedCatalog);

        CatalogEntry[] GetCatalogEntries(int catalogNo, bool fixedCatalog);

        /// <summary>
        /// The languageNo overload asks for the entries in one given language; the overload above
        /// leaves the language choice to the implementation.
        /// </summary>
        CatalogEntry[] GetCatalogEntries(int catalogNo, bool fixedCatalog, int languageNo);

        CatalogEntry[] GetCatalogEntries(int infoAreaIndex, int fieldId);

        CatalogEntry[] GetHierarchicalCatalogEntries(int catalogNo, string parentCatalogValue);

        CatalogEntry[] GetHierarchicalCatalogEntries(int catalogNo, string parentCatalogValue, int languageNo);

        /// <summary>
        /// Field-addressed variant: the catalog is found from the info area index and field id
        /// instead of a catalog number.
        /// </summary>
        CatalogEntry[] GetHierarchicalCatalogEntries(int infoAreaIndex, int fieldId, string parentCatalogValue);

        MaintenanceCatalogEntry[] FindCatalogEntries(FindCatalogEntriesOptions options);

        MaintenanceCatalogEntry[] FindCatalogEntries(int catalogNo, FindCatalogEntriesOptions options);

        /// <summary>Adds a value in the base language; its numeric code.</summary>
        int AddCatalogEntry(int infoAreaIndex, int fieldId, string text, string parentCatalogValue);

        /// <summary>
        /// Unlike the overload above, which takes one base-language text and returns only the code,
        /// this form creates a value with all its languages at once and returns it in maintenance
        /// form.
        /// </summary>
        MaintenanceCatalogEntry AddCatalogEntry(AddNewCatalogEntryRequest request);

        MaintenanceCatalogEntry UpdateCatalogEntry(UpdateCatalogEntryRequest request);

        void ImportCatalogEntry(int catalogNo, NewCatalogEntry entry);

        /// <summary>
        /// Turns a stored numeric code of a catalog field back into its text; the hierarchical
        /// variant also takes the parent value, since codes are looked up under it.
        /// </summary>
        string NumericValueToText(int infoAreaIndex, int fieldId, int numericValue);

        string HierarchicalNumericValueToText(int infoAreaIndex, int fieldId, int numericValue, string parentCatalogValue);

        /// <summary>
        /// Maps a catalog field to the catalog number and kind that the catalogNo and fixedCatalog
        /// overloads take.
        /// </summary>
        bool TryGetCatalogNo(int infoAreaIndex, int fieldId, out int catalogNo, out bool fixedCatalog);

        int GetRights(int catalogNo);

        CatalogMaintenanceResponse ExecuteMaintenance(CatalogMaintenanceRequest request);
    }

    /// <summary>
    /// CatNo and CatNoCore are two separate numbers carried for one catalog, and Fixed tells which
    /// of the two catalog kinds it belongs to.
    /// </summary>
    public class Catalog
    {
        public int CatNo { get; set; }

        public int CatNoCore { get; set; }

        public int ParentCatNo { get; set; }

        public bool Fixed { get; set; }

        public string Text { get; set; }
    }

    /// <summary>
    /// One catalog value in one language: NumericValue is the code that NumericValueToText turns
    /// back into TextValue. ValidFrom and ValidUntil bound the period the value applies to.
    /// </summary>
    public class CatalogEntry
    {
        public int NumericValue { get; set; }

        public int NumericParentValue { get; set; }

        public string TextValue { get; set; }

        public string ExternalKey { get; set; }

        public int TenantNo { get; set; }

        public int SortNumber { get; set; }

        public string Description { get; set; }

        public DateTime ValidFrom { get; set; }

        public DateTime ValidUntil { get; set; }

        public int AccessRights { get; set; }
    }

    /// <summary>A catalog value in one language, to import.</summary>
    public class NewCatalogEntry
    {
        /// <summary>
        /// Each import item is a single language of a value; importing several languages of one
        /// value means several calls with the same NumericValue.
        /// </summary>
        public LanguageCode Language { get; set; }

        public int NumericValue { get; set; }

        public int ParentNumericValue { get; set; }

        public int TenantNo { get; set; }

        public string TextValue { get; set; }

        public bool Lock { get; set; }
    }

    /// <summary>A catalog value with all its languages, as the catalog maintenance sees it.</summary>
    public class MaintenanceCatalogEntry
    {
        public int CatalogNo { get; set; }

        public int CatalogCode { get; set; }

        public int TenantNo { get; set; }

        public string Text { get; set; }

        /// <summary>
        /// The parent value is nested as a full entry, so a hierarchy is read by following
        /// ParentEntry links upward.
        /// </summary>
        public MaintenanceCatalogEntry ParentEntry { get; set; }

        public MaintenanceCatalogEntryLanguage[] Languages { get; set; }
    }

    public class MaintenanceCatalogEntryLanguage
    {
        /// <summary>
        /// One element per language: CatalogLanguage holds the language number, and Locked and
        /// AccessRights apply to this language's entry only.
        /// </summary>
        public int CatalogLanguage { get; set; }

        public int CatalogCode { get; set; }

        public string Text { get; set; }

        public string ExternalKey { get; set; }

        public int SortNumber { get; set; }

        public bool Locked { get; set; }

        public int AccessRights { get; set; }

        public string Description { get; set; }

        public DateTime ValidFrom { get; set; }

        public DateTime ValidUntil { get; set; }
    }

    public class FindCatalogEntriesOptions
    {
        /// <summary>
        /// CatalogLanguages lists the language numbers to search; the other properties give the
        /// external key, tenant and text to match.
        /// </summary>
        public int[] CatalogLanguages { get; set; }

        public string ExternalKey { get; set; }

        public int TenantNo { get; set; }

        public string Text { get; set; }
    }

    public class AddNewCatalogEntryRequest
    {
        public int CatalogNo { get; set; }

        public int ParentCatalogCode { get; set; }

        public int TenantNo { get; set; }

        public MaintenanceCatalogEntryLanguage[] Languages { get; set; }
    }

    /// <summary>
    /// Adds no members: an update carries exactly the data of an add request, and only the separate
    /// type tells UpdateCatalogEntry apart from AddCatalogEntry.
    /// </summary>
    public class UpdateCatalogEntryRequest : AddNewCatalogEntryRequest
    {
    }

    /// <summary>Catalog maintenance over the given records of the catalog maintenance info area.</summary>
    public class CatalogMaintenanceRequest
    {
        /// <summary>
        /// Each element holds one record's input values as field id and value pairs.
        /// </summary>
        public RecordFields[] Records { get; set; }

        public long ExternalStationNo { get; set; }
    }

    public class CatalogMaintenanceResponse
    {
        public long FirstRecordId { get; set; }

        public long LastRecordId { get; set; }
    }

    public class RecordFields
    {
        public FieldAndValue[] InputFields { get; set; }
    }
}
