/*
 * Builds the list of selectable result-row limits from the comma-separated step setting, capped by
 * the configured maximum record count and with the run default marked as selected. Both registered
 * data source names are served by this same list.
 */
using System;
using System.Globalization;
using update.Configuration.Contracts;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Web.Base.Contracts.Channels;
using update.Web.Base.Contracts.Services;

namespace update.Configuration.Web.DataSources
{
    [Export(Name = "DataSource/MaxRows")]
    [Export(Name = "DataSource/QUERYRECORDSTEPS")]
    internal sealed class MaxRowsDataSource : IFeedDataSource
    {
        public void FeedData(IServiceLocator services, IChannelWriter writer, DataSourceRequest request)
        {
            var configuration = services.Get<IConfigurationSession>().Configuration;
            var stepsText = configuration["Query.NumberOfResults.Steps"];
            if (string.IsNullOrEmpty(stepsText))
            {
                stepsText = "20,50,100,500,1000,-1";
            }

            var maxAllowed = configuration["Query.MaxRecords"].TryParseInt32();
            var inRun = configuration["Query.NumberOfResults.DefaultForRun"].TryParseInt32();
            string defaultName = Texts.Current.TXT_XSelDefineText_9;
            var steps = stepsText.Split(new[] { ',' });
            writer.WriteArrayStart("items");
            foreach (var stepText in steps)
            {
                var steb = stepText.TryParseInt32();
                // Zero is never a usable step and is dropped without writing an item.
                if (steb == 0)
                {
                    // Invalid step value
                    continue;
                }

                // When a positive maximum exists, steps above it and negative steps such as the
                // unlimited -1 are replaced by it, and the loop stops after writing that step; for
                // example steps 20,50,100,500,1000,-1 with a maximum of 300 yield 20, 50, 100 and
                // 300.
                if (maxAllowed > 0)
                {
                    if (steb > maxAllowed || steb < 0)
                    {
                        steb = maxAllowed;
                    }
                }

                // -1 survives only when no positive maximum is set, and it is shown with the
                // localized default text instead of a number.
                var text = steb == -1 ? defaultName : steb.ToString(CultureInfo.CurrentCulture);

                writer.WriteElementStart("item");
                writer.Write("key", steb);
                writer.Write("text", text);
                if (inRun == steb)
                {
                    writer.Write("visible", false);
                    writer.Write("selected", true);
                }
                writer.WriteElementEnd();

                if (steb == maxAllowed)
                {
                    break;
                }
            }

            writer.WriteArrayEnd();
        }
    }
}
