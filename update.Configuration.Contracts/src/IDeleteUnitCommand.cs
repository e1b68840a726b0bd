/*
 * A unit command carrying a unit name, a lookup scope and a deleted record ID.
 */
namespace update.Configuration.Contracts
{
	public interface IDeleteUnitCommand : IUnitCommand
	{
        IUnitName UnitName { get; set; }
        UnitLookupScope UnitLookupScope { get; set; }

        long DeletedRecordId { get; set; }
	}
}
