namespace update.Crm.Contracts.Services
{
	/// <summary>
	/// Use this class to specify what is to be returned by the <see cref="update.Crm.Services.BusinessObjects.CrmBusinessObjectService"/> method GetDocumentInfo.
	/// </summary>
	public class GetDocumentInfoOptions
	{
		/// <summary>
		/// Gets or sets the RecordUid that identifies the record which contains the document that is to be examined.
		/// </summary>
		public RecordUid Uid { get; set; }

		/// <summary>
		/// Gets or sets the DocumentKey that identifies the document in <see cref="Uid"/> that is to be examined.
		/// </summary>
		public string DocumentKey { get; set; }

		/// <summary>
		/// Gets or sets a boolean value indicating whether the document lock is to be checked of the <see cref="Lock"/> property is to be filled with the lock state.
		/// </summary>
		public bool IncludeLock { get; set; }

		/// <summary>
		/// Gets or sets a boolean value indicating whether the document is to be examined for merge data and the result returned in the <see cref="DocumentInfo.IsMergeDataAvailable"/> property.
		/// </summary>
		public bool IncludeMergeDataAvailability { get; set; }

		/// <summary>
		/// Gets or sets a boolean value indicating whether CRM containers based on ZIP files are to be checked for links between a document in a contact and activity containers.
		/// </summary>
		/// <remarks>The filter to separate stand alone documents from activity documents &quot;in document containers&quot; is not always used by all clients.</remarks>
		public bool IncludeUsages { get; set; }
	}
}
