namespace update.Crm.Contracts.Services
{
	/// <summary>
	/// The result of the <see cref="update.Crm.Services.BusinessObjects.CrmBusinessObjectService"/> method GetDocumentInfo.
	/// </summary>
	public class DocumentInfoBase : Core.Contracts.DocumentInfo
	{
		/// <summary>
		/// <see cref="DocumentInfo"/>
		/// </summary>
		public  RecordUid Uid { get; set; }
	}
}
