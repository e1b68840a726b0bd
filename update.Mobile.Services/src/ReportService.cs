/*
 * Handles report requests for mobile clients, acting only on ReportType "CoreReport".
 * CreateCoreReport builds core report arguments from request values and runs a report command that
 * writes straight into the current HTTP response.
 */
using System;
using System.Linq;
using System.Web;
using update.Mobile.Services.Extensions;
using update.Crm.Contracts;
using update.Crm.Core.Contracts;
using update.Crm.Reporting;
using update.Lib.Contracts;
using update.Lib.Contracts.Export;
using update.Lib.Contracts.Reporting;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Lib.Web.Exports;
using update.Mobile.Services.Lib;
using ISession = update.Crm.Core.Contracts.ISession;

namespace update.Mobile.Services
{
	/// <summary>
	/// Mobile service for generating reports.
	/// </summary>
	[Export(Name = "MobileService/Report", Scope = "update/Application")]
	public sealed class ReportService : IMobileService, IVersionedService
	{
		/// <summary>
		/// Processes a context.
		/// </summary>
		public void ProcessRequest(RequestContext context)
		{
			// Any other ReportType, or a missing one, leaves the response empty.
			if (context["ReportType"] == "CoreReport")
				CreateCoreReport(context);
		}

		#region SupportsAsynchronousExecution
		/// <summary>
		/// Indicates whether asynchronous execution is supported.
		/// </summary>
		public bool SupportsAsynchronousExecution { get { return false; } }
		#endregion

		#region Version
		/// <summary>
		/// Gets the API version.
		/// </summary>
		public string Version { get { return "1.0"; } }
		#endregion

		#region VersionInfo
		/// <summary>
		/// Gets the API version info.
		/// </summary>
		public string VersionInfo { get { return null; } }
		#endregion

		#region CreateCoreReport
		private static void CreateCoreReport(RequestContext context)
		{
			var serviceLocator = context.Services;
			var session = serviceLocator.Get<ISession>();
			// If the session has no reports component, nothing is written.
			if (session.Reports == null)
				return;

			// Only the exact string "true" picks the private scope; any other value, or no value,
			// gives the personal scope.
			var args = new CoreReportDataSourceParameters
			{
				FormatName = context["ReportName"],
				FormatScope = context["PrivateReport"] == "true" ? FormatScope.Private : FormatScope.Personal,
			};
			var recordUid = context.Parameters.GetAsRecordUid("RecordIdentification");
			// If the uid is not valid, for example because the parameter is absent, Records stays
			// unset.
			if (recordUid.IsValid)
				args.Records = new [] { recordUid };
			
			#region Add report parameters
			var parameters = JsonTools.KeyValueArrayToDictionary(context["Parameters"]);
			if (parameters != null)
			{
				// Each key/value pair becomes one parameter with a single value, e.g. Region=North
				// gives Name Region and Values [North].
				args.Parameters = parameters
					.Select(p =>
					{
						var param = new CoreReportParameter();
						param.Name = p.Key;
						param.Values = new[] { p.Value };
						return param;
					})
					.ToArrayOrNull();
			}
			#endregion

			var report = serviceLocator.Get<IReportingService>().CreateReport();
			report.DataSources.Add("core", new CoreReportsDataSource { Parameters = args });
			var reportCommand = report.CreateCommand(serviceLocator);
			// Takes the response from HttpContext.Current rather than context.Output, so this must
			// run on the request thread.
			var httpResponse = HttpContext.Current.Response;
			reportCommand.Output = new HttpOutput(httpResponse);
			reportCommand.Execute();
		}
		#endregion
	}
}
