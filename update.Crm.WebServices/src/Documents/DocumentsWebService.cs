/*
 * Streams a stored document to the current operation's export stream as a download. It looks up
 * the document by key through the session's document service, sets the content type and an
 * attachment content disposition, then writes the content. It throws for a null key, a missing
 * document, or an operation that cannot export.
 */
using System;
using System.Globalization;
using update.Crm.Contracts;
using update.Crm.Contracts.Exceptions;
using update.Crm.Contracts.Extensions;
using update.Crm.Contracts.Services;
using update.Lib;
using update.Lib.ComponentModel;
using update.Lib.Extensions;

namespace update.Crm.WebServices.Documents
{
	internal class DocumentsWebService
	{
		public void LoadDocumentByKey(string documentKey)
		{
			if (documentKey == null)
			{
				throw new ArgumentNullException("documentKey");
			}

			var documents = Session.Current.Get<IDocumentsService>();
			var operationContext = Operation.Current.TryGet<update.Lib.Contracts.Export.IExportDataService>();
			// Checked before the lookup, so no document is read when the response cannot carry it.
			if (operationContext == null || !operationContext.CanExport)
				throw new NotSupportedException("The current operation context does not support exporting data.");

			var info = documents.GetDocumentInfo(documentKey);
			if (info == null)
				throw new CrmException(ErrorUids.Default.NotFound, string.Format(CultureInfo.InvariantCulture,
					"The document with key '{0}' was not found.", documentKey));

			string mimeType = info.ContentType;
			// When no content type is stored, it falls back to one derived from the document name;
			// if that is also empty, no Content-Type header is set.
			if (string.IsNullOrEmpty(mimeType))
			{
                mimeType = update.Lib.MimeTypes.GetMimeType(info.DocumentName);
			}
			if (!string.IsNullOrEmpty(mimeType))
			{
				operationContext.Headers.ContentType = mimeType;
			}
			operationContext.Headers.ContentDisposition = MimeTools.EncodeContentDisposition("attachment", info.DocumentName);

			// Headers are set before this call writes the body, and it loads by the key from the
			// returned info rather than the caller's string.
			documents.LoadDocument(info.DocumentKey, operationContext.ExportStream);
		}
	}
}
