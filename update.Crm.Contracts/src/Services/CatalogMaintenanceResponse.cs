namespace update.Crm.Contracts.Services
{
	/// <summary>
	/// Result data structure of the catalog maintenance service
	/// </summary>
	public class CatalogMaintenanceResponse
	{
		/// <summary>
		/// RecordId of the first created BusinessObject
		/// </summary>
		public long FirstRecordId { get; set; }

		/// <summary>
		/// RecordId of the last created BusinessObject
		/// </summary>
		public long LastRecordId { get; set; }
	}
}
