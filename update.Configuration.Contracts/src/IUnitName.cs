/*
 * Names a unit by its type, name and sub-name.
 */
namespace update.Configuration.Contracts
{
	public interface IUnitName
	{
		UnitType UnitType { get; }

		string UnitName { get; }

		string UnitSubName { get; }
	}
}
