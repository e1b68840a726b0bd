using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Exceptions;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.Links;
using update.Crm.Contracts.Services;
using update.Crm.Filters;
using update.Crm.Lib;
using update.Lib;
using update.Lib.Contracts;
using update.Lib.Contracts.Exceptions;
using update.Lib.Contracts.Services;

namespace update.Crm.Services {
	
    #region Using Directives

	using System;
	using System.IO;
	using System.Globalization;
	using System.Collections.Generic;
	using System.Linq;
	using update.Lib.Extensions;
	using update.Lib.IO;
	using update.Crm.Extensions;
	using update.Crm.Core.Contracts;
	using update.Crm.InfoAreaServices;
	using update.Crm.Links;
	using update.Crm.Schema;
	using update.Crm.Contracts;
	using BusinessObjects = update.Crm.BusinessObjects;
	using DocumentInfo = update.Crm.Contracts.Services.DocumentInfo;
	using ErrorUids = update.Crm.Contracts.ErrorUids;

    #endregion

	/// <summary>
	///	A service for performing document related operations.
	/// </summary>
	[Export(typeof(IDocumentsService), Scope = "update/Session/CrmBase")]
	internal class DocumentsService : IDocumentsService, IInitAndDisposableService {

		#region Private Fields

		private IServiceLocator _services;

		#endregion

		#region Implementation of IDocumentsService

		/// <summary>
		///	Determines if the specified document key is valid.
		/// </summary>
		/// <param name="documentKey">A document key.</param>
		/// <returns>True if the key is valid; otherwise false.</returns>
		public bool IsValidDocumentKey(string documentKey) {
			if(String.IsNullOrEmpty(documentKey))
				return false;

			return CustomerDocumentsService.DocumentKeySchema.IsValid(documentKey) ||
				   update.Crm.InfoAreaServices.DocumentsService.DocumentKeySchema.IsValid(documentKey);
		}

		/// <summary>
		///	Returns a document record uid for the specified document key.
		/// </summary>
		/// <param name="documentKey">A document key.</param>
		/// <returns>A record uid. Never returns a <see langword="null" /> record uid.</returns>
		/// <exception cref="ArgumentNullException">Argument <paramref name="documentKey" /> is <see langword="null" />.</exception>
		/// <exception cref="ArgumentException"><para>Argument <paramref name="documentKey" /> is not a valid document key.</para></exception>
		/// <example>
		/// If you have a full file name like
		/// <code>C:\Program Files\CRM\WIN1\document.crm.streamDoc</code>
		/// you can convert it into a key with
		/// <code>Path.GetFileNameWithoutExtension(fileName)</code>.
		/// </example>
		public RecordUid ToRecordUid(string documentKey) {
			if(documentKey == null)
				throw new ArgumentNullException("documentKey");

			if(!IsValidDocumentKey(documentKey))
				throw new ArgumentException(
					string.Format(
						CultureInfo.InvariantCulture,
						"The specified document key '{0}' is not valid.",
						documentKey), "documentKey");	

			// Load the service
			DocumentsServiceBase service = DocumentsTools.GetInfoAreaService(_services, documentKey);

			// Parse the key
			string[] strStatNoSeqNo = DocumentKeySchema.Parse(documentKey);
			if(strStatNoSeqNo.Length < 2)
				throw new ArgumentException(
					string.Format(
						CultureInfo.InvariantCulture,
						"Incomplete document key '{0}'.",
						documentKey));

			int statNo = strStatNoSeqNo[0].TryParseInt32(0);
			int seqNo = strStatNoSeqNo[1].TryParseInt32(0);

			// Return a new record uid for the document
			return RecordUid.From(service.InfoAreaId, RecordId.FromStatNoSeqNo(statNo, seqNo));
		}

