using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using update.Crm.BusinessObjects;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.Links;
using update.Crm.Contracts.Services;
using update.Crm.Extensions;
using update.Crm.Filters;
using update.Crm.Schema;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;

namespace update.Crm.Services
{
    /// <summary>
    /// The images of catalog values: a record of info area CL (catalog link) names the catalog value (catalog number,
    /// code and catalog language) and links it to the document (a D1 record) that holds the image. Init must run before
    /// any other member is used.
    /// </summary>
    [Export(typeof(ICatalogValueImageLinkService), Scope = "update/Session/CrmBase")]
    internal sealed class CatalogValueImageLinkService : ICatalogValueImageLinkService, IInitAndDisposableService
    {
        private const string CatalogLinksInfoAreaId = "CL";
        private IServiceLocator _services;

        public void Init(IServiceLocator services)
        {
            if (services == null)
            {
                throw new ArgumentNullException("services");
            }
            _services = services;
        }

        public void Dispose()
        {
            _services = null;
        }

        private IInfoAreaService CatalogLinks
        {
            get { return _services.GetInfoAreaService(CatalogLinksInfoAreaId); }
        }

        /// <summary>
        /// Links the image document to the catalog value in the language, in place of the image it had.
        /// </summary>
        public void LinkImageToCatalogValue(int catalogNumber, int catalogCode, int languageNumber, RecordUid imageUid)
        {
            if (!imageUid.IsValid || !_services.GetInfoAreaService(imageUid.InfoAreaId).Exists(imageUid.RecordId))
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Failed to link an image to catalog value {0}/{1}! The image {2} does not exist.", catalogNumber, catalogCode, imageUid), "imageUid");
            }
            RemoveCatalogValueImageLink(catalogNumber, catalogCode, languageNumber);

            var bo = new BusinessObject(CatalogLinks);
            bo.Set(CatalogLinkFieldIds.CatalogNumber, catalogNumber.ToString(CultureInfo.InvariantCulture));
            bo.Set(CatalogLinkFieldIds.CatalogCode, catalogCode.ToString(CultureInfo.InvariantCulture));
            bo.Set(CatalogLinkFieldIds.CatalogLanguageNumber, languageNumber.ToString(CultureInfo.InvariantCulture));
            var command = CatalogLinks.CreateCommand<INewCommand>();
            command.BusinessObject = bo;
            command.Links = new List<IBusinessObjectLink> { imageUid.AsLink() };
            command.Execute();
        }

        public void RemoveCatalogValueImageLink(int catalogNumber, int catalogCode, int languageNumber)
        {
            foreach (IBusinessObject link in Find(catalogNumber, catalogCode, languageNumber))
            {
                link.Delete();
            }
        }

        /// <summary>The image linked to the catalog value in the language; null when it has none.</summary>
        public IImageData GetCatalogLinkedImage(int catalogNumber, int catalogCode, int languageNumber)
        {
            IBusinessObject link = Find(catalogNumber, catalogCode, languageNumber).FirstOrDefault();
            if (link == null)
            {
                return null;
            }
            RecordId imageId = RecordId.FromStatNoSeqNo(link.GetInt32(CatalogLinkFieldIds.LinkStatNo), link.GetInt32(CatalogLinkFieldIds.LinkSeqNo));
            return GetImageData(RecordUid.From(link.Get(CatalogLinkFieldIds.LinkInfoArea), imageId));
        }

        /// <summary>
        /// The image of the document: its name, format, size, contents (base 64) and its width and height (read from a
        /// PNG, GIF or JPEG header; 0 for other formats). Null when the document does not exist.
        /// </summary>
        public IImageData GetImageData(RecordUid documentUid)
        {
            if (!documentUid.IsValid)
            {
                throw new ArgumentException("Failed to read image data! A valid document uid must be specified.", "documentUid");
            }
            IInfoAreaService documents = _services.GetInfoAreaService(documentUid.InfoAreaId);
            IBusinessObject document = documents.Read(documentUid.RecordId, DocumentsFieldIds.Name, DocumentsFieldIds.Format);
            if (document == null)
            {
                return null;
            }
            var content = new MemoryStream();
            var read = documents.CreateCommand<IReadBlobCommand>();
            read.RecordId = documentUid.RecordId;
            read.OutputStream = content;
            read.Execute();
            byte[] bytes = content.ToArray();
            int[] size = ImageSize(bytes);
            return new ImageData
            {
                Name = document.Get(DocumentsFieldIds.Name),
                Format = document.Get(DocumentsFieldIds.Format),
                Base64 = Convert.ToBase64String(bytes),
                Size = bytes.Length,
                Width = size[0],
                Height = size[1]
            };
        }

        private IList<IBusinessObject> Find(int catalogNumber, int catalogCode, int languageNumber)
        {
            return CatalogLinks.CreateCommand<IFindCommand>()
                .Where(Filter.And(Filter.Equals(CatalogLinkFieldIds.CatalogNumber, catalogNumber), Filter.Equals(CatalogLinkFieldIds.CatalogCode, catalogCode), Filter.Equals(CatalogLinkFieldIds.CatalogLanguageNumber, languageNumber)))
                .Select(CatalogLinkFieldIds.LinkInfoArea, CatalogLinkFieldIds.LinkStatNo, CatalogLinkFieldIds.LinkSeqNo).Execute();
        }

        /// <summary>The width and height that the image's header gives (PNG, GIF, JPEG); 0, 0 for others.</summary>
        private static int[] ImageSize(byte[] image)
        {
            Func<int, int> big16 = i => image[i] << 8 | image[i + 1];
            if (image.Length >= 24 && image[0] == 0x89 && image[1] == 'P' && image[2] == 'N' && image[3] == 'G')
            {
                return new[] { big16(16) << 16 | big16(18), big16(20) << 16 | big16(22) };
            }
            if (image.Length >= 10 && image[0] == 'G' && image[1] == 'I' && image[2] == 'F')
            {
                return new[] { image[6] | image[7] << 8, image[8] | image[9] << 8 };
            }
            if (image.Length >= 4 && image[0] == 0xFF && image[1] == 0xD8)
            {
                // the frame header (SOF0..SOF15, not DHT, JPG or DAC) holds height and width
                for (int i = 2; i + 9 < image.Length && image[i] == 0xFF;)
                {
                    byte marker = image[i + 1];
                    if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
                    {
                        return new[] { big16(i + 7), big16(i + 5) };
                    }
                    i += 2 + big16(i + 2);
                }
            }
            return new[] { 0, 0 };
        }
    }
}
