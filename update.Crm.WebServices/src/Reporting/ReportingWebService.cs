/*
 * Streams a named report from the application's data/reports folder to the current operation's
 * export stream, as a download attachment. The session supplies the reporting service, and the
 * operation context supplies the export target.
 */
using update.Lib;
using update.Lib.ComponentModel;
using update.Lib.Contracts.Export;
using update.Lib.Contracts.Reporting;
using update.Lib.Contracts.Services;
using update.Lib.Exports;
using update.Lib.Extensions;
using System;
using System.IO;

namespace update.Crm.WebServices.Reporting
{
	class ReportingWebService
	{
		public void ExecuteReport(string reportName)
		{
			if (reportName == null) throw new ArgumentNullException("reportName");

			var session = Session.Current;
			var service = session.Get<IReportingService>();
			var dataExportService = Operation.Current.TryGet<IExportDataService>();
			if (dataExportService == null || !dataExportService.CanExport) throw new NotSupportedException("The current operation context does not support exporting data.");
			// The trailing separator makes the prefix test below fail for a sibling folder whose
			// name merely starts with "reports".
			string reportsFolder = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "reports")) + Path.DirectorySeparatorChar;
			string filePath = Path.GetFullPath(Path.Combine(reportsFolder, reportName));
			// A name such as "..\x" resolves outside the folder and fails the prefix test. An
			// empty name resolves to the folder itself and fails the length test.
			if (!filePath.StartsWith(reportsFolder, StringComparison.OrdinalIgnoreCase) || filePath.Length == reportsFolder.Length)
				throw new ArgumentException("The report name must refer to a report in the reports folder.", "reportName");
			var report = service.LoadReport(filePath);
			string contentType = report.ContentType;
			if (!string.IsNullOrEmpty(contentType))
			{
				string extension = MimeTypes.GetExtension(contentType);
				string fileName = Path.ChangeExtension(Path.GetFileName(reportName), extension);
				dataExportService.Headers.ContentDisposition = MimeTools.EncodeContentDisposition("attachment", fileName);
			}
			else
			{
				dataExportService.Headers.ContentDisposition = "attachment";
			}
			var reportCommand = report.CreateCommand(session);
			// The output must be set before Execute so that the report writes into the response
			// stream.
			reportCommand.Output = new StreamOutput(dataExportService.ExportStream);
			reportCommand.Execute();
		}
	}
}
