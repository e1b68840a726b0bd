using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Web;
using System.Web.UI;
using update.Crm.Base;
using update.Crm.Contracts;
using update.Crm.Contracts.Services;
using update.Crm.Core.Contracts;
using update.Crm.Contracts.Extensions;
using update.Crm.Extensions;
using update.Crm.Lib;
using update.Crm.Security;
using update.Lib.Extensions;
using update.Lib.Logging;
using update.Web.Base;
using update.Web.Base.Contracts.Channels;
using update.Web.Base.Channels.FeedWriters;
using update.Web.Extensions;
using update.Lib.Contracts.Services;
using DocumentInfo = update.Crm.Contracts.Services.DocumentInfo;
using FieldAndValue = update.Crm.Contracts.FieldAndValue;

namespace update.Web.Pages
{
	/// <summary>
	/// Provides a web page for uploading documents which can be loaded by means of AJAX.
	/// </summary>
	[PageParameters]
	public abstract class DocumentUpload : FileUpload
	{
		/// <summary>
		/// Gets or sets the id of the document's info area.
		/// </summary>
		[PageParameter]
		public string DocumentInfoAreaId { get; set; }

		/// <summary>
		/// Gets or sets the uid of the document.
		/// When specified it indicates that an existing document item should be updated.
		/// </summary>
		[PageParameter(Name = "uid")]
		public RecordUid Uid { get; set; }

		/// <summary>
		/// Gets or sets the document's record's uid as key.
		/// </summary>
		[PageParameter(Name = "key", DeprecatedName = "documentKey")]
		public string DocumentKey { get; set; }

		/// <summary>
		/// Gets or sets the uid of the optionally preset link field. The line will be linked to this record after upload is done.
		/// </summary>
		[PageParameter(Name = "linkUid")]
		public LinkRecordUid LinkUid { get; set; }

		/// <summary>
		/// Gets or sets the zero-based id of the optionally preset field in a line which contains values to be used in combination with the linked lines.
		/// </summary>
		[PageParameter]
		public int LinkFieldId { get; set; }

		/// <summary>
		/// Gets or sets the document's keywords.
		/// </summary>
		[PageParameter]
		public string Keyword { get; set; }

		/// <summary>
		/// Gets or sets the document's title.
		/// </summary>
		[PageParameter(Name = "documentTitle")]
		public string DocumentTitle { get; set; }

		/// <summary>
		/// Gets or sets the document's security options.
		/// </summary>
		[PageParameter]
		public string SecurityOptionsXml { get; set; }

		protected DocumentUpload()
		{
			// -1 means "no link field"; OnPost maps any negative value to null.
			LinkFieldId = -1;
		}

		protected override void OnPost()
		{
			// Store options are built first, so security options XML is parsed before the upload
			// stream is read.
			var storeOptions = CreateStoreDocumentOptions();
			var fileStream = GetRequestFileStream();
			var documentsService = Services.Get<IDocumentsService>();

			if(IsFormUpload)
			{
				var allowedTypes = CrmBaseSession.Application.Settings.UploadFileMimeTypes;
				// A null or empty allowed list permits every type. The check applies only to form
				// uploads and maps the type from the file name's extension, not the sent content
				// type.
				if (!(allowedTypes == null || allowedTypes.Length == 0))
				{
					var uploadedType = MimeMapping.GetMimeMapping(UploadFileName);
					if (!allowedTypes.Contains(uploadedType))
					{
						throw new HttpException(400, "File type not allowed!");
					}
				}
			}

			var documentFieldValues = new List<FieldAndValue>();
			if(!string.IsNullOrEmpty(Keyword))
				documentFieldValues.Add(new FieldAndValue { Field = "Keyword", Value = Keyword });

			// When no info area is given and the uid belongs to a document info area, that area is
			// taken from the uid so uploads without a link uid can still be loaded later.
			if(string.IsNullOrEmpty(DocumentInfoAreaId))
			{
				// When content is uploaded without link uid, links can still be assigned using the def id.
				// To be able to load these linked documents, the info area must be loadable by the documents info area uid.
				if(DocumentsTools.IsDocumentInfoArea(Uid.InfoAreaId))
					DocumentInfoAreaId = Uid.InfoAreaId;
			}

			var options = new DocumentUploadOptions
						{
								InputStream = fileStream,
								DocumentInfoAreaId = DocumentInfoAreaId,
								LinkUid = LinkUid,
								LinkFieldId = (LinkFieldId >= 0) ? LinkFieldId : (int?)null,
								Uid = Uid,
								DocumentKey = DocumentKey,
								DocumentContentType = UploadContentType,
								DocumentFileName = string.IsNullOrEmpty(DocumentTitle) ? UploadFileName : DocumentTitle,
								DocumentFieldValues = documentFieldValues.ToArrayOrNull(),
								StoreDocumentOptions = storeOptions,
                                IsAbortedPredicate = () => !Response.IsClientConnected,
            };

			try
			{
				var result = documentsService.UploadDocument(Services, options);

				var docInfo = documentsService.GetDocumentInfo(result.RecordUid);

				OnSuccess(docInfo);
			}
			catch(ThreadAbortException)
			{}
			catch(Exception e)
			{
				OnError(e);
			}
			finally
			{
				// The stream is disposed only when DisposeStream is set, whether the upload
				// succeeded or failed.
				if(DisposeStream)
					fileStream.Dispose();
			}
		}

		private void OnSuccess(DocumentInfo documentInfo)
		{
			Log.Current.Debug(LogFacilities.Upload, string.Format(CultureInfo.InvariantCulture, "Document '{0}' has been uploaded successfully.", DocumentKey));

			var writer = CreateResponseWriter();

			writer.Open();
			writer.WriteElementStart("response");
			documentInfo.Feed(writer);
			writer.WriteElementEnd();
			writer.Close();

			// Without page rendering, the response ends right after the feed, and nothing else is
			// appended.
			if(!RenderPage)
				Response.End();
		}

		private StoreDocumentOptions CreateStoreDocumentOptions()
		{
			var storeOptions = new StoreDocumentOptions();

			// When security XML is given, its options replace the defaults. The content type is
			// then always overwritten with the upload's.
			if(!string.IsNullOrEmpty(SecurityOptionsXml))
				storeOptions = SecureDocumentTools.XmlToStoreDocumentOptions(Services, SecurityOptionsXml);

			storeOptions.ContentType = UploadContentType;

			return storeOptions;
		}
	}
}
