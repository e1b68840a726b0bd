namespace update.Crm.Reporting
{
	using System;
	using System.Collections.Generic;
	using System.Globalization;
	using System.Xml;
	using Contracts.Views;
	using Xml;
	using update.Lib.Contracts;
	using update.Lib.Contracts.Export;
	using update.Lib.Contracts.Services;

	/// <summary>
	/// Creates the export of a report data source that no "ReportDataSources/{Type}" service serves: type "List" (the
	/// default of an export request) exports the list view that the report is given as its data, type "Expand" the
	/// expand view.
	/// </summary>
	[Export(typeof(IExportFactory))]
	public class ExportFactory : IExportFactory
	{
		public IExport CreateExport(IServiceLocator services, ExportRequest request)
		{
			if (request == null)
				throw new ArgumentNullException("request");

			if (string.Equals(request.Type, "List", StringComparison.OrdinalIgnoreCase))
				return new ListViewExport(services, request);

			if (string.Equals(request.Type, "Expand", StringComparison.OrdinalIgnoreCase))
				return new ExpandViewExport(services, request);

			throw new NotSupportedException(string.Format(CultureInfo.InvariantCulture,
				"Failed to create export! Export type '{0}' is not supported.", request.Type));
		}

		/// <summary>
		/// Writes an expand view (its record, panels and fields) as report XML.
		/// </summary>
		private sealed class ExpandViewExport : IExport<ExpandView>
		{
			private readonly IServiceLocator _services;
			private readonly IDictionary<string, object> _parameters;

			public ExpandViewExport(IServiceLocator services, IDictionary<string, object> parameters)
			{
				_services = services;
				_parameters = parameters;
			}

			public IDictionary<string, object> Parameters
			{
				get { return _parameters; }
			}

			public ExpandView Data { get; set; }

			public void Export(IOutput output)
			{
				if (output == null)
					throw new ArgumentNullException("output");
				if (Data == null)
					throw new InvalidOperationException("Failed to export expand view! No expand view is given.");

				output.ContentType = "application/xml";
				var writerSettings = new XmlWriterSettings {
					ConformanceLevel = ConformanceLevel.Document,
					Encoding = output.Encoding ?? System.Text.Encoding.UTF8
				};
				using (XmlWriter writer = XmlWriter.Create(output.GetOutputStream(), writerSettings))
				{
					new ExpandViewXmlWriter(writer, new ExpandXmlWriterSettings { Services = _services }).Write(Data);
				}
			}
		}

		/// <summary>
		/// Writes the rows of a list view as report XML, the way the query data source writes a query's result.
		/// </summary>
		private sealed class ListViewExport : IExport<ListView>
		{
			private readonly IServiceLocator _services;
			private readonly IDictionary<string, object> _parameters;

			public ListViewExport(IServiceLocator services, IDictionary<string, object> parameters)
			{
				_services = services;
				_parameters = parameters;
			}

			public IDictionary<string, object> Parameters
			{
				get { return _parameters; }
			}

			public ListView Data { get; set; }

			public void Export(IOutput output)
			{
				if (output == null)
					throw new ArgumentNullException("output");
				if (Data == null || Data.ResultSet == null)
					throw new InvalidOperationException("Failed to export list! The list view has no result set.");

				output.ContentType = "application/xml";
				var writerSettings = new XmlWriterSettings {
					ConformanceLevel = ConformanceLevel.Fragment,
					Encoding = output.Encoding ?? System.Text.Encoding.UTF8
				};
				using (XmlWriter writer = XmlWriter.Create(output.GetOutputStream(), writerSettings))
				{
					// A list built from rows of its own has no query statement to write.
					var xmlSettings = new ResultSetXmlWriterSettings { Services = _services, EmitQueryStatement = Data.Query != null };
					writer.WriteStartElement("report");
					new ResultSetXmlWriter(writer, xmlSettings).Write(Data.ResultSet);
					writer.WriteEndElement();
				}
			}
		}
	}
}
