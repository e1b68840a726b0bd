/*
 * Field panel layouts; Normal is an alias of Group, value zero.
 */
namespace update.Configuration.Contracts
{
	public enum FieldPanelDisplayType
	{
		Group = 0,
		Tab = 1,
		CombinedField = 2,
		TableColumns = 3,
		Normal = Group,
	}
}
