/*
 * Runs a CRM query and writes its result as XML to a report data source output. Load deserializes
 * QueryDataSourceParameters from an XML element and flattens XML-valued parameters to text. Export
 * builds the query from an inline statement, or from a stored query looked up by URI or name. It
 * then applies paging, flags and links, executes the query, and writes either a DataSet
 * serialization or a report element filled by a result set writer.
 */
namespace update.Crm.Reporting
{
	using System;
	using System.Globalization;
	using System.IO;
	using System.Linq;
	using System.Xml;
	using System.Xml.Serialization;
	using Contracts;
	using Contracts.Collections;
	using Contracts.Data;
	using Contracts.Links;
	using Contracts.Services;
	using Core.Contracts;
	using Crm.Extensions;
	using Data;
	using Xml;
	using update.Lib.Contracts;
	using update.Lib.Contracts.Export;
	using update.Lib.Contracts.Reporting;
	using update.Lib.Contracts.Services;
	using update.Lib.Extensions;
	using update.Lib.Logging;
	using update.Lib.Reporting;
	using update.Lib.Xml;

	[Export(Name = "ReportDataSources/Query", Scope = "$transient")]
	public class QueryDataSource : ILoadableReportDataSource
	{
		/// <summary>
		/// Load replaces this as a whole; the constructor's default instance lets Export run on
		/// default settings.
		/// </summary>
		private QueryDataSourceParameters _parameters;

		public QueryDataSource()
		{
			_parameters = new QueryDataSourceParameters();
		}

		#region IReportDataSource Members

		public void Export(IReportDataSourceHost host)
		{
			IReportCommand command = host.Command;
			
			IQueryCommand query;

			// An inline statement takes precedence; QueryUri and QueryName are used only when it
			// is null or empty.
			if (!String.IsNullOrEmpty(_parameters.QueryStatement)) {
				query = new QueryCommand(_parameters.QueryStatement);
			} else {
				IReadQueryCommand readQuery = command.Services.Get<IQueryService>().CreateCommand<IReadQueryCommand>();
				readQuery.Uri = String.IsNullOrEmpty(_parameters.QueryUri) ? null : new Uri(_parameters.QueryUri, UriKind.RelativeOrAbsolute);
				readQuery.Name = _parameters.QueryName;
				query = readQuery.Execute();
				// The error message names the URI when one is set and falls back to the query name
				// otherwise.
				if (query == null) {
					throw new InvalidOperationException(String.Format(CultureInfo.CurrentCulture,
						"Failed to export query report data source! Query '{0}' was not found.", _parameters.QueryUri ?? _parameters.QueryName));
				}
			}

			query.Parameters = _parameters.Parameters;
			// An unset MaxRows falls back to this fixed large limit.
			int maxRows = _parameters.MaxRows ?? 1073741823;
			bool emitDataSet = _parameters.EmitDataSet;
			query.MaxRows = maxRows;
			query.SkipRows = _parameters.SkipRows;
			query.Flags = _parameters.Flags;
			// Catalog values are requested as invariant codes only for DataSet output, and as
			// locale text plus invariant code for the report XML.
			query.CatalogValueEncoding = emitDataSet
				? CatalogValueEncoding.InvariantCode
				: CatalogValueEncoding.LocaleValueAndInvariantCode;
			if (_parameters.Links != null) {
				query.Links = _parameters.Links.Select(l => l.AsLink()).ToArray();
			}

			Log.Current.DebugFormat(LogFacilities.Reporting, "Data source '{0}' is executing query '{1}'",
				host.DataSourceId, query.Statement.ToString());
			IServiceLocator services = command.Services;
			IQueryResultSet queryResult = query.Execute(services);
			IOutput output = host.GetOutput();
			output.ContentType = "application/xml";
			// Fragment conformance means the writer does not enforce a single document root or
			// write an XML declaration; the encoding falls back to UTF-8 when the output specifies
			// none.
			XmlWriterSettings writerSettings = new XmlWriterSettings {
				ConformanceLevel = ConformanceLevel.Fragment,
				Encoding = output.Encoding ?? System.Text.Encoding.UTF8
			};
			using (XmlWriter writer = XmlWriter.Create(output.GetOutputStream(), writerSettings)) {
				DateTime start = DateTime.Now;
				Log.Current.DebugFormat(LogFacilities.Reporting, "Data source '{0}' is creating XML from query result ({1} rows)",
					host.DataSourceId, queryResult.Rows.Count);
				if (emitDataSet) {
					QueryResultToDataSetAdapter ds = new QueryResultToDataSetAdapter(queryResult);
					ds.ToDataSet(services).WriteXml(writer);
				} else {
					// The XML options are copied one to one from the parameters, except that
					// EmitFilters controls whether the query statement is written.
					ResultSetXmlWriterSettings xmlSettings = new ResultSetXmlWriterSettings() {
						Services = services,
						EmitCatalogs = _parameters.EmitCatalogs,
						EmitFieldList = _parameters.EmitFieldList,
						EmitQueryStatement = _parameters.EmitFilters,
						EmitInvariantFormat = _parameters.EmitInvariantFormat,
						EmitLinks = _parameters.EmitLinks,
						EmitLocaleSettings = _parameters.EmitLocaleSettings,
						EmitXmlNativeFormat = _parameters.EmitXmlNativeFormat,
						EmitAutoAddedFields = _parameters.EmitAutoAddedFields,
						FieldXmlElementNameOption = _parameters.FieldXmlElementNameOption
					};
					ResultSetXmlWriter resultSetWriter = new ResultSetXmlWriter(writer, xmlSettings);
					// The report root element carries the data source id as a namespaced id
					// attribute only when an id is set.
					writer.WriteStartElement("report");
					if (!String.IsNullOrEmpty(host.DataSourceId)) {
						writer.WriteAttributeString("r", "id", "http://schema.crmvendor.example/reporting", host.DataSourceId);
					}
					resultSetWriter.Write(queryResult);
					writer.WriteEndElement();
				}
				Log.Current.DebugFormat(LogFacilities.Reporting, "Data source '{0}' finished creating XML after {1}.",
					host.DataSourceId, DateTime.Now.Subtract(start));
			}
		}

