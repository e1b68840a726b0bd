/*
 * Table caption service that creates an info area's default caption and lists table caption
 * fields.
 */
namespace update.Configuration.Contracts.Services
{
	public interface ITableCaptionService: IUnitService<TableCaption>
	{
		TableCaption CreateDefaultTableCaption( string infoAreaId );
		FieldList GetTableCaptionFields(UnitLookupOptions scope);
	}
}
