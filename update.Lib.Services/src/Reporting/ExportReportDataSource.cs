using System;
using System.IO;
using System.Text;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Export;
using update.Lib.Contracts.Reporting;
using update.Lib.Logging;

namespace update.Lib.Services.Reporting
{
    /// <summary>
    /// Provides a standard report data source which exports the result of an <see cref="IExport"/>.
    /// </summary>
    /// <remarks>
    /// <para>
    /// This report data source is used by default in reports.
    /// </para>
    /// </remarks>
    [Export(Name = "ReportDataSources/Export", Scope = "$transient")]
    public sealed class ExportReportDataSource : IReportDataSource
    {
        private readonly IExport _export;

        /// <summary>
        /// Initializes a new instance of the <see cref="ExportReportDataSource"/> class with the specified <see cref="IExport"/>.
        /// </summary>
        public ExportReportDataSource([NotNull] IExport export)
        {
            if (export == null)
            {
                throw new ArgumentNullException("export");
            }

            _export = export;
        }

        public IExport Export
        {
            get { return _export; }
        }

        /// <summary>
        /// The output is requested once per export, which fixes the target before any
        /// transformations are checked.
        /// </summary>
        void IReportDataSource.Export(IReportDataSourceHost host)
        {
            WriteLog(host);
            _export.Export(host.GetOutput());
        }

        private void WriteLog(IReportDataSourceHost host)
        {
            // The message is built only when debug logging is enabled for reporting, so parameter
            // values are not formatted otherwise.
            if (Log.Current.IsLogged(LogFacilities.Reporting, LogLevel.Debug) == false)
            {
                return;
            }

            using (var sw = new StringWriter(new StringBuilder()))
            {
                sw.Write("Data source '{0}' is adding export '{1}'", host.DataSourceId, _export.GetType().Name);
                var argumentValues = _export.Parameters;
                if (argumentValues != null)
                {
                    foreach (var keyValue in argumentValues)
                    {
                        // Values are formatted with their ToString results, which can include
                        // argument contents in the log.
                        sw.Write("\r\n   Argument {0} = '{1}'", keyValue.Key, keyValue.Value);
                    }
                }

                Log.Current.Debug(LogFacilities.Reporting, sw.ToString());
            }
        }
    }
}
