/*
 * Runs a report on the core session and copies its result into a report data source output, either
 * from memory or from a temporary file. Load fills the parameters from an XML element. Export then
 * converts the selected records, reads the memory settings from configuration, executes the report
 * and streams the result to the host's output. When the report returns XSLT transformations,
 * AddTransformations attaches them to this data source's output before the data is copied, first
 * downloading stored documents to temporary files.
 */
namespace update.Crm.Reporting
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Linq;
	using System.Xml;
	using System.Xml.Serialization;
	using Contracts;
	using Contracts.Services;
	using Crm.Core.Contracts;
	using Crm.Extensions;
	using update.Configuration.Contracts;
	using update.Configuration.Extensions;
	using update.Lib.Logging;
	using update.Lib.Contracts;
	using update.Lib.Contracts.Reporting;
	using update.Lib.Contracts.Services;
	using update.Lib.Extensions;
	using update.Lib.Reporting;
	using update.Lib.Xml;
	using IConfiguration = update.Configuration.Contracts.IConfiguration;

	public class CoreReportParameter
	{
		public string Name { get; set; }

		/// <summary>
		/// Each value is serialized as an Item child element of the Values element.
		/// </summary>
		[XmlArrayItem("Item")]
		public string[] Values { get; set; }
	}

	/// <summary>
	/// This is the shape of the XML read by Load; each array property is written as Item child
	/// elements.
	/// </summary>
	[XmlRoot("Parameters")]
	public class CoreReportDataSourceParameters
	{
		public string FormatName { get; set; }
		
		public FormatScope FormatScope { get; set; }

		[XmlArrayItem("Item")]
		public RecordUid[] Records { get; set; }

		[XmlArrayItem("Item")]
		public CoreReportParameter[] Parameters { get; set; }
	}

	[Export(Name = "ReportDataSources/Core", Scope = "$transient")]
	public class CoreReportsDataSource : ILoadableReportDataSource
	{
		/// <summary>
		/// Starts with empty parameters so Export can run without Load; in that case no records are
		/// passed and the format name is null.
		/// </summary>
		public CoreReportsDataSource()
		{
			Parameters = new CoreReportDataSourceParameters();
		}

		public CoreReportDataSourceParameters Parameters { get; set; }

		#region IReportDataSource Members

		public void Export(IReportDataSourceHost host)
		{
			IServiceLocator services = host.Command.Services;
			IReports reports = services.Get<Crm.Core.Contracts.ISession>().Reports;
			if (reports == null) {
				throw new NotSupportedException("The core session does not support reporting.");
			}
			RecordReference[] records = null;
			CoreReportDataSourceParameters parameters = Parameters;
			// An absent or empty record list leaves records null rather than passing an empty
			// array.
			if (parameters.Records != null && parameters.Records.Length > 0) {
				records = parameters.Records.Select(r => r.ToBaseRecordReference()).ToArray();
			}
			IConfiguration configuration = services.Get<IConfigurationSession>().Configuration;
			// The threshold is configured in kilobytes, so the default 256 becomes 256 * 1024 =
			// 262144 in the request.
			int threshold = configuration.GetWebConfigValue("Export.WinReportMemoryThreshold", 256);
			bool alwaysInMemory = configuration.GetWebConfigValue("Export.WinReportAlwaysInMemory", false);
			string outputFilename = null;

			// Unless output is forced into memory, a temp file path is reserved for the report
			// output, and the finally block deletes it even when the report fails.
			if (!alwaysInMemory) {
				outputFilename = Path.GetTempFileName();
			}

			Log.Current.DebugFormat(LogFacilities.Reporting, "Data source '{0}' is executing core report '{1}'",
				host.DataSourceId, parameters.FormatName);
			try {
				ExecuteReportRequest getRequest = new ExecuteReportRequest {
					Records = records,
					FormatName = parameters.FormatName,
					FormatScope = parameters.FormatScope,
					MemoryThreshold = threshold * 1024,
					OutputFilename = outputFilename
				};
				ExecuteReportResult response = reports.Execute(getRequest);
				if (response.Transformations != null) {
					AddTransformations(host, response.Transformations);
				}
				// An empty output file name in the response means the result came back as a byte
				// array; otherwise it is read from the named file.
				using (Stream source = String.IsNullOrEmpty(response.OutputFilename)
					? new MemoryStream(response.OutputData, writable: false)
					: new FileStream(response.OutputFilename, FileMode.Open, FileAccess.Read))
				using (Stream target = host.GetOutput().GetOutputStream()) {
					source.CopyTo(target);
				}
			} finally {
				if (outputFilename != null) {
					File.Delete(outputFilename);
				}
			}
		}

		#endregion

		#region ILoadableReportDataSource Members

		public void Load(XmlElement parametersElement) {
			Parameters = XmlSerializerTools.DeserializeFromElement<CoreReportDataSourceParameters>(parametersElement);
		}

		#endregion

		/// <summary>
		/// Finds this data source's output on the report by id, creating and registering a core
		/// output if none exists. It then adds one XSLT transformation per entry, in the given
		/// order.
		/// </summary>
		private static void AddTransformations(IReportDataSourceHost host, IEnumerable<ReportTransformation> transformations) {
			IReportCommand command = host.Command;
			IReport report = command.Report;
			string dataSourceId = host.DataSourceId;
			IReportDataSourceOutput output = report.DataSourceOutputs.FirstOrDefault(ds => ds.DataSourceId == dataSourceId);
			if (output == null) {
				output = report.CreateDataSourceOutput(dataSourceId, "core");
				report.DataSourceOutputs.Add(output);
			}

			IDocumentsService documentsService = command.Services.Get<IDocumentsService>();

			foreach (ReportTransformation transformation in transformations) {
				// $WinLegacy is always passed first, followed by the transformation's own
				// key/value parameters.
				List<XsltArgument> xsltArguments = new List<XsltArgument> {
					new XsltArgument { Name = "$WinLegacy", Value = "true" }
				};
				if (transformation.Parameters != null) {
					xsltArguments.AddRange(transformation.Parameters.Select(p => new XsltArgument { Name = p.Key, Value = p.Value }));
				}
				XslTransformerParameters parameters = new XslTransformerParameters {
					XsltArguments = xsltArguments.ToArray()
				};
				// Transformations stored as documents are downloaded into a new temp file whose
				// path goes to the transformer; other names are used directly as file paths.
				if (transformation.NameType == StorageNameType.UpdateDocumentUid) {
					parameters.FileName = Path.GetTempFileName();
					using (FileStream stream = new FileStream(parameters.FileName, FileMode.Create, FileAccess.Write)) {
						documentsService.LoadDocument(transformation.Name, stream, new ReadDocumentOptions());
					}
				} else {
					parameters.FileName = transformation.Name;
				}
				output.Transformations.Add(report.CreateTransformation(typeof(XslTransformer), parameters));
			}
		}
	}
}
