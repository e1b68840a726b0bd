namespace update.Crm.Contracts.InfoAreaServices
{
	/// <summary>
	/// Link identification method
	/// </summary>
	public class DuplicateIgnoreCustomLink
	{
		/// <summary>Defines the default state before required information has been set</summary>
		public DuplicateIgnoreCustomLink()
		{
			// -1 is the LinkIds.Auto value and marks that no link has been chosen yet.
			LinkId = -1;
		}

		/// <summary>LinkId of the duplicate ignore link to be verified</summary>
		public int LinkId { get; set; }

		/// <summary>Alias of the duplicate ignore link to be verified</summary>
		public string InfoAreaId { get; set; }
	}
}
