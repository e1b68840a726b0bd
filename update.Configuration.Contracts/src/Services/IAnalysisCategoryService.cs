namespace update.Configuration.Contracts.Services
{
	/// <summary>
	/// Unit service of the AnalysisCategory units.
	/// </summary>
	public interface IAnalysisCategoryService : IUnitService<AnalysisCategory>
	{
	}
}
