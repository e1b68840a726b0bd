/*
 * Unit name that also carries its configuration's name and id, plus a numeric unit id.
 */
namespace update.Configuration.Contracts
{
	public interface IUnitUid : IUnitName
	{
		string ConfigurationName { get; }
		int ConfigurationId { get; }
		int UnitId { get; }
	}
}
