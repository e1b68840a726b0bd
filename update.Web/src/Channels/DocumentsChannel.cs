using System;
using System.Linq;
using update.Crm;
using update.Crm.Configuration;
using update.Crm.Contracts;
using update.Crm.Contracts.Services;
using update.Crm.Core.Contracts;
using update.Crm.Extensions;
using update.Crm.Lib;
using update.Crm.Services;
using update.Lib.Extensions;
using update.Web.Base.Contracts.Channels;
using update.Web.Extensions;
using System.Web;

namespace update.Web.Channels {

	/// <summary>
	/// Provides access to document details.
	/// </summary>
	/// <remarks>
	/// Document details are read using <see cref="IDocumentsService.GetDocumentInfo"/> and written using <see cref="IDocumentsService.CreateDocument"/>.
	/// </remarks>
	[Channel]
	public class DocumentsChannel : Channel {

		/// <summary>
		/// Gets the record uid of the document that is linked to the document identified by the specified document key.
		/// </summary>
		/// <param name="writer"></param>
		/// <param name="documentKey"></param>
		[ChannelMethod]
		public void ToRecordUid(IChannelWriter writer, String documentKey) {
			var documentService = Services.Get<IDocumentsService>();
			var recordUid = documentService.ToRecordUid(documentKey);

			recordUid.Feed(writer);
		}


		/// <summary>
		/// Gets the document key of the document that is linked to the record identified by the specified record uid.
		/// </summary>
		/// <param name="writer"></param>
		/// <param name="uid"></param>
		[ChannelMethod]
		public void ToDocumentKey(IChannelWriter writer, RecordUid uid) {
			var documentService = Services.Get<IDocumentsService>();
			var documentKey = documentService.ToDocumentKey(uid);

			writer.Write("documentKey", documentKey);
		}


		/// <summary>
		/// Deletes the record associated with the document and the document itself.
		/// </summary>
		/// <remarks>
		/// Use this method to delete a document as appropriate for the release of
		/// the current <see cref="ICrmSession.Edition"/> instead of making
		/// sequential write requests to <see cref="RecordsChannel"/>
		/// and <see cref="DocumentsChannel"/>.</remarks>
		/// <param name="uid"></param>
		[ChannelMethod]
		public void DeleteDocument(RecordUid uid) {
			var documentService = Services.Get<IDocumentsService>();

			documentService.DeleteDocument(uid);
		}


		/// <summary>
		/// Creates a working copy of the document identified by the specified record uid.
		/// </summary>
		/// <remarks>
		/// <para>The actual service method only links the working copy to the edited document and gets the
		/// document lock. However, the result of this method includes all document information as well as the handshake
		/// authentication data.</para>
		/// <para>While it is technically not necessary to call <see cref="LockDocument">LockDocument(..)</see>
		/// explicitly because the document is locked anyway when the working copy is created,
		/// this method provides a convenient way to perform all steps that are necessary to open a document for editing.</para>
		/// </remarks>
		/// <param name="uid"></param>
		/// <param name="forEditing">Indicates whether the document will be edited, true;
		/// otherwise, false. If this argument is true, an authenticated  ticket and the cookies required by the handshake server is created and returned..</param>
		/// <param name="writer"></param>
		[ChannelMethod]
		public void LockDocument(IChannelWriter writer, RecordUid uid, Boolean forEditing = false) {
			var documentService = Services.Get<IDocumentsService>();

			documentService.LockDocument(uid);

			documentService.GetDocumentLock(uid).Feed(writer, "lock");

			if(forEditing) {
				// We need an authentication ticket when we access file contents using the document id
				writer.Write("authenticationTicket", CrmBaseSession.CreateAuthenticationTicket());

				// Place the handshake cookies in the body for later use
				writer.Write("cookies", HttpContext.Current.Request.Headers["Cookie"]);
			}
		}


		/// <summary>
		/// Destroys the working copy of the document that is currently edited and returns the uid of the information
		/// object that provides the document.
		/// </summary>
		[ChannelMethod]
		public DocumentUnlockResult UnlockDocument(RecordUid uid) {
			var documentService = Services.Get<IDocumentsService>();

			var uidWorkingCopy = documentService.UnlockDocument(uid);

			var result = new DocumentUnlockResult {
				LockUids = uidWorkingCopy.HasValue ? new[] { uidWorkingCopy.Value } : new RecordUid[0]
			};

			return result;
		}


		/// <summary>
		/// Destroys the working copies identified by by <paramref name="uids"/> or - if <paramref name="uids"/> is undefined (null) -
		/// destroys the working copies that are created and owned by the current user.
		/// </summary>
		/// <param name="uids"></param>
		[ChannelMethod]
		public DocumentUnlockResult UnlockDocuments(RecordUid[] uids) {
			var documentService = Services.Get<IDocumentsService>();
			var uidWorkingCopies = (uids == null) ? documentService.UnlockDocuments() : documentService.UnlockDocuments(uids);
			var result = new DocumentUnlockResult { LockUids = uidWorkingCopies.ToArray() };

			return result;
		}


