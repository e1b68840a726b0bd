namespace update.Web.Contracts.Services
{
	using update.Lib.Contracts.Annotations;
	using update.Lib.Contracts.Export;
	using update.Lib.Contracts.Reporting;
	using update.Lib.Contracts.Services;

	/// <summary>
	///     The Service Contract for the update.Web.Reporting.Services.WebReportingService
	/// </summary>
	public interface IWebReportingService
	{
		/// <summary>
		///     Gets a reporting object by CreateReportRequest
		/// </summary>
		/// <param name="services">Current service container</param>
		/// <param name="request">The CreateReportRequest which points to a database stored report</param>
		/// <returns>Gets IReport.</returns>
		IReport CreateReport([NotNull] IServiceLocator services, [NotNull] CreateReportRequest request);

		/// <summary>
		///     Gets a report command by CreateReportCommandRequest
		/// </summary>
		/// <param name="services">Current service container</param>
		/// <param name="request">The CreateReportCommandRequest</param>
		/// <param name="report">The report for the report command.</param>
		/// <param name="output">The output where the report command will be executed on.</param>
		/// <returns>Gets an IReportCommand.</returns>
		IReportCommand CreateReportCommand(
			[NotNull] IServiceLocator services,
			[NotNull] IReport report,
			[NotNull] IOutput output,
			[NotNull] CreateReportCommandRequest request);

		/// <summary>
		///     Executes a report
		/// </summary>
		/// <param name="services">Current service container</param>
		/// <param name="request">The request for executing a report</param>
		/// <typeparam name="T">The type of the report; e.g. SQLServerReport or CrystalReport</typeparam>
		void ExecuteReport<T>([NotNull] IServiceLocator services, [NotNull] ExecuteReportRequest<T> request);
	}
}
