/*
 * Assembles reports from request descriptions. Transformations and data sources become report
 * objects, each with a "Parameters" XML element built from its entries using PascalCase names. A
 * data source is looked up in the service locator by type, falls back to an export-backed source,
 * and is registered under its id or "main". Export-backed sources can get their data later through
 * SetData, and when there are several sources a default template lists one DataSourceOutput per
 * source.
 */
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Xml;
using update.Lib;
using update.Lib.Contracts.Export;
using update.Lib.Contracts.Reporting;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Lib.Reporting;
using update.Lib.Services;
using update.Lib.Services.Reporting;
using update.Lib.Xml;
using update.Web.Contracts.Services;

namespace update.Web.Extensions
{
	public static class ReportExtensions
	{
		/// <summary>
		/// Key for a data source without an Id, so two unnamed sources in one report share this
		/// key.
		/// </summary>
		private const string DefaultDataSourceId = "main";

		public static void AddTransformations(this IReport report, IEnumerable<ReportTransformation> transformations)
		{
			if (transformations == null)
				return;
			foreach (var transformation in transformations)
				report.Transformations.Add(report.CreateTransformation(transformation));
		}

		public static IReportTransformation CreateTransformation(this IReport report, ReportTransformation transformation)
		{
			var parameters = transformation.ToXmlParametersElement();
			ServiceId typeId;

			// A transformation with no type uses the XSL transformer, keyed by its .NET type;
			// otherwise the service id is built from the type, e.g. Type "X" gives
			// "Transformers/X".
			if (transformation.Type == null)
				typeId = typeof(XslTransformer);
			else
				typeId = string.Format(CultureInfo.InvariantCulture, "Transformers/{0}", transformation.Type);

			return report.CreateTransformation(typeId, parameters);
		}

		public static IReportDataSource AddDataSource(this IReport report, IServiceLocator services, ReportDataSource dataSource)
		{
			var typeId = string.Format(CultureInfo.InvariantCulture, "ReportDataSources/{0}", dataSource.Type);
			// A registered "ReportDataSources/{type}" service is preferred; only when none exists
			// is an export created from the same description and wrapped as an
			// ExportReportDataSource.
			var typed = services.TryCreate<IReportDataSource>(typeId);

			if (typed == null)
				typed = new ExportReportDataSource(services.Get<IExportFactory>().CreateExport(services, dataSource.ToExportRequest()));

			var id = dataSource.Id ?? DefaultDataSourceId;
			report.DataSources.Add(id, typed);
			report.DataSourceParameters[id] = dataSource.ToXmlParametersElement();

			return typed;
		}

		public static void CreateDefaultOutputTemplate(this IReport report)
		{
			var dataSources = report.DataSources;
			// With zero or one data source no template is built and OutputTemplateElement is left
			// as it was; e.g. sources "main" and "x" give a Report root with two DataSourceOutput
			// children.
			if (dataSources == null || dataSources.Count <= 1)
				return;

			var sb = new StringBuilder();
			using (var xw = XmlWriter.Create(sb))
			{
				xw.WriteStartElement("Report");
				// Declares the "r" prefix for the reporting namespace on the root, so the
				// DataSourceOutput elements written in that namespace use it while Report itself
				// stays in no namespace.
				xw.WriteAttributeString("xmlns", "r", string.Empty, XmlNamespaces.Reporting);
				foreach (var item in dataSources)
				{
					xw.WriteStartElement("DataSourceOutput", XmlNamespaces.Reporting);
					xw.WriteAttributeString("dataSourceId", item.Key);
					xw.WriteEndElement();
				}
				xw.WriteEndElement();
				
			}
			var document = new XmlDocument();
			document.LoadXml(sb.ToString());

			report.OutputTemplateElement = document.DocumentElement;
		}

		public static void SetData<T>(this IReport report, T data)
		{
			// Only export-backed sources whose export implements IExport<T> for this T receive the
			// data; every other data source is skipped.
			var exports =
				report.DataSources.Values
					.OfType<ExportReportDataSource>()
					.Where(dataSource => dataSource.Export is IExport<T>)
					.Select(dataSource => (IExport<T>)dataSource.Export);

			foreach (var export in exports)
				export.Data = data;
		}

		public static IReportDataSource AddDataSource<T>(this IReport report, IServiceLocator services, ReportDataSource dataSource, T data)
		{
			// Unlike the other AddDataSource, this one always creates an export, casts it to
			// IExport<T> (an InvalidCastException if its data type differs) and stores no
			// parameters element.
			var export = services.Get<IExportFactory>().CreateExport(services, dataSource.ToExportRequest());
			((IExport<T>)export).Data = data;
			var id = dataSource.Id ?? DefaultDataSourceId;
			var typed = new ExportReportDataSource(export);

			report.DataSources.Add(id, typed);

			return typed;
		}

		public static ExportRequest ToExportRequest(this ReportDataSource dataSource)
		{
			if (dataSource == null)
				return null;

			return new ExportRequest(dataSource)
			{
				Type = dataSource.Type,
				ContentType = dataSource.ContentType,
			};
		}

		public static XmlElement ToXmlParametersElement(this ReportTransformation transformation)
		{
			var builder = new StringBuilder();
			using (var writer = XmlWriter.Create(builder))
			{
				writer.WriteStartElement("Parameters");
				// The description's entries are written as children of "Parameters", each name
				// turned into PascalCase by the selector.
				XmlTools.WriteDictionaryXml(transformation, writer, name => (name).ToPascalCase());
				writer.WriteEndElement();
			}
			var document = new XmlDocument();
			document.LoadXml(builder.ToString());

			return document.DocumentElement;
		}

		public static XmlElement ToXmlParametersElement(this ReportDataSource dataSource)
		{
			var builder = new StringBuilder();
			using (var writer = XmlWriter.Create(builder))
			{
				writer.WriteStartElement("Parameters");
				XmlTools.WriteDictionaryXml(dataSource, writer, name => name.ToPascalCase());
				writer.WriteEndElement();
			}
			var document = new XmlDocument();
			document.LoadXml(builder.ToString());

			return document.DocumentElement;
		}
	}
}
