/*
 * Helpers for the two document info areas D1 and D2: they choose the service for a document key,
 * build a local file name for a key, copy a document to disk and link a record to a D1 document.
 * SaveDocumentIntoFolder builds the target path from the folder and key, then SaveDocument has
 * IDocumentsService write the document to that path.
 */
using System;
using System.Globalization;
using System.IO;
using update.Crm.BusinessObjects;
using update.Crm.Contracts;
using update.Crm.Contracts.Extensions;
using update.Crm.Contracts.Services;
using update.Crm.Extensions;
using update.Crm.InfoAreaServices;
using update.Crm.Schema;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;

namespace update.Crm.Lib
{
	public static class DocumentsTools
	{
		public static DocumentsServiceBase GetInfoAreaService(IServiceLocator services, string documentKey)
		{
			// The D2 schema is checked first, so a key that is valid under both schemas goes to
			// the customer documents service.
			if (CustomerDocumentsService.DocumentKeySchema.IsValid(documentKey))
			{
				return services.GetInfoAreaService<CustomerDocumentsService>("D2");
			}
			if (DocumentsService.DocumentKeySchema.IsValid(documentKey))
			{
				return services.GetInfoAreaService<DocumentsService>("D1");
			}
			throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Invalid document key '{0}'.", documentKey));
		}

		public static bool IsDocumentInfoArea(string infoAreaId)
		{
			// The match is ordinal and case-sensitive, so "d1" does not count.
			return infoAreaId != null &&
			       (string.CompareOrdinal(infoAreaId, "D1") == 0 ||
			        string.CompareOrdinal(infoAreaId, "D2") == 0);
		}

		/// <summary>
		/// A valid key becomes the key plus the extension of the stored document's name; for
		/// example, key "K" stored as "report.pdf" gives "K.pdf". Any other input is treated as a
		/// path and cut down to its file name.
		/// </summary>
		private static string MakeDocumentKeyFileName(IServiceLocator services, string fileNameOrDocumentKey)
		{
			var documents = services.Get<IDocumentsService>();

			// 1st try to see whether the parameter is a document key
			if (!documents.IsValidDocumentKey(fileNameOrDocumentKey))
			{
				// Non valid document key assumed to be a file name, so strip to only the file name
				return Path.GetFileName(fileNameOrDocumentKey);
			}

			var info = documents.GetDocumentInfo(fileNameOrDocumentKey);
			if (info == null)
			{
				throw new ArgumentException("Failed to build a filename for a document, because the document does not exist.", "fileNameOrDocumentKey");
			}

			return fileNameOrDocumentKey + Path.GetExtension(info.DocumentName);
		}

		private static string MakeDocumentKeyPath(IServiceLocator services, string destinationFolderName, string fileNameOrDocumentKey)
		{
			string fileName = MakeDocumentKeyFileName(services, fileNameOrDocumentKey);
			if (destinationFolderName != null && !Path.IsPathRooted(fileName))
			{
				return Path.Combine(destinationFolderName, fileName);
			}
			return fileName;
		}

		public static string SaveDocumentIntoFolder(this IServiceLocator services, string destinationFolderPath, string documentKey, bool overwriteExisting)
		{
			var destinationFilePath = MakeDocumentKeyPath(services, destinationFolderPath, documentKey);
			SaveDocument(services, destinationFilePath, documentKey, overwriteExisting);
			return destinationFilePath;
		}

		public static void SaveDocument(IServiceLocator services, string destinationFilePath, string documentKey, bool overwriteExisting)
		{
			// When overwriteExisting is false, an existing file is kept and the document service
			// is not called at all.
			if (!overwriteExisting && File.Exists(destinationFilePath))
			{
				return;
			}
			services.Get<IDocumentsService>().LoadDocument(documentKey, destinationFilePath, overwriteExisting);
		}

		/// <summary>
		/// Create a link from the given <paramref name="uid"/> to the given <paramref name="documentRecordId"/>.
		/// </summary>
		public static RecordUid CreateLink(IServiceLocator services, RecordUid uid, RecordId documentRecordId)
		{
			var documentUid = RecordUid.From("D1", documentRecordId);
			var documentLink = new DocumentLink(services);
			// The linked record's info area is written into field 4006 before New is called.
			documentLink.Set(4006, uid.InfoAreaId);

			try
			{
				documentLink.New(documentUid.AsLink(), uid.AsLink(126));
				return documentLink.Uid;
			}
			catch (Core.Contracts.CoreException ex)
			{
				// Only core error -1002 is caught. In that case the result is a uid in the link's
				// info area with RecordId.Invalid, so callers must check the record id.
				if (ex.ErrorCode != -1002)
				{
					throw;
				}

				return RecordUid.From(documentLink.InfoArea.InfoAreaId, RecordId.Invalid);
			}
		}
	}
}
