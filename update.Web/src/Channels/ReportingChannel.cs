/*
 * Both methods write a report to an IOutput. Report hands the work to IWebReportingService: it
 * creates the report, then a command bound to the output and request, and runs it. ReportQueries
 * runs named queries against the database and gathers their results into one XML document, with a
 * QueryResult element per query. It transforms that document with MyReport.xslt from
 * data/reports/xslt under the application base directory and streams the HTML inline.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Xsl;
using update.Configuration.Contracts;
using update.Crm.Contracts;
using update.Crm.Contracts.Data;
using update.Crm.Contracts.Services;
using update.Crm.Core.Contracts;
using update.Crm.Xml;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Export;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Web.Base.Channels;
using update.Web.Base.Contracts.Channels;
using update.Web.Contracts.Services;


namespace update.Web.Channels
{
	[Channel]
	public class ReportingChannel : Channel
	{
		[ChannelMethod]
		public void Report(IOutput output, [NotNull]CreateReportCommandRequest request)
		{
			if(request == null)
				throw new ArgumentNullException(nameof(request));			

			var services = Services;
			var reportingService = services.Get<IWebReportingService>();
			var report = reportingService.CreateReport(services, request);
			var reportCommand = reportingService.CreateReportCommand(services, report, output, request);

			reportCommand.Execute();
		}

		[ChannelMethod]
        public void ReportQueries(IOutput output, string[] queryNames)
        {
            if (queryNames == null)
            {
                // When no names are given, these three queries are run by default.
                queryNames = new string[] { "SalesFunnelQuery", "OpenIssues", "ThisWeeksTasks" };
            }

            var services = Services;

            StringBuilder sb = new StringBuilder();
            // The XML is built in a StringBuilder so it can be read back for the transform. The
            // writer is closed before sb.ToString so that all content is flushed.
            using (XmlWriter w = XmlWriter.Create(sb))
            {
                w.WriteStartDocument();
                w.WriteStartElement("Queries");

                foreach (string s in queryNames)
                {
                    var queryCommand = services.Get<IQueryService>().CreateCommand<IReadQueryCommand>();
                    queryCommand.Name = s;
                    queryCommand.Scope = UnitLookupScope.Database;
                    // Executing the read command yields a second command. Its MaxRows and SkipRows
                    // are set before its own Execute call so that they apply to that run.
                    var command = queryCommand.Execute();
                    command.MaxRows = -1;
                    command.SkipRows = 0;

                    var queryResult = command.Execute(services);

                    w.WriteStartElement("QueryResult");
                    w.WriteAttributeString("queryName", s);

                    var resultSetWriter = new ResultSetXmlWriter(w, new ResultSetXmlWriterSettings { Services = Services, });
                    resultSetWriter.Write(queryResult); 

                    w.WriteEndElement();
                }

                w.WriteEndElement();
                w.WriteEndDocument();
                w.Close();
            }

			XslCompiledTransform t = new XslCompiledTransform();
            // The stylesheet is loaded and compiled on each call.
            t.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "reports", "xslt", "MyReport.xslt"));

			XsltArgumentList argList = new XsltArgumentList();

            using (MemoryStream ms = new MemoryStream())
            {
                using (XmlReader r = XmlReader.Create(new StringReader(sb.ToString())))
                {
                    t.Transform(r, argList, ms);
                }
                // The stream is rewound after the transform; otherwise CopyTo would start at the
                // end and send nothing.
                ms.Seek(0, SeekOrigin.Begin);

                long size = ms.Length;

                output.ContentType = "text/html";
                // Content-Length is taken from the buffered HTML, which is why the output is fully
                // built in memory first.
                output.Headers["Content-Length"] = size.ToString();
                output.Headers["Content-Disposition"] = "inline";
                
                ms.CopyTo(output.GetOutputStream());
            }
        }
	}
}
