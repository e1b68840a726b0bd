using System;

namespace update.Configuration.Contracts
{
	/// <summary>
	/// All is -1, so every bit is set, including Search and List; AllModes covers only the four
	/// edit bits, which makes 15.
	/// </summary>
	[Flags]
	public enum EditModes
	{
		All = -1, // match others
		None = 0,
		New = 1,
		Update = 2,
		Delete = 4,
		View = 8,
		Search = 16,
		List = 32,
		AllModes = New | Update | Delete | View,
		// Other names the callers use for the modes above.
		Any = All, EditmodeAll = All, Permanent = All, Default = All,
		EditmodeInsert = New, EditmodeOverwrite = Update, Filter = Search, SearchResultList = List,
	}
}
