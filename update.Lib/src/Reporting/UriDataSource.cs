/*
 * Reads a location from XML parameters in Load, then in Export streams the resource found there
 * into the host's output, so Uri must be set before Export.
 */
using System;
using System.IO;
using System.Net;
using System.Xml;
using update.Lib.Contracts.Reporting;

namespace update.Lib.Reporting
{
    /// <summary>
    /// A report data source that copies the document at its "Uri" parameter (a file path or URL) to the
    /// report.
    /// </summary>
    public class UriDataSource : ILoadableReportDataSource
    {
        public string Uri { get; set; }

        public void Load(XmlElement parametersElement)
        {
            // The XPath "Uri|@Uri" takes either a child element or an attribute named Uri; a null
            // element or no match leaves Uri unchanged.
            var node = parametersElement?.SelectSingleNode("Uri|@Uri");
            if (node != null) Uri = node.InnerText;
        }

        public void Export(IReportDataSourceHost host)
        {
            if (string.IsNullOrEmpty(Uri)) throw new InvalidOperationException("Failed to export report data! No URI has been specified.");

            var output = host.GetOutput();
            var uri = new Uri(Uri, UriKind.RelativeOrAbsolute);
            // A relative path such as "data.xml" is made absolute against the current directory,
            // giving a file URI that WebRequest can open.
            if (!uri.IsAbsoluteUri) uri = new Uri(Path.GetFullPath(Uri));

            using (var response = WebRequest.Create(uri).GetResponse())
            using (var input = response.GetResponseStream())
            {
                // Only the response and its stream are disposed; the output stream stays open.
                input.CopyTo(output.GetOutputStream());
            }
        }
    }
}
