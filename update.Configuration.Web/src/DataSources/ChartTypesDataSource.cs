/*
 * Lists the chart types defined in the configuration hierarchy as key/text items, optionally
 * narrowed to one renderer named by the request parameters. FeedData walks every chart type, and
 * SupportChart decides for each one whether it is written, keyed by its unit name.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using update.Configuration.Contracts;
using update.Configuration.Extensions;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Web.Base.Contracts.Channels;
using update.Web.Base.Contracts.Services;

namespace update.Configuration.Web.DataSources
{
    [Export(Name = "DataSource/CHARTTYPES")]
    [SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses")]
    internal sealed class ChartTypesDataSource : IFeedDataSource
    {
        public void FeedData(IServiceLocator services, IChannelWriter writer, DataSourceRequest request)
        {
            // Get configuration session
            var session = services.Get<IConfigurationSession>();

            // Get renderer used to filter
            var renderer = request.Parameters;

            // Get all chart types
            IEnumerable<AnalysisChartType> chartTypes = session.GetUnits<AnalysisChartType>(UnitLookupOptions.ConfigurationHierarchy);

            writer.WriteArrayStart("items");
            // A null result from the session is treated as no chart types, which gives an empty
            // items array.
            if (chartTypes != null)
            {
                foreach (var chartType in chartTypes)
                {
                    if (SupportChart(chartType, renderer))
                    {
                        writer.WriteElementStart("item");
                        writer.Write("key", chartType.UnitName);
                        writer.Write("text", chartType.Label.GetText());
                        writer.WriteElementEnd();
                    }
                }
            }
            writer.WriteArrayEnd();
        }

        /// <summary>
        /// A negative DisplayOrder hides a type whatever the renderer; with no renderer given, all
        /// other types pass, otherwise the renderer must match exactly, case included, so "x" does
        /// not match "X".
        /// </summary>
        private static bool SupportChart(AnalysisChartType chartType, string renderer)
        {
            if (chartType.DisplayOrder < 0)
                return false;

            if (string.IsNullOrEmpty(renderer))
                return true;

            if (chartType.Renderer != renderer)
                return false;

            return true;
        }
    }
}
