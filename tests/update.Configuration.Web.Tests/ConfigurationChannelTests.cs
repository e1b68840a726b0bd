/*
 * Tests the configuration channel's methods through a host from Data.Start, which takes optional
 * data for the host. Each test passes a method path and its JSON argument text to host.Call, then
 * reads the answer as nested Dictionary<string, object> and object[] values. Tests of
 * get-action-item and get-web-config log in as SU through the session's IConfigurationSession
 * first. Without that login, those methods and invalidate-user-config answer with an
 * AccessDeniedException error object. The last test needs no host: it writes JSON directly through
 * ChannelTools.WriteJson.
 */
using System;
using System.Collections.Generic;
using System.IO;
using update.Configuration.Contracts;
using update.Configuration.Web.Extensions;
using update.Lib.ComponentModel;
using update.Lib.Extensions;
using update.Web.Base.Channels;
using Xunit;

namespace update.Configuration.Web.Tests
{
    public class ConfigurationChannelTests
    {
        /// <summary>
        /// Casts a decoded JSON object to its dictionary. If the value is an array or a scalar, the
        /// cast throws InvalidCastException, so such an answer fails the test before any assertion
        /// runs.
        /// </summary>
        private static Dictionary<string, object> Object(object value) => (Dictionary<string, object>)value;

        /// <summary>An external catalog as the CRM registers one.</summary>
        private sealed class Regions : IExternalCatalogsProvider
        {
            /// <summary>
            /// Returns one entry whose key is the parameters text plus "-1", so the test can tell
            /// which parameters the layout passed. The expected option value "north-1" means the
            /// field asked with "north".
            /// </summary>
            public ExternalCatalog TryGetExternalCatalog(string parameters) =>
                new ExternalCatalog { Entries = new List<ExternalCatalogEntry> { new ExternalCatalogEntry { Key = parameters + "-1", Text = "Oslo", AccessRights = true } } };
        }

        [Fact]
        public void GetTextsAndGetTextKeysAnswerTheGroupsInTheOrderAsked()
        {
            using (var host = Data.Start())
            {
                // The argument is a JSON array holding one array of group names. The groups come
                // back in that order, including the name that matches no group.
                var groups = (object[])Object(host.Call("configuration/get-texts", "[[\"missing\",\"menu_texts\"]]"))["textGroups"];
                Assert.Equal("missing", Object(groups[0])["name"]);
                // A group that is not found comes back with its name only, with no texts member.
                Assert.False(Object(groups[0]).ContainsKey("texts"));
                Assert.Equal(new object[] { "Home", "Latest news" }, Object(groups[1])["texts"]);

                // The key is the meaning up to its first colon.
                var keys = Object(((object[])Object(host.Call("configuration/get-text-keys", "[[\"menu_texts\"]]"))["textGroups"])[0])["keys"];
                // Each key maps to its index in the group, boxed as int: "home" is 0 and "news" is
                // 1, matching the order of "Home" and "Latest news" above.
                Assert.Equal(new Dictionary<string, object> { { "home", 0 }, { "news", 1 } }, keys);
            }
        }

        [Fact]
        public void GetChartTypesListsThemByDisplayOrderWithTheirRendererOptionsFile()
        {
            // The renderer options are read from data/charts under the test's base directory.
            // bar.json gives one chart type its options text.
            var charts = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "charts");
            Directory.CreateDirectory(charts);
            File.WriteAllText(Path.Combine(charts, "bar.json"), "{\"stack\":true}");
            try
            {
                using (var host = Data.Start(Data.ChartTypes))
                {
                    var chartTypes = (object[])Object(host.Call("configuration/get-chart-types", "{}"))["chartTypes"];
                    Assert.Equal(2, chartTypes.Length);
                    Assert.Equal("Pie", Object(chartTypes[0])["name"]);
                    // There is no pie.json, so the Pie entry has no rendererOptions member at all,
                    // rather than an empty one.
                    Assert.False(Object(chartTypes[0]).ContainsKey("rendererOptions"));
                    Assert.Equal("Latest news", Object(chartTypes[1])["label"]);
                    // The file's content is passed on as a string, not parsed into an object.
                    Assert.Equal("{\"stack\":true}", Object(chartTypes[1])["rendererOptions"]);
                }
            }
            finally
            {
                // Deletes the whole data folder, not only charts, so no options file is left
                // behind for later runs.
                Directory.Delete(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data"), true);
            }
        }

