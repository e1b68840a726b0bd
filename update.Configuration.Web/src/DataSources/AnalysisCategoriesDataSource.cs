/*
 * Feeds the values of one named analysis category to a client as key/text items, read from the
 * configuration session. FeedData chooses the path: with a category name in the request parameters
 * it hands off to FeedAnalysisCategory, and otherwise it writes an empty array. Each value becomes
 * an item keyed by its reference value, and an optional other label adds a final item keyed OTHER.
 * Lookup failures are logged and not passed to the caller, and the array is closed in every case
 * so the channel output stays balanced.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using update.Configuration.Contracts;
using update.Configuration.Extensions;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Lib.Logging;
using update.Web.Base.Contracts.Channels;
using update.Web.Base.Contracts.Services;

namespace update.Configuration.Web.DataSources
{
    [Export(Name = "DataSource/ANALYSISCAT")]
    [SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses")]
    internal sealed class AnalysisCategoriesDataSource : IFeedDataSource
    {
        public void FeedData(IServiceLocator services, IChannelWriter writer, DataSourceRequest request)
        {
            // A null parameter means no category was requested; an empty string still goes on to
            // the lookup.
            if (request.Parameters != null)
            {
                FeedAnalysisCategory(services, writer, request.Parameters);
                return;
            }

            // The empty array is written without a name, unlike the items array on the other path.
            writer.WriteArrayStart(null);
            writer.WriteArrayEnd();
        }

        private static void FeedAnalysisCategory(IServiceLocator services, IChannelWriter writer, string categoryName)
        {
            // Get configuration session
            var session = services.Get<IConfigurationSession>();

            writer.WriteArrayStart("items");
            try
            {
                // Try get unit
                var category = session.GetUnit<AnalysisCategory>(categoryName);

                // Get all values for category
                foreach (var value in category.Values)
                {
                    writer.WriteElementStart("item");
                    writer.Write("key", value.RefValue);
                    writer.Write("text", value.Label.GetText());
                    writer.WriteElementEnd();
                }

                // Any other fields
                if (category.OtherLabel != null)
                {
                    writer.WriteElementStart("item");
                    writer.Write("key", "OTHER");
                    writer.Write("text", category.OtherLabel.GetText());
                    writer.WriteElementEnd();
                }
            }
            catch (Exception e)
            {
                Log.Current.Error(
                    LogFacilities.Default,
                    string.Format(CultureInfo.InvariantCulture, "Failed to determine analysis category {0}", categoryName), 
                    e);
            }
            finally
            {
                writer.WriteArrayEnd();
            }
        }
    }
}
