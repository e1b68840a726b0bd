/*
 * Links an image record to a catalog value in one language, keyed by catalog number, code and
 * language number. Image data is read back either through that key or from a document uid.
 */
namespace update.Crm.Contracts.Services
{
    public interface ICatalogValueImageLinkService
        {
        void LinkImageToCatalogValue(int catalogNumber, int catalogCode, int languageNumber, RecordUid imageUid);
        void RemoveCatalogValueImageLink(int catalogNumber, int catalogCode, int languageNumber);
        IImageData GetCatalogLinkedImage(int catalogNumber, int catalogCode, int languageNumber);
        IImageData GetImageData(RecordUid documentUid);
        }
}
