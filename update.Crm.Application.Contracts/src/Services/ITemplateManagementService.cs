/*
 * Contract for template management: creating, loading, saving, importing and exporting templates
 * and their items, finding referenced and changed items, and handling the data model lock. Most
 * operations take a dedicated request object and return a matching response type. GetDataModelLock
 * takes no request, while ReleaseDataModelLock takes one, and together they form the lock pair.
 */
using update.Crm.Contracts.TemplateManagement;
using update.Lib.Contracts.Services;

namespace update.Crm.Contracts.Services {
    public interface ITemplateManagementService {

        string SystemLockedUser { get; }

        NewTemplateResponse NewTemplate();

        LoadTemplateResponse LoadTemplate(string templateUri);

        void SaveTemplate(SaveTemplateRequest request);

        TemplateItemResponse LoadTemplateItem(TemplateItemRequest request);

        FindTemplateItemResponse FindTemplateItems(FindTemplateItemRequest request);

        GetReferencedItemsResponse GetReferencedTemplateItems(GetReferencedItemsRequest request);

        GetChangedItemsResponse GetChangedTemplateItems(GetChangedItemsRequest request);

        void ImportTemplate(ImportTemplateRequest request);

        ExportTemplateItemBodyResponse ExportTemplateItemBody(ExportTemplateItemBodyRequest request);

        ImportTemplateItemResponse ImportTemplateItem(ImportTemplateItemRequest request);

        MatchupTemplateItemResponse MatchupTemplateItem(MatchupTemplateItemRequest request);

        SaveTemplateItemResponse SaveTemplateItem(SaveTemplateItemRequest request);

        ReplaceTemplateReferenceResponse ReplaceTemplateReference(ReplaceTemplateReferenceRequest request);

        DeleteTemplateItemResponse DeleteTemplateItem(DeleteTemplateItemRequest request);

        StationLanguagesResponse GetStationLanguages(StationLanguagesRequest request);

        ImportCatalogServiceItemsResponse ImportCatalogServiceItems(ImportCatalogServiceItemsRequest request);

        /// <summary>
        /// The CA1024 suppression keeps this as a method even though code analysis suggests a
        /// property.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        GetDataModelLockResponse GetDataModelLock();

        ReleaseDataModelLockResponse ReleaseDataModelLock(ReleaseDataModelLockRequest request);

        bool UpdateFormatItemsVersion(UpdateFormatsVersionRequest request);

        string GetDescription(GetDescriptionRequest request);

        /// <summary>
        /// Unlike most members, takes a uri and a filter rather than one request object, and
        /// returns only a flag.
        /// </summary>
        bool AreItemsAvailable(string uri, ChangedItemsFilterRequest filterRequest);

        string GetFieldFilterString(
            FieldFilterRequest fieldFilterRequest,
            bool decodeFieldId = false,
            bool decodeValue = false);
    }
}