		/// <summary>
		///	Returns a document key for the specified document record uid.
		/// </summary>
		/// <param name="uid">A document record uid.</param>
		/// <returns>A document key or null if the argument <paramref name="uid" /> does not contain a valid record uid.</returns>
		/// <example>
		/// If you like to open an external document you need a full file name like
		/// <code>C:\Program Files\CRM\WIN1\document.crm.streamDoc</code>.
		/// You can construct it with the document key from this method
		/// <code>Path.Combine(settingService.Services.Get&lt;ISession&gt;().ClientDirectory, ToDocumentKey(uid) + ".crm.streamDoc")</code>
		/// </example>
		public string ToDocumentKey(RecordUid uid) {
			if(!uid.IsValid)
				return null;

			if(uid.InfoAreaId == "T3")
				return LockToDocumentKey(uid);

			if(uid.InfoAreaId == "D3")
				uid = _services.GetInfoAreaService(uid.InfoAreaId).GetLinkedRecord(uid.RecordId, LinkTools.FormatLinkName("D1"));

			var service = _services.GetInfoAreaService(uid.InfoAreaId) as DocumentsServiceBase;
			if(service == null)
				throw new ArgumentException(
					String.Format(
						CultureInfo.InvariantCulture,
						"Info area id '{0}' is not a document info area.",
						uid.InfoAreaId));

			StatSeqNo statSeqNo = uid.RecordId.ToStatNoSeqNo();
			return service.KeySchema.ToKey(statSeqNo.StatNo, statSeqNo.SeqNo);
		}

		/// <summary>
		/// Gets information about a document.
		/// </summary>
		/// <param name="options">An argument with options.</param>
		/// <returns>An instance of <see cref="DocumentInfo" />.</returns>
		/// <exception cref="ArgumentNullException">Argument <paramref name="options" /> is <see langword="null" />.</exception>
		/// <exception cref="ArgumentException"><para>Neither property <see cref="GetDocumentInfoOptions.DocumentKey" /> nor property 
		/// <see cref="GetDocumentInfoOptions.Uid" /> has been specified.</para></exception>
		public DocumentInfo GetDocumentInfo(GetDocumentInfoOptions options) {
			if(options == null)
				throw new ArgumentNullException("options");

			if(!options.Uid.IsValid && options.DocumentKey == null)
				throw new ArgumentException("Either property 'Uid' or property 'DocumentKey' must be set.", "options");

			ICrmBaseSession session = _services.Get<ICrmBaseSession>();

			// Get document info
			var info = new DocumentInfo();

			// Find uid from document key
			RecordUid uid = options.Uid;
			if(!uid.IsValid) {

				// External file?
				if(!IsValidDocumentKey(options.DocumentKey)) {
					info.DocumentKey = options.DocumentKey;
					info.DocumentName = Path.GetFileName(options.DocumentKey);
					info.IsLocalFile = true;
					info.ContentType = MimeTypes.GetMimeType(info.DocumentName);

					try {
						var fileInfo = new FileInfo(info.DocumentKey);
						info.SizeInBytes = fileInfo.Length;
						info.LastModified = fileInfo.LastWriteTimeUtc;
					}
					catch(IOException) {
						// Ignore I/O exceptions if we couldn't open the file, just return empty size and modification time
					}
					return info;
				}

				uid = ToRecordUid(options.DocumentKey);
				if(!uid.IsValid)
					return null;

				info.DocumentKey = options.DocumentKey;
			}

			string infoAreaId = uid.InfoAreaId;

			// Document link record; read the linked document instead
			if("D3" == infoAreaId) {
				IInfoAreaService infoAreaService = _services.GetInfoAreaService("D3");

				if(options.IncludeMergeDataAvailability) {
					const int link = ((int)DocumentLinkFields.IsMergeDataAvailable);
					IBusinessObject mergeDataLink = infoAreaService.Read(uid.RecordId, link);
					if((mergeDataLink != null) && mergeDataLink.GetBoolean(link))
						info.IsMergeDataAvailable = true;
				}
				
				uid = infoAreaService.GetLinkedRecord(uid.RecordId, LinkTools.FormatLinkName("D1"));
			}

			// Write the uid back
			info.Uid = uid;

			// Write document key if missing
			if(info.DocumentKey == null)
				info.DocumentKey = ToDocumentKey(uid);

			// Get document usage?
			if(options.IncludeUsages && uid.InfoAreaId == "D1")
				info.Usages = ReadUsage(uid);

			// Read lock?
			if(options.IncludeLock) {
				ProcessTrackingEntry lockEntry = GetDocumentLock(uid);
				if((lockEntry != null) && (lockEntry.User != session.User.UserName))
					info.Lock = lockEntry;
			}

			if(uid.InfoAreaId == "D1") {

				var documents = new BusinessObjects::Documents(_services) { RecordId = uid.RecordId };
				if(!documents.Read(
					DocumentsFieldIds.Name,
					DocumentsFieldIds.Keyword,
					DocumentsFieldIds.ReadOnly,
					DocumentsFieldIds.Length,
					DocumentsFieldIds.ContentType,
					DocumentsFieldIds.DocClass,
					DocumentsFieldIds.Upd,
					DocumentsFieldIds.UpdTime,
					DocumentsFieldIds.New,
					DocumentsFieldIds.NewTime))

					return null;

				info.DocumentName = documents.Name;
				info.Keyword = documents.Keyword;
				info.IsReadOnly = documents.ReadOnly;
				info.ContentType = documents.ContentType;
				info.SizeInBytes = documents.Length;
				info.DocumentClass = documents.DocClass;
				info.LastModified = documents.GetLastModifiedUtc();
			}
			else {
				
				var customerDocuments = new BusinessObjects::CustomerDocuments(_services) { RecordId = uid.RecordId };
				if(!customerDocuments.Read(
					CustomerDocumentsFieldIds.Name,
					CustomerDocumentsFieldIds.Keyword,
					CustomerDocumentsFieldIds.ContentType,
					CustomerDocumentsFieldIds.Length,
					CustomerDocumentsFieldIds.DocClass,
					CustomerDocumentsFieldIds.Upd,
					CustomerDocumentsFieldIds.UpdTime,
					CustomerDocumentsFieldIds.New,
					CustomerDocumentsFieldIds.NewTime))

					return null;

				info.DocumentName = customerDocuments.Name;
				info.Keyword = customerDocuments.Keyword;
				info.ContentType = customerDocuments.ContentType;
				info.SizeInBytes = customerDocuments.Length;
				info.DocumentClass = customerDocuments.DocClass;
				info.LastModified = customerDocuments.GetLastModifiedUtc();
			}

			if(String.IsNullOrEmpty(info.ContentType))
				info.ContentType = MimeTypes.GetMimeType(info.DocumentName);

			return info;
		}

