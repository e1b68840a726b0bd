/*
 * Form unit service whose update also receives unit history information.
 */
namespace update.Configuration.Contracts.Services
{
	public interface IFormService: IUnitService<Form>
	{
		void UpdateUnit(Form form, UnitHistoryInfo historyInfo);
	}
}
