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
				return new ViewExport<ListView>(request, ConformanceLevel.Fragment, (writer, view) =>
				{
					if (view.ResultSet == null)
						throw new InvalidOperationException("Failed to export list! The list view has no result set.");
					// A list built from rows of its own has no query statement to write.
					var xmlSettings = new ResultSetXmlWriterSettings { Services = services, EmitQueryStatement = view.Query != null };
					writer.WriteStartElement("report");
					new ResultSetXmlWriter(writer, xmlSettings).Write(view.ResultSet);
					writer.WriteEndElement();
				});

			if (string.Equals(request.Type, "Expand", StringComparison.OrdinalIgnoreCase))
				return new ViewExport<ExpandView>(request, ConformanceLevel.Document, (writer, view) =>
					new ExpandViewXmlWriter(writer, new ExpandXmlWriterSettings { Services = services }).Write(view));

			throw new NotSupportedException(string.Format(CultureInfo.InvariantCulture,
				"Failed to create export! Export type '{0}' is not supported.", request.Type));
		}

		/// <summary>
		/// Writes the view that the report is given as its data as report XML: the rows of a list view, the way the query
		/// data source writes a query's result, or an expand view's record, panels and fields.
		/// </summary>
		private sealed class ViewExport<T> : IExport<T> where T : class
		{
			private readonly IDictionary<string, object> _parameters;
			private readonly ConformanceLevel _conformanceLevel;
			private readonly Action<XmlWriter, T> _write;

			public ViewExport(IDictionary<string, object> parameters, ConformanceLevel conformanceLevel, Action<XmlWriter, T> write)
			{
				_parameters = parameters;
				_conformanceLevel = conformanceLevel;
				_write = write;
			}

			public IDictionary<string, object> Parameters
			{
				get { return _parameters; }
			}

			public T Data { get; set; }

			public void Export(IOutput output)
			{
				if (output == null)
					throw new ArgumentNullException("output");
				if (Data == null)
					throw new InvalidOperationException("Failed to export! No view is given.");

				output.ContentType = "application/xml";
				var writerSettings = new XmlWriterSettings {
					ConformanceLevel = _conformanceLevel,
					Encoding = output.Encoding ?? System.Text.Encoding.UTF8
				};
				using (XmlWriter writer = XmlWriter.Create(output.GetOutputStream(), writerSettings))
				{
					_write(writer, Data);
				}
			}
		}
	}
}
