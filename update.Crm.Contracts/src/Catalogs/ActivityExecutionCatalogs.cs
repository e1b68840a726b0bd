namespace update.Crm.Contracts.Catalogs
{
	/// <summary>
	/// The station of an activity execution (AD field 5); All runs on every station.
	/// </summary>
	public enum StationIdentifier
	{
		All = 0,
	}

	/// <summary>
	/// The communication state of an activity execution (AD field 15).
	/// </summary>
	public enum IntegrationStatus
	{
		CommunicationComplete = 1,
		CommunicationCompleteWithErrors = 2,
	}

	/// <summary>
	/// The integration of an activity (AK field 15).
	/// </summary>
	public enum IntegrationType
	{
		Antidote = 1,
	}
}
