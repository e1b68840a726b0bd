using System;

namespace update.Crm.Contracts.Services
{
	/// <summary>
	/// The result of the <see cref="update.Crm.Services.BusinessObjects.CrmBusinessObjectService"/> method GetDocumentInfo.
	/// </summary>
	public class DocumentInfo
	{
		/// <summary>
		/// Gets or sets the recordUid of the document. Null if this document was extracted from an attachment.
		/// </summary>
		public RecordUid Uid { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether the document has merge data and may be used in mailings.
		/// </summary>
		/// <value>Always false for InfoAreaId Attachment.</value>
		public bool? IsMergeDataAvailable { get; set; }

		/// <summary>
		/// Gets or sets the ContentType of the document.
		/// </summary>
		public string ContentType { get; set; }

		/// <summary>
		/// Gets or sets the DocumentKey of the document. The DocumentKey is typically an
		/// 8.3 file name.
		/// </summary>
		/// <remarks>Commonly it is just the <see cref="DocumentName"/> cut to
		/// the required length (8 chars, 3 chars extension).
		/// 
		/// Attachments that are downloaded to the client have a <see cref="DocumentKey"/>
		/// containing some or all of the original attachment name.</remarks>
		public string DocumentKey { get; set; }

		/// <summary>
		/// Gets or sets the DocumentName.
		/// </summary>
		public string DocumentName { get; set; }

		/// <summary>
		/// Gets or sets the DocumentClass.
		/// </summary>
		public string DocumentClass { get; set; }

		/// <summary>
		/// Gets or sets the File Size of the document.
		/// </summary>
		public long SizeInBytes { get; set; }

		/// <summary>
		/// Gets or sets the keyword for the document.
		/// </summary>
		public string Keyword { get; set; }

		/// <summary>
		/// Gets a value indicating whether the document is local to the client.
		/// </summary>
		public bool IsLocalFile { get; set; }

		/// <summary>
		/// Gets a value indicating whether the document is read-only.
		/// </summary>
		public bool? IsReadOnly { get; set; }

		/// <summary>
		/// Records that use this document; see DocumentUsageCollection for how truncation is
		/// signalled.
		/// </summary>
		public DocumentUsageCollection Usages { get; set; }

		/// <summary>
		/// Gets or sets the lock status of the record.
		/// </summary>
		public Core.Contracts.ProcessTrackingEntry Lock { get; set; }

		/// <summary>
		/// Time of the last modification of the document.
		/// </summary>
		public DateTime LastModified { get; set; }
	}
}