		/// <summary>
		/// Loads the content a document to the destination <see cref="Stream" />. You must close the stream yourself.
		/// </summary>
		/// <param name="documentKey">A unique document key. For example: the uid of the document.</param>
		/// <param name="destination">A stream to copy the document content to. Optional. If argument <paramref name="destination" /> is <see langword="null" />,
		/// this method will just return the information about the specified document but not copy any content to a stream.</param>
		/// <param name="options">An option sructure.</param>
		/// <returns>An instance of <see cref="DocumentInfo" />.</returns>
		/// <seealso cref="GetDocumentInfo">GetDocumentInfo</seealso>
		/// <exception cref="ArgumentNullException">Argument <paramref name="documentKey" /> is <see langword="null" />.</exception>
		public DocumentInfoBase LoadDocument(string documentKey, Stream destination, ReadDocumentOptions options) {
			if(documentKey == null)
				throw new ArgumentNullException("documentKey");

			if(!IsValidDocumentKey(documentKey))
				return LoadDocumentFile(documentKey, destination);

			return _services.Get<IDocumentStorageProvider>().Load(documentKey, destination, options);
		}

		/// <summary>
		/// Stores a document from the source <see cref="Stream" />. You must close the stream yourself.
		/// </summary>
		/// <param name="documentKey">A unique document key. For example: the uid of the document or the file name for external documents.</param>
		/// <param name="source">A stream with the content of the document to be saved.</param>
		/// <param name="options">An option sructure.</param>
		/// <returns>An instance of <see cref="DocumentInfo" />.</returns>
		public DocumentInfoBase SaveDocument(string documentKey, Stream source, StoreDocumentOptions options) {
			if(documentKey == null)
				throw new ArgumentNullException("documentKey");

			// External file?
			if(!IsValidDocumentKey(documentKey))
				return SaveDocumentFile(documentKey, source);

			return _services.Get<IDocumentStorageProvider>().Save(documentKey, source, options);
		}

