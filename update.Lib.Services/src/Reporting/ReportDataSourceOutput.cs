/*
 * Describes a named output of a data source: the data source id it reads, its own id, and the
 * transformations to apply to that data source's buffered result. Instances come either from a
 * report XML element or from plain ids with an empty transformation list, and ReportCommand uses
 * Transformations to decide between reusing the raw buffer and transforming it.
 */
using System.Collections.Generic;
using System.Xml;

using update.Lib.Contracts.Reporting;
using update.Lib.Xml;

namespace update.Lib.Services.Reporting
{
    internal class ReportDataSourceOutput : IReportDataSourceOutput
    {
        /// <summary>
        /// XmlElement.GetAttribute returns an empty string for a missing attribute, so both ids can
        /// be empty but never null here. GetElementsByTagName collects reporting-namespace
        /// Transformation elements at any depth, in document order, not only direct children.
        /// </summary>
        public ReportDataSourceOutput(XmlElement element)
        {
            Transformations = new List<IReportTransformation>();

            var dataSourceId = element.GetAttribute("dataSourceId");

            DataSourceId = dataSourceId;
            Id = element.GetAttribute("id");

            foreach (var transformationElementAsObject in element.GetElementsByTagName("Transformation", XmlNamespaces.Reporting))
            {
                var transformationElement = transformationElementAsObject as XmlElement;
                if (transformationElement != null)
                {
                    Transformations.Add(new ReportTransformation(transformationElement));
                }
            }
        }

        /// <summary>
        /// Starts with an empty transformation list, so ReportCommand treats this output as passing
        /// the data source result through unchanged.
        /// </summary>
        public ReportDataSourceOutput(string dataSourceId, string id)
        {
            Transformations = new List<IReportTransformation>();

            DataSourceId = dataSourceId;
            Id = id;
        }

        public string DataSourceId
        {
            get;
            private set;
        }

        public IList<IReportTransformation> Transformations
        {
            get;
            private set;
        }

        public string Id
        {
            get;
            private set;
        }
    }
}
