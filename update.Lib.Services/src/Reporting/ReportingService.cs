using System;
using System.Xml;

using update.Lib.Contracts.Reporting;

namespace update.Lib.Services.Reporting
{
    /// <summary>
    /// Provides a default implementation of the <see cref="IReportingService"/> service to generate and load reports.
    /// </summary>
    [update.Lib.Contracts.Export(typeof(IReportingService))]
    public class ReportingService : IReportingService
    {
        /// <summary>
        /// Creates an <see cref="IReport"/> which uses the services of this <see cref="IReportingService"/>.
        /// </summary>
        /// <returns>The report.</returns>
        public IReport CreateReport()
        {
            // The report is created empty; the caller fills in its definition.
            return new Report();
        }

        /// <summary>
        /// Loads an <see cref="IReport"/> based on the definition defined in the specified file.
        /// </summary>
        /// <param name="fileName">A file name where the file contains the report definition.</param>
        /// <returns>The report.</returns>
        /// <exception cref="FormatException">The specified file does not contain a valid report definition.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="fileName"/> is <see langword="null"/>.</exception>
        /// <exception cref="ArgumentException"><paramref name="fileName"/> is <see cref="String.Empty"/> or does not refer to a file which exists.</exception>
        public IReport LoadReport(string fileName)
        {
            // Parsing and validation take place in Report.Load, which produces the exceptions
            // documented above.
            var report = new Report();
            report.Load(fileName);
            return report;
        }

        /// <summary>
        /// Loads an <see cref="IReport"/> based on the definition defined in the specified <see cref="XmlNode"/>.
        /// </summary>
        /// <param name="reportXmlElement">The <see cref="XmlNode"/> which defines the report.</param>
        /// <returns>The report.</returns>
        /// <exception cref="FormatException">The specified <see cref="XmlNode"/> does not contain a valid report definition.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="reportXmlElement"/> is <see langword="null"/>.</exception>
        public IReport LoadReport(XmlElement reportXmlElement)
        {
            var report = new Report();
            report.Load(reportXmlElement);
            return report;
        }
    }
}