		/// <summary>
		/// Deletes a document.
		/// </summary>
		/// <param name="recordUid">An object or string reference.</param>
		public void DeleteDocument(RecordUid recordUid) {
			if(recordUid.InfoAreaId == "T3")
				recordUid = LockToDocumentUid(recordUid);

			if(recordUid.InfoAreaId == "D3")
				recordUid = _services.GetInfoAreaService(recordUid.InfoAreaId).GetLinkedRecord(recordUid.RecordId, LinkTools.FormatLinkName("D1"));

			// Load the service
			DocumentsServiceBase service = _services.GetInfoAreaService(recordUid.InfoAreaId) as DocumentsServiceBase;
			if(service == null)
				throw new ArgumentException(
					String.Format(
						CultureInfo.InvariantCulture,
						"Info area id '{0}' is not a document info area.",
						recordUid.InfoAreaId));

			// Cannot delete a locked document.
			ICrmPrincipalBase user = _services.Get<ICrmBaseSession>().User;

            ProcessTrackingEntry lockEntry = GetDocumentLock(recordUid);
			if(lockEntry != null) {
				if(lockEntry.User != user.UserName) {
					throw new BusinessLogicException(ErrorUids.Documents.Locked, "The document cannot be locked.") { Context = lockEntry };
				}

				UnlockDocument(recordUid);
			}

			service.Delete((RecordId)recordUid);
		}

		/// <summary>
		/// Locks a document for the current user.
		/// </summary>
		/// <param name="recordUid">An object or string reference to a document.</param>
		/// <exception cref="ArgumentException">Argument <paramref name="recordUid" /> does not refer to a document record.</exception>
		/// <exception cref="RecordNotFoundException">The document could not be found.</exception>
		/// <exception cref="BusinessLogicException">	The document is locked (<see cref="ErrorUids.Documents.Locked" />).</exception>
		public void LockDocument(RecordUid recordUid) {
			AssertDocumentExists(recordUid);

			ICrmBaseSession session = _services.Get<ICrmBaseSession>();

			ProcessTrackingEntry lockEntry = GetDocumentLock(recordUid);
			if(lockEntry != null) {
				if(lockEntry.User == session.User.UserName)
					return;
				
				throw new BusinessLogicException(ErrorUids.Documents.Locked, "The document cannot be locked.") {Context = lockEntry};
			}

			// Lock the document...
			_services.Get<ISession>().Documents.LockDocument(recordUid.ToBaseRecordReference());
		}

