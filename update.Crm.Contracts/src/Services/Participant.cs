 namespace update.Crm.Contracts.Services
{
	using Catalogs;

	/// <summary>
	/// A rep's participation entry; RepId, GroupId and Participation can only be set through the
	/// constructors.
	/// </summary>
	public class Participant
	{
		/// <param name="repId">Rep id in whose name the state is recorded.</param>
		/// <param name="groupId">Group id group if the operation is performed by the group. Use 0 if the operation is performed by the person.</param>
		/// <param name="participation">Participation status.</param>
		public Participant(int repId, int groupId, ParticipationType participation)
		{
			RepId = repId;
			GroupId = groupId;
			Participation = participation;
		}

		/// <param name="repId">Rep id in whose name the state is recorded.</param>
		/// <param name="participation">Participation status.</param>
		public Participant(int repId, ParticipationType participation)
		{
			RepId = repId;
			Participation = participation;
		}

		/// <param name="repId">Rep id in whose name the state is recorded.</param>
		public Participant(int repId)
		{
			RepId = repId;
		}

		public Participant(int repId, int groupId, ParticipationType participation, ParticipationState state)
			: this(repId, groupId, participation)
		{
			// ParticipationState stays publicly settable so the state can change after
			// construction.
			ParticipationState = state;
		}

		public int RepId { get; private set; }

		public int GroupId { get; private set; }

		public ParticipationType Participation { get; private set; }

		public ParticipationState ParticipationState { get; set; }
	}
}
