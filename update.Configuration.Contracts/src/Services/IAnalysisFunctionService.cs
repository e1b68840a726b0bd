namespace update.Configuration.Contracts.Services
{
	/// <summary>
	/// Unit service of the AnalysisFunction units.
	/// </summary>
	public interface IAnalysisFunctionService : IUnitService<AnalysisFunction>
	{
	}
}