		/// <summary>
		/// Unlocks a document. Unlocking the document will remove the lock on the document,
		/// but you cannot load the document content after unlocking!
		/// </summary>
		/// <param name="recordUid">An object or string reference to a document.</param>
		public RecordUid? UnlockDocument(RecordUid recordUid) {

			// Handle T3 record uid; resolve the locked document instead.
			if(recordUid.InfoAreaId == "T3") {
				recordUid = LockToDocumentUid(recordUid);
				if(!recordUid.IsValid)
					return recordUid;
			}

			var lockEntry = GetDocumentLock(recordUid);
			if(lockEntry == null)
				return null;

			// Check that the lock can be removed...
			ICrmBaseSession session = _services.Get<ICrmBaseSession>();
			bool selfLock = (lockEntry.User == session.User.UserName);
			if((!selfLock) && (!session.User.IsInRole("50040030"))) {
				throw new BusinessLogicException(ErrorUids.Documents.Locked, "The document can not be unlocked.") { Context = lockEntry };
			}

			// Remove the lock...
			string replacedUserName = lockEntry.User;
			_services.Get<ISession>().Documents.UnLockDocument(recordUid.ToBaseRecordReference());

			if(selfLock) {
				return new RecordUid {
					InfoAreaId = "T3",
					RecordId = RecordId.FromInt64(lockEntry.RecordId)
				};
			}

			var loginFile = _services.FromInfoArea("US")
				.Select((int)LoginFileFields.Name, (int)LoginFileFields.No)
				.Where(Filter.Equals((int)LoginFileFields.Name, replacedUserName))
				.ExecuteSingle().As<BusinessObjects::LoginFile>();

			int replacedUserRepGrpId = loginFile == null ? 0 : loginFile.No;
			var message = lockEntry.Text.Substring(0, lockEntry.Text.IndexOf('<'));

			DateTime now = DateTime.Now;

			var localizer = _services.Get<ILocalizer>();
			var finalMessage = string.Format(CultureInfo.CurrentCulture, "{0} {1}", localizer.Translate("TXT_net_documents_text_38", "The following document was successfully unlocked:"), message);

			new BusinessObjects::Message(_services) {
				RepGrpID = replacedUserRepGrpId,
				OfRepID = session.User.RepId,
				MessageType = ((int)MessageLabels.UnlockDocument).ToString(CultureInfo.InvariantCulture),
				CreationTime = now.TimeOfDay,
				CreationDate = now.Date,
				Message_ = localizer.Translate("TXT_net_core_texts_341", "Checked Out Documents"),
				Text = finalMessage,
				CatalogValueEncoding = CatalogValueEncoding.Internal
			}.New();

			return new RecordUid {
				InfoAreaId = "T3",
				RecordId = RecordId.FromInt64(lockEntry.RecordId)
			};
		}

		/// <summary>
		/// Unlocks multiple documents. Unlocking the document will remove the lock on the document,
		/// but you cannot load the document content after unlocking!
		/// </summary>
		/// <param name="recordUids">A list of record uids of documents or locks.</param>
		/// <returns>The successfully unlocked record uid list.</returns>
		public IEnumerable<RecordUid> UnlockDocuments(IEnumerable<RecordUid> recordUids) {
			var result = new List<RecordUid>();
			foreach(RecordUid uid in recordUids) {
				RecordUid? unlocked = UnlockDocument(uid);
				if(unlocked != null)
					result.Add(unlocked.Value);
			}
			return result;
		}

		/// <summary>
		/// Unlocks all documents and locked documents. Unlocking the document will remove the lock on the document,
		/// but you cannot load the document content after unlocking!
		/// </summary>
		/// <returns>The successfully unlocked record uid list.</returns>
		public IEnumerable<RecordUid> UnlockDocuments() {
			var result = new List<RecordUid>();
			foreach(DocumentInfoBase it in GetLockedDocuments()) {
				RecordUid uid = ToRecordUid(it.DocumentKey);

				RecordUid? unlocked = UnlockDocument(uid);
				if(unlocked != null)
					result.Add(unlocked.Value);
			}
			return result;
		}

		/// <summary>
		/// Returns the lock information for the document, or null if the document is not locked.
		/// </summary>
		/// <param name="recordUid">An object or string reference.</param>
		public ProcessTrackingEntry GetDocumentLock(RecordUid recordUid) {
			return _services.Get<ISession>().Documents.IsDocumentLocked(recordUid.ToBaseRecordReference());
		}