		/// <summary>
		/// Outputs some details of a lock an information object:
		/// </summary>
		/// <param name="writer"></param>
		/// <param name="uid">The record uid of the info object to check.</param>
		[ChannelMethod]
		public void GetDocumentLock(IChannelWriter writer, RecordUid uid) {
			var documentService = Services.Get<IDocumentsService>();
			var processTrackingEntry = documentService.GetDocumentLock(uid);

			if(processTrackingEntry == null)
				return;

			processTrackingEntry.Feed(writer, "lock");

			if(!UserTools.EqualsUserName(processTrackingEntry.User, CrmBaseSession.User.UserName)) {
				writer.Write("isLocked", true);
			}
		}

		/// <summary>
		/// Gets a list of all documents this user has locked.
		/// </summary>
		/// <remarks>
		/// The lock information contain no document name.
		/// </remarks>
		[ChannelMethod]
		public void GetLockedDocuments(IChannelWriter writer) {
			var documentService = Services.Get<IDocumentsService>();
			var lockedDocuments = documentService.GetLockedDocuments();

			writer.WriteArrayStart("lockedDocuments");

			foreach(var document in lockedDocuments) {
				document.Feed(writer);
			}

			writer.WriteArrayEnd();
		}

		/// <summary>
		/// Gets the document information for the specified options.
		/// </summary>
		[ChannelMethod]
		public void GetDocumentInfo(IChannelWriter writer, GetDocumentInfoOptions options) {
			var documentService = Services.Get<IDocumentsService>();
			var documentInfo = documentService.GetDocumentInfo(options);

			if(documentInfo != null) {
				documentInfo.Feed(writer);
			}
		}


		/// <summary>
		/// Provides the document infoarea for the link type of the infoarea given in the parameter infoAreaId.
		/// </summary>
		/// <param name="writer"></param>
		/// <param name="infoAreaId">the name of the infoarea for which the link type is to be determined</param>
		[ChannelMethod]
		public void GetLinkedDocumentInfoAreaId(IChannelWriter writer, string infoAreaId) {
			var foreignKey = CrmBaseSession.DatabaseSchema["FI"].GetInfoAreaLinkType(infoAreaId);
			if(foreignKey == InfoAreaLinkType.Persons || foreignKey == InfoAreaLinkType.Companies) {
				writer.Write("infoAreaId", "D2");
			} else {
				writer.Write("infoAreaId", "D1");
			}
		}

		/// <summary>
		/// This Method creates a new Document link for the current file
		/// </summary>
		/// <param name="writer"></param>
		/// <param name="linkUid">The recordUid of the (infoarea) for which the document link is to be created.</param>
		/// <param name="documentRecordId">The recordId of the record to which the document link is to be attached to.  This can also be the recordUid of a person of a company and a (webgui) action(D-Action) will be executed on the record's infoarea to create a new document that will be linked to that record.</param>
		[ChannelMethod]
		public void CreateDocumentLink(IChannelWriter writer, RecordUid linkUid, RecordId documentRecordId) {
			var newDocument = DocumentsTools.CreateLink(Services, linkUid, documentRecordId);
			newDocument.Feed(writer);
		}

		/// <summary>
		/// This Method provides the linkedparentuid for a document identified by the infoarea D3 and the recordId documentRecordId
		/// The purpose is that this method replicates the same function done in 4.8 server, where the childrecord is requalified with the record identified by the parent
		/// </summary>
		/// <param name="writer"></param>
		/// <param name="recordId"></param>
		[ChannelMethod]
		public void GetDocumentLinkParentUid(IChannelWriter writer, RecordId recordId) {
			var documentInfoArea = Services.GetInfoAreaService("D3");
			var linkedParentUid = documentInfoArea.GetLinkedRecord(recordId, "$Parent");
			if(!linkedParentUid.IsValid)
				return; // If there is no valid parent uid, it does not make any sense and therefore, we just return without writing back to the client

			linkedParentUid.Feed(writer);
		}


		/// <summary>
		/// This Method determines if more than one document (think allowed MultiDocumentClient=true) is allowed
		///  or not(think allowed MultiDocumentClient=false) per person or company.
		/// </summary>
		/// <param name="writer"></param>
		[ChannelMethod]
		public void GetIsMultipleAllowed(IChannelWriter writer) {
			var coreConfigurationService = Services.Get<ICoreConfigurationService>();
			var entryKey = new ConfigurationEntryKey(ConfigurationSectionType.Sections, ConfigurationOptionType.MultipleDocumentsAllowed);
			var entry = coreConfigurationService.GetBoolEntry(entryKey);

			if(entry == null) {
				writer.Write("multipleAllowed", (string)null);
				return;
			}

			writer.Write("multipleAllowed", entry.Value);
		}

		/// <summary>
		/// This Method provides the image data for a document identified by its very own recordUid
		/// </summary>
		/// <param name="writer"></param>
		/// <param name="documentUid"></param>
		[ChannelMethod]
		public void GetDocumentImageData(IChannelWriter writer, RecordUid documentUid) {
			var iCatalogValueImageLinkService = Services.Get<ICatalogValueImageLinkService>();
			var imageData = iCatalogValueImageLinkService.GetImageData(documentUid);

			if(imageData == null) {
				writer.Write("imageData", (string)null);
				return;
			}

			imageData.Feed(writer);
		}


		#region Request and Result types

		[System.CodeDom.Compiler.GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
		public class DocumentUnlockResult {

			/// <summary>
			/// The uids of the working copies that were destroyed.
			/// </summary>
			public RecordUid[] LockUids { get; set; }

		}
		#endregion

	}
}