		#endregion

		#region ILoadableReportDataSource Members

		public void Load(XmlElement parametersElement)
		{
			_parameters = XmlSerializerTools.DeserializeFromElement<QueryDataSourceParameters>(parametersElement);
			
			// A null result or a missing parameter list needs no post-processing.
			if (_parameters == null || _parameters.Parameters == null) {
				return;
			}
			// A parameter value deserialized as an XmlNode array is replaced by the inner texts of
			// its nodes joined with no separator; for example, nodes with text "ab" and "cd"
			// become "abcd".
			foreach (Parameter parameter in _parameters.Parameters) {
				XmlNode[] namedValues = parameter.Value as XmlNode[];
				if (namedValues != null) {
					parameter.Value = namedValues.Select(n => n.InnerText).Join(String.Empty);
				}
			}
		}

		#endregion
	}

	[XmlRoot("Parameters")]
	public class QueryDataSourceParameters
	{
		/// <summary>
		/// These defaults apply to any element omitted from the XML: sequential field names and no
		/// cursor flags; locale settings, field list and query statement are written, auto-added
		/// fields are not. The remaining flags default to false, SkipRows to 0, and MaxRows stays
		/// unset.
		/// </summary>
		public QueryDataSourceParameters()
		{
			FieldXmlElementNameOption = FieldXmlElementNameOption.SequentialFieldNames;
			Flags = CursorFlags.None;
			EmitLocaleSettings = true;
			EmitFieldList = true;
			EmitFilters = true;
			EmitAutoAddedFields = false;
		}

		public string QueryStatement { get; set; }

		public string QueryUri { get; set; }

		public string QueryName { get; set; }

		public int? MaxRows { get; set; }

		public int SkipRows { get; set; }

		[XmlArrayItem("Item")]
		public Parameter[] Parameters { get; set; }

		public CursorFlags Flags { get; set; }

		[XmlArrayItem("Item")]
		public LinkRecordUid[] Links { get; set; }

		public bool EmitDataSet { get; set; }

		public bool EmitXmlNativeFormat { get; set; }

		public bool EmitInvariantFormat { get; set; }

		public bool EmitCatalogs { get; set; }

		public bool EmitLinks { get; set; }

		public bool EmitFilters { get; set; }

		public bool EmitFieldList { get; set; }

		public bool EmitLocaleSettings { get; set; }

		public FieldXmlElementNameOption FieldXmlElementNameOption { get; set; }

		public bool EmitAutoAddedFields { get; set; }
	}
}
