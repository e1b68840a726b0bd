namespace update.Configuration.Contracts
{
	/// <summary>
	/// Undefined is -1 and Default is 99; AllFields is 1001, set well apart from the real control
	/// types.
	/// </summary>
	public enum FieldControlType 
	{
        Undefined = -1,
		Details = 0,
		List = 1,
		Search = 3,
		Edit = 4,
		Matchup = 6,
        MatchupList = 7,
        MiniDetails = 12,
		Default = 99,
        AllFields = 1001,
		Filter = 100,
		Default_ = 101,
		// Another name the callers use for Undefined.
		None = Undefined,
	}
}
