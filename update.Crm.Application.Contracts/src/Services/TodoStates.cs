namespace update.Crm.Contracts.Services
{
  using System.Diagnostics.CodeAnalysis;
  using update.Crm.Contracts.Catalogs;

	/// <summary>
	/// Contains the updated states of a todo and its participant.
	/// </summary>
	public class TodoStates
	{

		public RecordUid Uid { get; set; }

		public RecordUid TodoUid { get; set; }

    /// <summary>
    /// Participant state and to-do state are returned side by side, so a caller can update both
    /// after one change.
    /// </summary>
    public ParticipationState ParticipationState { get; set; }

    public TodoState TodoState { get; set; }

	}

}
