namespace update.Crm.Contracts.Services
{
	/// <summary>
	/// Data Transfer Contract for the CreateRelation action.
	/// </summary>
	public class CreateRelationRequest
	{

		/// <summary>
		/// The RecordUid of the first account in the relation phrase.
		/// </summary>
		public RecordUid Account1 { get; set; }

		/// <summary>
		/// The RecordUid of the second account in the relation phrase.
		/// </summary>
		public RecordUid Account2 { get; set; }

		/// <summary>
		/// The RecordUid of the catalog item that represents the level of the relation.
		/// </summary>
		public RecordUid RelationLevelUid { get; set; }

		/// <summary>
		/// The values to save.
		/// </summary>
		public RelationInfo Relation { get; set; }

		/// <summary>
		/// The values to save.
		/// </summary>
		public RelationInfo ReciprocalRelation { get; set; }

		/// <summary>
		/// Indicates whether a reciprocal relation should be created.
		/// </summary>
		public bool CreateReciprocalRelation { get; set; }

	}

}
