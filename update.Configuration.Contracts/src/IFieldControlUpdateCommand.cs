/*
 * FieldControl update command with Keep switches for sort fields, attributes and fields.
 */
namespace update.Configuration.Contracts
{
	public interface IFieldControlUpdateCommand : IUpdateUnitCommand<FieldControl>
	{
        bool KeepSortFields { get; set; }
        bool KeepFieldAttributes { get; set; }
		bool KeepFields { get; set; }
	}
}
