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
		// Other names the callers use for the control types above.
		None = Undefined, SystemDefault = Default_, Full = AllFields,
		View = Details, Standard = Details, Expand = Details, Panels = Details, ReversePairValue = Details, SimpleForm = Details,
		SearchResultList = List, Result = List, ListFieldControl = List, Selector = List, TextBox = List,
		DialogFieldControl = Search, ReversePairCaption = Search, SimpleButton = Search,
		FieldMasterDataSearch = Search, MultilineTextField = Search,
		Input = Edit, PairValue = Edit, TextField = Edit,
		Link = MatchupList, MultilineDetails = MiniDetails,
		// The build order of an anonymous field group's controls (FieldGroupService), one per type.
		DataControl = Details, FreeText = List, Button = Search, Date = Edit, Time = Matchup,
		CheckBox = MatchupList, RadioButton = MiniDetails,
	}
}
