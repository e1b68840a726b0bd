/*
 * Creates and runs reports for the web application, resolving report and XSLT files against a
 * configured reports directory. ExecuteReport chains the two public steps: CreateReport loads a
 * report file or builds an empty report, then adds transformations, directory arguments and data
 * sources; CreateReportCommand binds an output, headers and argument values to a command, which
 * ExecuteReport runs after setting the request data. The base directory comes from the
 * "update.web/Reports" settings and defaults to data\reports.
 */
namespace update.Web.Services
{
	using System;
	using System.Diagnostics.CodeAnalysis;
	using System.IO;
	using System.Linq;
	using System.Web;
	using update.Configuration.Contracts;
	using update.Lib;
	using update.Lib.Contracts;
	using update.Lib.Contracts.Export;
	using update.Lib.Contracts.Reporting;
	using update.Lib.Contracts.Services;
	using update.Lib.Extensions;
	using update.Lib.IO;
	using update.Lib.Settings;
	using update.Web.Contracts.Services;
	using update.Web.Extensions;

	[Export(typeof(IWebReportingService), Scope = "update/Application/Web")]
	internal sealed class WebReportingService : IWebReportingService
	{
		[SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses", Justification = "Instances of this class are created by ISettingsManager.")]
		private class WebReportingSettings
		{
			public WebReportingSettings()
			{
				ReportsBaseDirectory = @"data\reports";
			}

			public string ReportsBaseDirectory { get; set; }
		}

		public WebReportingService(IServiceLocator services)
		{
			ISettingsManager manager = services.Get<ISettingsManager>();
			Settings = manager.GetSettings<WebReportingSettings>(services, "update.web/Reports");
			// Made absolute once here so that the report directories combined from it later are
			// absolute as well.
			Settings.ReportsBaseDirectory = PathTools.MakeAbsolute(Settings.ReportsBaseDirectory, null);
		}

		private WebReportingSettings Settings { get; set; }

		public void ExecuteReport<T>(IServiceLocator services, ExecuteReportRequest<T> request)
		{
			if (services == null)
				throw new ArgumentNullException("services");
			if (request == null)
				throw new ArgumentNullException("request");

			var report = CreateReport(services, request.Report);
			report.SetData(request.Data);
			// The same request.Report object serves as both the creation request and the command
			// request.
			var command = CreateReportCommand(services, report, request.Output, request.Report);
			command.Execute();
		}

		public IReport CreateReport(IServiceLocator services, CreateReportRequest request)
		{
			if (services == null)
				throw new ArgumentNullException("services");
			if (request == null)
				throw new ArgumentNullException("request");

			string baseDirectory;
			IReport report;

			IReportingService reportingService = services.Get<IReportingService>();
			string fileName = request.FileName;

			if (!string.IsNullOrEmpty(fileName))
			{
				// load report from file
				// note: if given relative path, assume resolvation against base directory for reports

				if (!Path.IsPathRooted(fileName))
				{
					// Example: "crm\list.xml" becomes <base>\crm\list.xml, and <base>\crm becomes
					// the report base directory.
					fileName = Path.Combine(Settings.ReportsBaseDirectory, fileName);
				}

				baseDirectory = Path.GetDirectoryName(fileName);

				report = reportingService.LoadReport(fileName);
				report.AddTransformations(request.Transformations);
			}
			else
			{
				// build report object

				baseDirectory = DetermineAndApplyReportBaseDirectory(request);

				report = reportingService.CreateReport();
				report.AddTransformations(request.Transformations);
			}

			// Path.GetDirectoryName returns null for a root path, which this assertion stops
			// before the arguments below are added.
			Assumes.NotNull(baseDirectory, "The report base directory must not be null.");

			IConfigurationSession configurationSession = services.Get<IConfigurationSession>();

			// automatically define argument referencing report base directory and XSLT base directory
			report.AddArgument("$ReportBaseDirectory", baseDirectory);
			// XSLT files are expected in an xslt subfolder of the report base directory.
			report.AddArgument("$XsltBaseDirectory", Path.Combine(baseDirectory, "xslt"));
			// The web config value is passed as a string, "false" when it is not set.
			report.AddArgument("$IsAsianFontEnabled", configurationSession.Configuration.GetWebConfigValue("Reporting.Pdf.EnableAsianFont", "false"));

			if (request.DataSources != null)
			{
				// add data sources
				foreach (ReportDataSource dataSource in request.DataSources)
				{
					report.AddDataSource(services, dataSource);
				}
			}

			// With more than one data source and no output template, a default template is
			// created.
			if (report.DataSources.Count > 1 && report.OutputTemplateElement == null)
			{
				// prepare default output template
				report.CreateDefaultOutputTemplate();
			}

			return report;
		}

		public IReportCommand CreateReportCommand(IServiceLocator services, IReport report, IOutput output, CreateReportCommandRequest request)
		{
			if (services == null)
				throw new ArgumentNullException("services");
			if (report == null)
				throw new ArgumentNullException("report");
			if (output == null)
				throw new ArgumentNullException("output");
			if (request == null)
				throw new ArgumentNullException("request");

			if (request.Headers != null)
			{
				// Request headers are merged into the output before the command is created and
				// bound to it.
				output.Headers.MixIn(request.Headers);
			}

			// Default argument values are added before the request's values are mixed in.
			var command = report.CreateCommand(services);
			command.Output = output;

			// add default argument values
			command.AddDefaultArgumentValues(services);

			// add request argument values
			command.ArgumentValues.MixIn<string, object>(request.ArgumentValues);

			return command;
		}

		/// <summary>
		/// Used when no report file is given: takes the directory of the first transformation
		/// "fileName" that has one, combined with the reports base directory, and rewrites every
		/// such fileName to its bare file name, changing the request's transformations. For
		/// "crm\a.xslt" and "sub\b.xslt" the result is &lt;base&gt;\crm with fileNames "a.xslt" and
		/// "b.xslt"; with no directory anywhere it falls back to &lt;base&gt;\crm.
		/// </summary>
		private string DetermineAndApplyReportBaseDirectory(CreateReportRequest request)
		{
			string baseDirectory = null;

			if (request.Transformations != null)
			{
				foreach (ReportTransformation transformation in request.Transformations)
				{
					string fileName;

					if (!transformation.TryGetValueAs("fileName", out fileName))
						continue;

					var directory = Path.GetDirectoryName(fileName);

					if (string.IsNullOrEmpty(directory))
						continue;

					if (baseDirectory == null)
					{
						baseDirectory = Path.Combine(Settings.ReportsBaseDirectory, directory);
					}
					transformation["fileName"] = Path.GetFileName(fileName);
				}
			}

			if (string.IsNullOrEmpty(baseDirectory))
			{
				baseDirectory = Path.Combine(Settings.ReportsBaseDirectory, "crm");
			}

			return baseDirectory;
		}
	}
}