        [Fact]
        public void GetActionItemLooksForAMenuThenForAButton()
        {
            // The data holds one menu item, ID_HOME, and one button, Save, both pointing at text
            // group 5.
            var units = "<MenuItemCollection><MenuItem Id='1' ConfigId='0' VerticalId='0' Name='ID_HOME'><TextGroupId>5</TextGroupId><TextId>0</TextId><Visible>true</Visible><ProcessId>-1</ProcessId>" +
                "<CaptionTextGroupId>-1</CaptionTextGroupId><CaptionTextId>-1</CaptionTextId><ActionId>-1</ActionId></MenuItem></MenuItemCollection>" +
                "<ButtonCollection><Button Id='2' ConfigId='0' VerticalId='0' Name='Save'><TextGroupId>5</TextGroupId><TextId>1</TextId><ActionId>-1</ActionId><TableId>-1</TableId><ProcessId>-1</ProcessId><Flags>0</Flags></Button></ButtonCollection>";
            using (var host = Data.Start(units))
            {
                // The login is needed because get-action-item refuses anonymous calls, as the test
                // below shows.
                Session.Current.Get<IConfigurationSession>().Login(new LoginRequest { UserName = "SU" });

                Assert.Equal("ID_HOME", Object(Object(host.Call("configuration/get-action-item", "{\"name\":\"ID_HOME\",\"processState\":0}"))["actionItem"])["name"]);
                Assert.Equal("Save", Object(Object(host.Call("configuration/get-action-item", "{\"name\":\"Save\",\"processState\":0}"))["actionItem"])["name"]);
                // The raw POST limits the search to menus through itemTypes. Save exists only as a
                // button, so the answer body is an empty string.
                Assert.Equal(string.Empty, host.Send("POST", "/api/configuration/get-action-item", "application/json", "{\"name\":\"Save\",\"processState\":0,\"itemTypes\":[\"menu\"]}"));
            }
        }
    
        [Fact]
        public void GetWebConfigFeedsTheLayoutWithValuesOptionsAndExternalCatalogEntries()
        {
            using (var host = Data.Start(Data.WebConfig))
            {
                Session.Current.Get<IConfigurationSession>().Login(new LoginRequest { UserName = "SU" });
                // The provider is registered under the name the layout's catalog field uses, after
                // login, on the current session.
                Session.Current.Get<IExternalCatalogsProviderRegistry>().Register("$REGIONS", new Regions());

                var fields = (object[])Object(((object[])Object(host.Call("configuration/get-web-config", "{\"layoutName\":\"Search\"}"))["tabs"])[0])["fields"];
                Assert.Equal("fast", Object(fields[0])["value"]);
                Assert.Equal("Combobox", Object(fields[0])["type"]);
                Assert.Equal("fast", Object(((object[])Object(fields[0])["options"])[0])["value"]);
                Assert.Equal("Region", Object(fields[1])["name"]);
                // An entry's Key becomes the option's value, Text becomes its label, and
                // AccessRights becomes accessRights.
                Assert.Equal(new Dictionary<string, object> { { "value", "north-1" }, { "label", "Oslo" }, { "accessRights", true } }, ((object[])Object(fields[1])["options"])[0]);
            }
        }

        [Fact]
        public void MethodsNeedingALoggedOnUserRefuseAnAnonymousCall()
        {
            using (var host = Data.Start(Data.WebConfig))
            {
                // Each entry holds a method name and its argument text, separated by '|'. The two
                // are split apart below.
                foreach (var call in new[] { "get-web-config|{\"layoutName\":\"Search\"}", "get-action-item|{\"name\":\"ID_HOME\",\"processState\":0}", "invalidate-user-config|{}" })
                {
                    var error = Object(Object(host.Call("configuration/" + call.Split('|')[0], call.Split('|')[1]))["error"]);
                    // No login happens in this test, so each call's answer carries an error
                    // object, not a thrown exception.
                    Assert.Equal("AccessDeniedException", error["type"]);
                }
            }
        }

        /// <summary>A search-and-list fed with a root name is an object of that name holding its named members.</summary>
        [Fact]
        public void SearchAndListFedWithARootNameIsAnObject()
        {
            var json = ChannelTools.WriteJson(writer => new SearchAndList { Name = "Companies", InfoAreaId = "FI" }.Feed(writer, "searchAndList"));
            // configurationId is written as -1 although it was never set.
            Assert.Equal("{\"searchAndList\":{\"name\":\"Companies\",\"infoAreaId\":\"FI\",\"configurationId\":-1}}", json);
        }
    }
}
