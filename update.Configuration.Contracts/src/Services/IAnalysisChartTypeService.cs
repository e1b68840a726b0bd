namespace update.Configuration.Contracts.Services
{
	/// <summary>
	/// Unit service of the AnalysisChartType units.
	/// </summary>
	public interface IAnalysisChartTypeService : IUnitService<AnalysisChartType>
	{
	}
}
