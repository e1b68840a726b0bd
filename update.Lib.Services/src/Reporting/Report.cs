/*
 * Holds a report definition read from XML in the reporting namespace: the output content type and
 * encoding, named arguments with optional defaults, an optional raw output template, data sources
 * with at most one parameter element each, data source outputs, and transformations. Load parses
 * the XML into these collections, appending outputs and transformations in document order.
 * CreateCommand pairs the report with a service container that also holds a UriDataSource, so that
 * a ReportCommand can run it. The collections are exposed directly and never cleared, so loading
 * twice into one instance adds to what the first load produced.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Xml;
using update.Lib.Collections;
using update.Lib.Contracts.Collections;
using update.Lib.Contracts.Reporting;
using update.Lib.Contracts.Services;
using update.Lib.Contracts.Web;
using update.Lib.ComponentModel;
using update.Lib.Extensions;
using update.Lib.Reporting;
using update.Lib.Web;
using update.Lib.Xml;

namespace update.Lib.Services.Reporting
{
	/// <summary>
	/// Represents a report.
	/// </summary>
	public class Report :
		IReport
	{
		/// <summary>
		/// The r prefix in every XPath query in ParseReportXml is bound to this namespace, so
		/// report elements in any other namespace are not found.
		/// </summary>
		private const string ReportingNamespace = "http://schema.update.com/reporting";

		/// <summary>
		/// Holds the arguments that are passed to the report.
		/// </summary>
		private readonly IDictionary<string, IReportArgument> _arguments;

		/// <summary>
		/// Holds the data sources for the report.
		/// </summary>
		private readonly IDictionary<string, IReportDataSource> _dataSources;

		/// <summary>
		/// Holds the data source parameters for the report.
		/// </summary>
		private readonly IDictionary<string, XmlElement> _dataSourceParameters;

		/// <summary>
		/// Holds the data source outputs for the report.
		/// </summary>
		private readonly IList<IReportDataSourceOutput> _dataSourceOutputs;

		/// <summary>
		/// Holds the transformations of the output of the report.
		/// </summary>
		private readonly IList<IReportTransformation> _transformations;

		/// <summary>
		/// Initializes a new instance of the Report class.
		/// </summary>
		public Report()
		{
			_arguments = new Dictionary<string, IReportArgument>();
			_dataSources = new OrderPreservingDictionary<string, IReportDataSource>();
			_transformations = new List<IReportTransformation>();
			_dataSourceOutputs = new List<IReportDataSourceOutput>();
			_dataSourceParameters = new Dictionary<string, XmlElement>();
			// These defaults hold until an Output element in the loaded XML replaces them.
			ContentType = "application/xml";
			Encoding = Encoding.UTF8;
		}

		#region IReport Members

		/// <summary>
		/// Creates an instance of the ReportCommand class.
		/// </summary>
		/// <param name="services">A <see cref="IServiceLocator"/> instance that allows to resolve services.</param>
		/// <returns>A <see cref="ReportCommand"/> instance.</returns>
		public IReportCommand CreateCommand(IServiceLocator services)
		{
			// The UriDataSource is added to the container built here, not to the passed-in
			// locator, and ReportCommand receives that container.
			IServiceContainer internalServices = ServiceContainerFactory.CreateContainer(services);

			internalServices.Add<UriDataSource>(new UriDataSource());

			return new ReportCommand(this, internalServices);
		}

		/// <summary>
		/// Create a report argument.
		/// </summary>
		/// <param name="name">The name of the parameter.</param>
		/// <param name="defaultValue">The default value.</param>
		/// <returns>ReportArgument instance.</returns>
		public IReportArgument CreateArgument(string name, object defaultValue)
		{
			return new ReportArgument(name, defaultValue);
		}

		/// <summary>
		/// Create a report transformation.
		/// </summary>
		/// <param name="serviceId">The id of the service that performs the transformation.</param>
		/// <param name="parametersElement">The element holding the parameters of the transformation.</param>
		/// <returns>ReportTransformation instance.</returns>
		public IReportTransformation CreateTransformation(ServiceId serviceId, XmlElement parametersElement)
		{
			return new ReportTransformation(serviceId, parametersElement);
		}

		/// <summary>
		/// Create a report data source output.
		/// </summary>
		/// <param name="dataSourceId">The id of the data source that is transformed into a chart.</param>
		/// <param name="id">The identifier of the output.</param>
		/// <returns>ReportDataSourceOutput instance.</returns>
		public IReportDataSourceOutput CreateDataSourceOutput(string dataSourceId, string id)
		{
			return new ReportDataSourceOutput(dataSourceId, id);
		}

		/// <summary>
		/// Gets or sets the content type of the report output.
		/// </summary>
		/// <value>The content type of the report output.</value>
		public string ContentType { get; set; }

		/// <summary>
		/// Gets or sets the content encoding (defaults to UTF-8).
		/// </summary>
		public Encoding Encoding { get; set; }

		/// <summary>
		/// Gets the file name from which the report was loaded.
		/// </summary>
		public string FileName { get; private set; }

		/// <summary>
		/// Gets a list of arguments that are passed to the report.
		/// </summary>
		public IDictionary<string, IReportArgument> Arguments
		{
			get { return _arguments; }
		}

		/// <summary>
		/// Gets a list of data sources.
		/// </summary>
		public IDictionary<string, IReportDataSource> DataSources
		{
			get { return _dataSources; }
		}

		/// <summary>
		/// Gets a list of data source parameters.
		/// </summary>
		public IDictionary<string, XmlElement> DataSourceParameters
		{
			get { return _dataSourceParameters; }
		}

		/// <summary>
		/// Gets a list of data source outputs.
		/// </summary>
		public IList<IReportDataSourceOutput> DataSourceOutputs
		{
			get { return _dataSourceOutputs; }
		}

		/// <summary>
		/// Gets or sets the output template of a raw XML report.
		/// </summary>
		public XmlElement OutputTemplateElement { get; set; }

		/// <summary>
		/// Gets a list of transformations.
		/// </summary>
		public IList<IReportTransformation> Transformations
		{
			get { return _transformations; }
		}

		#endregion

		/// <summary>
		/// Loads the report from the file specified by <paramref name="fileName"/>.
		/// </summary>
		/// <param name="fileName">The name of the file to load from.</param>
		public void Load(string fileName)
		{
			// FileName is set before the file is read, so it holds the name even when loading or
			// parsing then throws.
			FileName = fileName;

			var document = new XmlDocument();

			document.Load(fileName);

			// Parsing reuses the element overload, passing the document's root element.
			Load(document.DocumentElement);
		}

		/// <summary>
		/// Loads the report from an existing XML document.
		/// </summary>
		/// <param name="reportXmlElement">The root element of the XmlDocument containing the report definition.</param>
		public void Load(XmlElement reportXmlElement)
		{
			ParseReportXml(reportXmlElement);
		}

		/// <summary>
		/// Parses the report XML.
		/// </summary>
		/// <param name="reportXmlNode">The report XML-document.</param>
		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		private void ParseReportXml(XmlNode reportXmlNode)
		{
			if (reportXmlNode == null)
			{
				throw new ArgumentNullException("reportXmlNode");
			}

			// An element detached from any document has no OwnerDocument, so a fresh NameTable is
			// used in that case.
			var namespaceManager = new XmlNamespaceManager(reportXmlNode.OwnerDocument == null ? new NameTable() : reportXmlNode.OwnerDocument.NameTable);

			namespaceManager.AddNamespace("r", ReportingNamespace);

			// Start with the output element
			var outputElement = reportXmlNode.SelectSingleNode("/r:Report/r:Output", namespaceManager) as XmlElement;

			// The queries start with '/', so they are evaluated from the root of the owning
			// document, whatever node was passed in.
			if (outputElement != null)
			{
				// When an Output element exists, ContentType always takes its contentType
				// attribute, which is an empty string if the attribute is missing.
				ContentType = outputElement.GetAttribute("contentType");

				string contentEncoding = outputElement.GetAttribute("contentEncoding");

				// The encoding is only replaced when a name is given, and Encoding.GetEncoding
				// throws for a name it does not recognize.
				if (!string.IsNullOrEmpty(contentEncoding))
				{
					Encoding = Encoding.GetEncoding(contentEncoding);
				}
			}

			// Then read the arguments
			var argumentsElement = reportXmlNode.SelectSingleNode("/r:Report/r:Arguments", namespaceManager) as XmlElement;

			if (argumentsElement != null)
			{
				XmlNodeList argumentElements = argumentsElement.SelectNodes("r:Argument", namespaceManager);

				if (argumentElements != null)
				{
					// Non-element nodes among the matches are filtered out.
					foreach (var argumentElement in from XmlNode node in argumentElements let argumentElement = node as XmlElement where argumentElement != null select argumentElement)
					{
						string name = argumentElement.GetAttribute("name");

						if (string.IsNullOrEmpty(name))
						{
							throw new InvalidOperationException("<r:Argument> element must have 'name' attribute.");
						}

						// HasAttribute tells a missing default from an empty one: default=""
						// stores an empty string, while no attribute leaves DefaultValue null.
						// Defaults are kept as strings, and a repeated name replaces the earlier
						// argument because the indexer is used.
						if (argumentElement.HasAttribute("default"))
						{
							_arguments[name] = new ReportArgument(name, argumentElement.GetAttribute("default"));
						}
						else
						{
							_arguments[name] = new ReportArgument(name);
						}
					}
				}
			}

			// Then read the output template if any.
			XmlNode outputTemplateNode = reportXmlNode.SelectSingleNode("/r:Report/r:OutputTemplate", namespaceManager);

			if (outputTemplateNode != null)
			{
				// Only the first child node is taken; if that is a comment or text rather than an
				// element, the cast yields null and the template counts as absent.
				OutputTemplateElement = outputTemplateNode.ChildNodes[0] as XmlElement;
			}

			// Then read the data sources
			var dataSourcesElement = reportXmlNode.SelectSingleNode("/r:Report/r:DataSources", namespaceManager) as XmlElement;

			if (dataSourcesElement != null)
			{
				XmlNodeList dataSourceElements = dataSourcesElement.SelectNodes("r:DataSource", namespaceManager);

				if (dataSourceElements != null)
				{
					foreach (var dataSourceElement in from XmlNode node in dataSourceElements let dataSourceElement = node as XmlElement where dataSourceElement != null select dataSourceElement)
					{
						string id = dataSourceElement.GetAttribute("id");
						string type = dataSourceElement.GetAttribute("type");

						if (string.IsNullOrEmpty(id))
						{
							throw new InvalidOperationException("<r:DataSource> must have an 'id' attribute.");
						}

						if (string.IsNullOrEmpty(type))
						{
							throw new InvalidOperationException("<r:DataSource> must have a 'type' attribute.");
						}

						// The type attribute names the class to instantiate; a result that cannot
						// be cast to IReportDataSource ends loading with an exception.
						var dataSource = ActivatorTools.CreateInstance(type) as IReportDataSource;

						if (dataSource == null)
						{
							throw new InvalidOperationException(
								string.Format(
									CultureInfo.InvariantCulture,
									"Data source type '{0}' does not implement IReportDataSource.",
									type)
							);
						}

						// Each data source is registered before its parameter element is checked,
						// so a data source with two child elements is already in DataSources when
						// the exception below is thrown.
						_dataSources.Add(id, dataSource);

						// Only element children count, so text and comments inside DataSource are
						// ignored. Two element children throw, one is stored as the parameters
						// under the same id, and none adds no entry.
						var childElements =
							(from XmlNode node in dataSourceElement.ChildNodes where node.NodeType == XmlNodeType.Element select (XmlElement) node).ToList();

						if (childElements.Count > 1)
						{
							throw new ArgumentException("<r:DataSource> must not have more than one child element.");
						}

						if (childElements.Count == 1)
						{
							_dataSourceParameters[id] = childElements[0];
						}
					}
				}
			}

			// This check runs after data sources and the template are read but before outputs and
			// transformations, so a report needs at least one of the two; a template alone is
			// enough.
			if (_dataSources.Count == 0 && OutputTemplateElement == null)
			{
				throw new InvalidOperationException("No data sources and no output template specified.");
			}

			// Then read the data source outputs
			var dataSourceOutputsElement = reportXmlNode.SelectSingleNode("/r:Report/r:DataSourceOutputs", namespaceManager) as XmlElement;

			if (dataSourceOutputsElement != null)
			{
				XmlNodeList dataSourceOutputElements = dataSourceOutputsElement.SelectNodes("r:DataSourceOutput", namespaceManager);

				if (dataSourceOutputElements != null)
				{
					foreach (XmlElement dataSourceOutputElement in dataSourceOutputElements.OfType<XmlElement>())
					{
						// Each output and each transformation element is parsed by the constructor
						// of its own type.
						_dataSourceOutputs.Add(new ReportDataSourceOutput(dataSourceOutputElement));
					}
				}
			}

			// Then read the transformations
			var transformationsElement = reportXmlNode.SelectSingleNode("/r:Report/r:Transformations", namespaceManager) as XmlElement;

			if (transformationsElement != null)
			{
				XmlNodeList transformationElements = transformationsElement.SelectNodes("r:Transformation", namespaceManager);

				if (transformationElements != null)
				{
					foreach (var transformationElement in from XmlNode node in transformationElements let transformationElement = node as XmlElement where transformationElement != null select transformationElement)
					{
						_transformations.Add(new ReportTransformation(transformationElement));
					}
				}
			}
		}
	}
}
