namespace update.Web.Channels
{
	using update.Crm.Contracts.Services;
	using update.Crm.Contracts.Services.Commands;
	using update.Lib.Contracts.Services;
	using update.Lib.Extensions;
	using update.Web.Base.Contracts.Channels;

	/// <summary>
	/// Channel for portfolio related tasks.
	/// </summary>
	[Channel]
	public class PortfolioChannel : Channel
	{
		/// <summary>
		/// Calculates a market position based on survey response of current process.
		/// </summary>
		/// <param name="processId">Process identifier of the survey.</param>
		/// <returns>A <see cref="PortfolioCalculationResult"/> instance containing the portfolio result.</returns>
		[ChannelMethod]
		public PortfolioCalculationResult Calculate(string processId)
		{
			// The process is cast directly, so a process that is not a survey conduct throws
			// InvalidCastException, and a null result fails on conduct.Survey.
			var conduct = (ISurveyConductCommand)this.Services.Get<IProcessService>().TryGetProcess(processId);
			// The result is computed from this process's current survey and response, passing null
			// for the last argument.
			return this.Services.Get<IPortfoliosService>().Calculate(conduct.Survey, conduct.Response, null);
		}

		/// <summary>
		/// Reads info for data export for main portfolio of current process.
		/// </summary>
		/// <param name="processId">Process identifier of the survey.</param>
		/// <returns>A <see cref="PortfolioChartInfo"/> instance containing info for data export.</returns>
		[ChannelMethod]
		public PortfolioChartInfo ReadChartInfo(string processId)
		{
			var conduct = (ISurveyConductCommand)this.Services.Get<IProcessService>().TryGetProcess(processId);
			// Only the survey is passed, so chart info does not depend on the response given so
			// far.
			return this.Services.Get<IPortfoliosService>().ReadChartInfo(conduct.Survey, null);
		}
	}
}
