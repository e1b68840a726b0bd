/*
 * Loads and saves document contents as the blob of the record that a document key resolves to.
 * Load and Save both turn the key into a record uid through the documents service and read the
 * document's metadata first. An unknown document therefore fails with RecordNotFoundException
 * before any blob is touched. A blob command of the record's info area then copies the bytes, and
 * the metadata returned is adjusted with the resulting size. Init must be called once before use;
 * Dispose drops the service locator, after which the service cannot be used.
 */
using System;
using System.Globalization;
using System.IO;
using update.Crm.Contracts;
using update.Crm.Contracts.Exceptions;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.Services;
using update.Crm.Core.Contracts;
using update.Crm.Extensions;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using DocumentInfo = update.Crm.Contracts.Services.DocumentInfo;

namespace update.Crm.Services
{
    /// <summary>
    /// Session-scoped store of document contents: the content of a document record (D1, D2) is the blob of that
    /// record, read and written through the info area's blob commands, so it is kept, and rolled back, with the record.
    /// </summary>
    [Export(typeof(IDocumentStorageProvider), Scope = "update/Session/CrmBase")]
    internal sealed class DocumentStorageProvider : IDocumentStorageProvider
    {
        private IServiceLocator _services;

        public void Init(IServiceLocator services)
        {
            if (services == null)
            {
                throw new ArgumentNullException("services");
            }

            // A second Init is refused instead of replacing the locator.
            if (_services != null)
            {
                throw new InvalidOperationException("The service has already been initialized.");
            }

            _services = services;
        }

        public void Dispose()
        {
            _services = null;
        }

        /// <summary>
        /// Copies the content of the document to <paramref name="writer"/> (none when it is null) and returns its information.
        /// </summary>
        public DocumentInfoBase Load(string documentKey, Stream writer, ReadDocumentOptions options)
        {
            RecordUid uid = _services.Get<IDocumentsService>().ToRecordUid(documentKey);
            // Reading the info first makes an unknown key fail before any blob command is created.
            DocumentInfoBase info = ReadInfo(documentKey, uid);

            if (writer != null)
            {
                var command = _services.GetInfoAreaService(uid.InfoAreaId).CreateCommand<IReadBlobCommand>();
                command.RecordId = uid.RecordId;
                command.OutputStream = writer;
                // The size is overwritten with the Length of the command's result; when writer is
                // null, the size from the metadata is kept.
                info.SizeInBytes = command.Execute().Length;
            }

            return info;
        }

        /// <summary>
        /// Replaces the content of the document with the rest of <paramref name="reader"/>.
        /// </summary>
        public DocumentInfoBase Save(string documentKey, Stream reader, StoreDocumentOptions options)
        {
            if (reader == null)
            {
                throw new ArgumentNullException("reader");
            }

            RecordUid uid = _services.Get<IDocumentsService>().ToRecordUid(documentKey);
            DocumentInfoBase info = ReadInfo(documentKey, uid);

            // The whole input is buffered in memory first, so its length is known after the write;
            // a large document is held in memory in full.
            var content = new MemoryStream();
            reader.CopyTo(content);
            // Without rewinding, the command would read from the end of the buffer and get no
            // content.
            content.Position = 0;

            var command = _services.GetInfoAreaService(uid.InfoAreaId).CreateCommand<IWriteBlobCommand>();
            command.RecordId = uid.RecordId;
            command.InputStream = content;
            command.Execute();

            // The returned size is the number of bytes read from reader, counted from its position
            // when Save was called.
            info.SizeInBytes = content.Length;
            // An empty or missing content type keeps the one read from the document's metadata.
            if (options != null && !String.IsNullOrEmpty(options.ContentType))
            {
                info.ContentType = options.ContentType;
            }

            return info;
        }

        /// <summary>
        /// Copies the metadata into a new DocumentInfoBase and adds the uid and the key exactly as
        /// the caller passed them.
        /// </summary>
        private DocumentInfoBase ReadInfo(string documentKey, RecordUid uid)
        {
            DocumentInfo info = _services.Get<IDocumentsService>().GetDocumentInfo(new GetDocumentInfoOptions { Uid = uid });
            if (info == null)
            {
                throw new RecordNotFoundException(String.Format(CultureInfo.InvariantCulture, "The document '{0}' does not exist.", documentKey));
            }

            return new DocumentInfoBase
                {
                    Uid = uid,
                    DocumentKey = documentKey,
                    DocumentName = info.DocumentName,
                    DocumentClass = info.DocumentClass,
                    ContentType = info.ContentType,
                    SizeInBytes = info.SizeInBytes,
                    Keyword = info.Keyword,
                    LastModified = info.LastModified
                };
        }
    }
}
