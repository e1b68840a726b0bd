/*
 * Values count up from Add (0); Append and OverrideAll are aliases.
 */
namespace update.Configuration.Contracts
{
	public enum FieldPanelExtendAction
	{
		Add = 0,
		Replace,
		Remove,
		RemovePanel,
		Override,
		Append = Add,
		OverrideAll = Replace
	}
}
