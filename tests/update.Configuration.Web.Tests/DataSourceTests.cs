/*
 * Feeds data sources through WebHost.Feed by their export name and compares the exact JSON text.
 * Property order, numeric versus string keys, and whether properties such as visible or selected
 * are present all count.
 */
using Xunit;

namespace update.Configuration.Web.Tests
{
    public class DataSourceTests
    {
        [Fact]
        public void AnalysisCategoryListsItsValuesAndTheOtherEntry()
        {
            // The category has one value, S, plus Other settings pointing at text 1 of group 5.
            // The expected feed lists S first and then an OTHER entry labelled "Latest news".
            var category = "<AnalysisCategoryCollection><AnalysisCategory Id='4' ConfigId='0' VerticalId='0' Name='Size'><TextGroupId>5</TextGroupId><TextId>0</TextId><OtherMode>1</OtherMode><OtherTextGroupId>5</OtherTextGroupId><OtherTextId>1</OtherTextId><AnalysisCategoryValueCollection>" +
                "<AnalysisCategoryValue Id='40' ConfigId='0' VerticalId='0'><AnalysisCategoryId>4</AnalysisCategoryId><AnalysisCategoryValueId>1</AnalysisCategoryValueId><TextGroupId>5</TextGroupId><TextId>0</TextId><Value>S</Value></AnalysisCategoryValue>" +
                "</AnalysisCategoryValueCollection></AnalysisCategory></AnalysisCategoryCollection>";
            using (var host = Data.Start(category))
            {
                Assert.Equal("{\"items\":[{\"key\":\"S\",\"text\":\"Home\"},{\"key\":\"OTHER\",\"text\":\"Latest news\"}]}", host.Feed("ANALYSISCAT", "Size"));
            }
        }

        [Fact]
        public void ChartTypesAreFilteredByTheRendererAsked()
        {
            using (var host = Data.Start(Data.ChartTypes))
            {
                // The parameter "flot" keeps only Bar. Without a parameter, both types are listed
                // in DisplayOrder: Pie, then Bar.
                Assert.Equal("{\"items\":[{\"key\":\"Bar\",\"text\":\"Latest news\"}]}", host.Feed("CHARTTYPES", "flot"));
                Assert.Equal("{\"items\":[{\"key\":\"Pie\",\"text\":\"Home\"},{\"key\":\"Bar\",\"text\":\"Latest news\"}]}", host.Feed("CHARTTYPES"));
            }
        }
    
        /// <summary>
        /// The steps come from the web configuration: a step that is no number is dropped, steps
        /// above the maximum become the maximum and end the list, the run default is hidden.
        /// </summary>
        [Fact]
        public void QueryRecordStepsAreCappedByTheMaximumAndMarkTheRunDefault()
        {
            using (var host = Data.Start(Data.WebConfig))
            {
                // Worked example: the steps are "20,50,x,500,1000" and the maximum is 300. "x" is
                // dropped, 500 becomes 300 and ends the list, so 1000 never appears. The run
                // default, 50, carries visible false and selected true.
                var steps = "{\"items\":[{\"key\":20,\"text\":\"20\"},{\"key\":50,\"text\":\"50\",\"visible\":false,\"selected\":true},{\"key\":300,\"text\":\"300\"}]}";
                Assert.Equal(steps, host.Feed("QUERYRECORDSTEPS"));
                // The name MaxRows yields exactly the same feed.
                Assert.Equal(steps, host.Feed("MaxRows"));
            }
        }

        [Fact]
        public void WebConfigListsTheOptionsOfAParameterOrTheCharactersOfItsValue()
        {
            using (var host = Data.Start(Data.WebConfig))
            {
                Assert.Equal("{\"items\":[{\"key\":\"fast\",\"text\":\"Latest news\"}]}", host.Feed("WEBCONFIG", "Search.Mode"));
                // The value ";,|" yields only ";" and "|"; the comma is not listed.
                Assert.Equal("{\"items\":[{\"key\":\";\",\"text\":\";\"},{\"key\":\"|\",\"text\":\"|\"}]}", host.Feed("SEPARATORS"));
                // An unknown parameter gives an empty items list rather than an error.
                Assert.Equal("{\"items\":[]}", host.Feed("WEBCONFIG", "Missing"));
            }
        }

        [Fact]
        public void ModifyConfigurationsListsTheConfigurationsTheParameterNames()
        {
            // Keys are configuration Ids: "current" becomes 1, the default user's configuration,
            // and "parent" becomes 0, the configuration it derives from.
            using (var host = Data.Start(Data.WebConfig))
            {
                // "current" is labelled by its option text, "parent" by the configuration's name.
                Assert.Equal("{\"items\":[{\"key\":1,\"text\":\"Home\"},{\"key\":0,\"text\":\"Base\"}]}", host.Feed("MODIFYCONFIGURATIONS"));
            }
        }
    }
}
