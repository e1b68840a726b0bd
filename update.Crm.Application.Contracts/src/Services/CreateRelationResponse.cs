namespace update.Crm.Contracts.Services
{
	/// <summary>
	/// Data Transfer Contract for the CreateRelation action.
	/// </summary>
	public class CreateRelationResponse
	{

		/// <summary>
		/// The RecordUid of the catalog item that represents the saved relation represented by the Account1-Account2 phrase.
		/// </summary>
		public RecordUid RelationUid { get; set; }

		/// <summary>
		/// The RecordUid of the catalog item that represents the saved reciprocal relation represented by the Account2-Account1 phrase.
		/// </summary>
		public RecordUid ReciprocalRelationUid { get; set; }

	}

}