		/// <summary>
		/// Returns a list of all documents locked by the current user.
		/// </summary>
		public IList<DocumentInfoBase> GetLockedDocuments() {
			ICrmBaseSession session = _services.Get<ICrmBaseSession>();

			FilterOperatorNode filter = Filter.And(
				Filter.Equals(
					(int)ProcessTrackingFields.PredefinedProcessingStateId,
					Filter.Value((int) PredefinedProcessingState.FileLocked)
				),
				Filter.Equals(
					(int)ProcessTrackingFields.CurrentProcessingState,
					Filter.CatalogValue((int) ProcessTrackingState.InProcess)
				),
				Filter.Equals(
					(int)ProcessTrackingFields.User,
					session.User.UserName
				)
			);

			IFindResultsCollection results = _services.FromInfoArea("T3")
				.Select((int)ProcessTrackingFields.Text)
				.Where(filter)
				.Execute();

			var options = new ReadDocumentOptions();

			var docs = new List<DocumentInfoBase>();
			foreach(IBusinessObject ptBo in results) {

				string documentKey = ProcessTrackingTextToDocumentKey(ptBo.Get((int)ProcessTrackingFields.Text));
				if(documentKey != null) {
					try {
						DocumentInfoBase info = LoadDocument(documentKey, null, options);
						if(info != null)
							docs.Add(info);
					}
					catch(CoreException ex) {
						if(ex.ErrorCode != -24)
							throw;
					}
				}
			}
			return docs;
		}
		#endregion

		#region Implementation of IInitable

		public void Init(IServiceLocator services) {
			if(services == null)
				throw new ArgumentNullException("services");

			if(_services != null)
				throw new InvalidOperationException("The service has already been initialized.");

			_services = services;
		}

		#endregion

		#region Implementation of IDisposable

		public void Dispose() {
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool isDisposing) {
			_services = null;
		}

		#endregion

		#region Lock Support

		/// <summary>
		/// Traverses through the lock/process tracking data source
		/// to determine which D1 record locks the T3 record.
		/// </summary>
		/// <param name="recordUid">A T3 uid.</param>
		/// <returns>The key of the linked D1 record.</returns>
		/// <exception cref="ArgumentException">Argument <paramref name="recordUid" /> does not contain a valid
		/// record uid.</exception>
		private string LockToDocumentKey(RecordUid recordUid) {
			return ProcessTrackingTextToDocumentKey(GetLockText(recordUid));
		}

		/// <summary>
		/// Traverses through the lock/process tracking data source
		/// to determine which D1 uid locks the T3 record.
		/// </summary>
		/// <param name="recordUid">A T3 uid.</param>
		/// <returns>The linked D1 uid.</returns>
		/// <exception cref="ArgumentException">Argument <paramref name="recordUid" /> does not contain a valid
		/// record uid.</exception>
		private RecordUid LockToDocumentUid(RecordUid recordUid) {
			// Read Process tracking text.
			return ProcessTrackingTextToDocumentUid(GetLockText(recordUid));
		}

		private string GetLockText(RecordUid recordUid) {
			if(!recordUid.IsValid)
				throw new ArgumentException("The record uid must be valid.", "recordUid");

			IBusinessObject lockRecord = _services.From(recordUid).Select((int)ProcessTrackingFields.Text).Execute();
			if( lockRecord != null ) {
				return lockRecord.Get((int)ProcessTrackingFields.Text);
			}

			return null;
		}

		/// <summary>
		/// Ensures the document record identified by the <paramref name="uid" /> actually exists.
		/// </summary>
		/// <param name="uid">A record uid.</param>
		/// <exception cref="ArgumentException">
		///		<para>The <see cref="RecordUid.InfoAreaId" /> of <paramref name="uid" /> is not a document info area.</para>
		///		<para>- or -</para>
		///		<para><paramref name="uid" /> does not contain a valid record uid.</para>
		/// </exception>
		/// <exception cref="RecordNotFoundException">The document could not be found.</exception>
		private void AssertDocumentExists(RecordUid uid) {
			if(!uid.IsValid)
				throw new ArgumentException("Argument 'uid' must contain a valid record uid.", "uid");

			if(!DocumentsTools.IsDocumentInfoArea(uid.InfoAreaId))
				throw new ArgumentException("Argument 'uid' must refer to a document record.", "uid");

			IInfoAreaService infoAreaService = _services.GetInfoAreaService(uid.InfoAreaId);
			if(infoAreaService.Read(uid.RecordId) == null)
				throw new RecordNotFoundException(
					String.Format(
						CultureInfo.InvariantCulture,
						"Failed to read document with uid '{0}'.",
						uid));
		}

