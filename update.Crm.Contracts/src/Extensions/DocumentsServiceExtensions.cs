using System.IO;
using update.Crm.Contracts.Services;
using update.Crm.Contracts;
using update.Crm.Core.Contracts;
using DocumentInfo = update.Crm.Contracts.Services.DocumentInfo;


namespace update.Crm.Contracts.Extensions
{
    public static class DocumentsServiceExtensions
    {
        /// <summary>
        /// Only one of Uid or DocumentKey is set in the options; the other keeps its default.
        /// </summary>
        public static DocumentInfo GetDocumentInfo(this IDocumentsService documentsService, RecordUid recordUid) { return documentsService.GetDocumentInfo(new GetDocumentInfoOptions { Uid = recordUid }); }
        public static DocumentInfo GetDocumentInfo(this IDocumentsService documentsService, string documentKey) { return documentsService.GetDocumentInfo(new GetDocumentInfoOptions { DocumentKey = documentKey }); }

        public static DocumentInfoBase LoadDocument(this IDocumentsService documentsService, RecordUid recordUid, Stream destination) { return LoadDocument(documentsService, recordUid, destination, null); }
        public static DocumentInfoBase LoadDocument(this IDocumentsService documentsService, string documentKey, Stream destination) { return documentsService.LoadDocument(documentKey, destination, null); }

        public static DocumentInfoBase LoadDocument(this IDocumentsService documentsService, RecordUid recordUid, Stream destination, ReadDocumentOptions options) { return documentsService.LoadDocument(documentsService.ToDocumentKey(recordUid), destination, options); }

        /// <summary>
        /// The whole document is buffered in memory before decoding. Returns null when the service
        /// returns null info.
        /// </summary>
        public static string LoadAllText(this IDocumentsService documentsService, RecordUid recordUid, ReadDocumentOptions options = null)
        {
            using (var stream = new MemoryStream())
            {
                if (documentsService.LoadDocument(documentsService.ToDocumentKey(recordUid), stream, options) == null) return null;
                // The stream must be rewound after the load writes to it; otherwise the reader
                // starts at the end and returns an empty string. StreamReader decodes as UTF-8
                // unless a byte order mark says otherwise.
                using (var reader = new StreamReader(stream)) { stream.Position = 0; return reader.ReadToEnd(); }
            }
        }

        public static byte[] LoadAllBytes(this IDocumentsService documentsService, RecordUid recordUid, ReadDocumentOptions options = null)
        {
            using (var stream = new MemoryStream())
            {
                if (documentsService.LoadDocument(documentsService.ToDocumentKey(recordUid), stream, options) == null) return null;
                // ToArray copies the full buffer regardless of the stream position, so no rewind
                // is needed here.
                return stream.ToArray();
            }
        }

        public static DocumentInfoBase SaveDocument(this IDocumentsService documentsService, RecordUid recordUid, Stream source) { return SaveDocument(documentsService, recordUid, source, null); }
        public static DocumentInfoBase SaveDocument(this IDocumentsService documentsService, RecordUid recordUid, Stream source, StoreDocumentOptions options) { return documentsService.SaveDocument(documentsService.ToDocumentKey(recordUid), source, options); }
        /// <summary>
        /// The file is opened read-only and closed once SaveDocument returns or throws.
        /// </summary>
        public static DocumentInfoBase SaveDocument(this IDocumentsService documentsService, RecordUid recordUid, string fileName) { using (var stream = new FileStream(fileName, FileMode.Open, FileAccess.Read)) { return SaveDocument(documentsService, recordUid, stream, null); } }

        public static DocumentInfoBase LoadDocument(this IDocumentsService service, string documentKey, string destinationFileName) { return LoadDocument(service, documentKey, destinationFileName, false); }
        public static DocumentInfoBase LoadDocument(this IDocumentsService service, RecordUid uid, string destinationFileName) { return LoadDocument(service, uid, destinationFileName, false); }
        /// <summary>
        /// Passing overwrite as true picks FileMode.Create, which truncates an existing file; the
        /// default CreateNew throws IOException if the file exists. The file is created before
        /// loading, so it remains even when the load returns null or throws.
        /// </summary>
        public static DocumentInfoBase LoadDocument(this IDocumentsService service, string documentKey, string destinationFileName, bool overwrite) { var mode = overwrite ? FileMode.Create : FileMode.CreateNew; using (var stream = new FileStream(destinationFileName, mode, FileAccess.Write, FileShare.None)) { return LoadDocument(service, documentKey, stream); } }
        public static DocumentInfoBase LoadDocument(this IDocumentsService service, RecordUid uid, string destinationFileName, bool overwrite) { var mode = overwrite ? FileMode.Create : FileMode.CreateNew; using (var stream = new FileStream(destinationFileName, mode, FileAccess.Write, FileShare.None)) { return LoadDocument(service, uid, stream); } }
    }
}
