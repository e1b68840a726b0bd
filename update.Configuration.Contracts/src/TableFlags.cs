using System;

namespace update.Configuration.Contracts
{
	/// <summary>
	/// The flags of a tree view node's table; the bits are those of the TreeViewNode.Flag* constants.
	/// </summary>
	[Flags]
	public enum TableFlags
	{
		None = 0,
		ReadOnly = TreeViewNode.FlagReadOnly,
		CompanyRelated = TreeViewNode.FlagCompanyRelated,
		Expand = TreeViewNode.FlagExpand,
		ExpandRecords = TreeViewNode.FlagExpandRecords,
		DisplayRecordCount = TreeViewNode.FlagDisplayCount,
		CheckRecords = TreeViewNode.FlagCheckRecords,
		Hide = TreeViewNode.FlagHide,
		NoRecords = TreeViewNode.FlagNoRecords,
		HideRecords = TreeViewNode.FlagHideRecord,
		DisableTweaks = TreeViewNode.FlagDisableTweaks,
		HideWithoutChildren = TreeViewNode.FlagHideWithoutChildren,
	}
}