		#endregion

		#region Usage Support

		private DocumentUsageCollection ReadUsage(RecordUid uid) {
			if(uid.InfoAreaId != "D1")
				throw new NotSupportedException("Only D1 is supported for argument 'infoAreaId' in a call to method 'CheckLinks'.");

			IFindResultsCollection linkResults = _services.FromInfoArea("D3")
				.LimitTo(10)
				.LinkedTo(uid.AsLink())
				.Execute();

			if(linkResults.IsEmpty())
				return new DocumentUsageCollection();

			// Return the usage...
			var result = new DocumentUsageCollection();
			foreach(IBusinessObject bo in linkResults) {

				IBusinessObject genericBo = bo.GetLinkedBusinessObject("$GenericLink");
				result.Add(genericBo == null ? null : new DocumentUsage { Uid = genericBo.Uid });
			}
			return result;
		}

		#endregion

		#region Static Helpers

		private static string ProcessTrackingTextToDocumentKey(string processTrackingText) {
			if(string.IsNullOrEmpty(processTrackingText))
				return null;

			// The document key is stored in the end of the process tracking text "xyz.pdt File locked <D1-sss-nnn>"
			int startIndex = processTrackingText.LastIndexOf("<", StringComparison.Ordinal);
			if(startIndex < 0)
				return null;

			string[] elements = processTrackingText.Substring(startIndex + 1).TrimEnd('>').Split('-');
			if(elements.Length != 3)
				return null;

			return ((elements[0] == "D1") ? "A" : "K") + elements.Skip(1).Join('-');
		}

		private static RecordUid ProcessTrackingTextToDocumentUid(string processTrackingText) {
			if(string.IsNullOrEmpty(processTrackingText))
				return RecordUid.Invalid;

			int startIndex = processTrackingText.IndexOf("<", StringComparison.Ordinal);
			if(startIndex < 0)
				return RecordUid.Invalid;

			startIndex++;

			int endIndex = processTrackingText.IndexOf(">", startIndex, StringComparison.Ordinal);
			if(endIndex < 0)
				return RecordUid.Invalid;

			string[] elements = processTrackingText.Substring(startIndex, endIndex - startIndex).Split('-');
			if(elements.Length != 2)
				return RecordUid.Invalid;

			// Convert text to record id
			var recordId = RecordId.FromInt64(long.Parse(elements[1], CultureInfo.CurrentCulture));
			return RecordUid.From(elements[0], recordId);
		}

		private static DocumentInfoBase LoadDocumentFile(string fileName, Stream destination) {
			fileName = CreateStorageFileName(fileName);

			// Only get file meta data?
			if(destination == null)
				return CreateDocumentInfoForFile(fileName);

			// Copy stream...
			using(var stream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read)) {
				stream.CopyTo(destination);
			}
			return CreateDocumentInfoForFile(fileName);
		}

		private static DocumentInfoBase SaveDocumentFile(string fileName, Stream source) {
			fileName = CreateStorageFileName(fileName);

			// Copy stream...
			using(var stream = new FileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.None)) {
				source.CopyTo(stream);
			}
			return CreateDocumentInfoForFile(fileName);
		}

		private static DocumentInfoBase CreateDocumentInfoForFile(string fileName) {
			return new DocumentInfoBase {
				ContentType = MimeTypes.GetMimeType(fileName),
				DocumentKey = fileName,
				DocumentName = Path.GetFileName(fileName),
				SizeInBytes = (int)FileSystemTools.GetFileSize(fileName)
			};
		}

		/// <summary>
		/// Creates a storage file name ready for physical reading/writing from the document key.
		/// </summary>
		private static string CreateStorageFileName(string fileName) {
			if(!Path.IsPathRooted(fileName))
				throw new NotSupportedException("Relative file paths are not supported by the document service.");

			// Don't modify the name by adding/changing extensions etc., its value is trusted
			return fileName;
		}

		#endregion
	}
}
