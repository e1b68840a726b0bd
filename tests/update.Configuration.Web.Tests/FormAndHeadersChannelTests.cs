/*
 * Tests the form and headers channels through WebHost.Call with units from Data. They cover a
 * custom form replacing the base form and having its text references resolved, a legacy mask with
 * its tabs, and header lookup. Header lookup is tested by plain name, by "GROUP:HEADER", and with
 * fallback to the group's DEFAULT header.
 */
using System.Collections.Generic;
using Xunit;

namespace update.Configuration.Web.Tests
{
    public class FormAndHeadersChannelTests
    {
        /// <summary>
        /// Casts a deserialized JSON object to the dictionary JavaScriptSerializer produces, so
        /// indexers can be chained.
        /// </summary>
        private static Dictionary<string, object> Object(object value) => (Dictionary<string, object>)value;

        /// <summary>
        /// The form of the custom configuration replaces the base one; text references in its
        /// item options are replaced by the texts for the view.
        /// </summary>
        [Fact]
        public void GetFeedsTheFormWithTheTextsOfItsOptions()
        {
            // The angle brackets are escaped so the inner Options XML stays text inside the
            // Options element. {TXT_menu_texts_1} names group menu_texts and index 1, while
            // {count} is left untouched.
            var options = "&lt;Options type='object'&gt;&lt;caption type='string'&gt;{TXT_menu_texts_1} ({count})&lt;/caption&gt;&lt;/Options&gt;";
            // The base form's item is "base" and the custom form's item is "title"; expecting
            // "title" shows the configuration 1 form wins.
            using (var host = Data.Start(Data.Form(0, "base", string.Empty), Data.Form(1, "title", options)))
            {
                var form = Object(Object(host.Call("form/get", "{\"formName\":\"Start\"}"))["form"]);
                Assert.Equal("Start", form["name"]);
                var item = Object(((object[])form["items"])[0]);
                Assert.Equal("title", item["itemId"]);
                // Text 1 of menu_texts is "Latest news", so the caption becomes "Latest news
                // ({count})".
                Assert.Equal("Latest news ({count})", Object(item["options"])["caption"]);
            }
        }

        [Fact]
        public void GetLegacyFeedsTheMaskWithItsTabs()
        {
            // The mask's label points at text 1 and its single tab's label at text 0 of group 5.
            var mask = "<LegacyFormCollection><LegacyForm Id='9' ConfigId='0' VerticalId='0' Name='Mask'><FormType>0</FormType><LabelTextGroupId>5</LabelTextGroupId><LabelTextId>1</LabelTextId><Width>300</Width><Height>200</Height><LegacyFormTabCollection>" +
                "<LegacyFormTab Id='90' ConfigId='0' VerticalId='0'><FormId>9</FormId><FormTabId>0</FormTabId><LabelTextGroupId>5</LabelTextGroupId><LabelTextId>0</LabelTextId><NumberOfRows>0</NumberOfRows><NumberOfColumns>1</NumberOfColumns></LegacyFormTab>" +
                "</LegacyFormTabCollection></LegacyForm></LegacyFormCollection>";
            using (var host = Data.Start(mask))
            {
                // This channel answers with the key "Form", capitalised, unlike the other
                // channels.
                var form = Object(Object(host.Call("form/get-legacy", "{\"formName\":\"Mask\"}"))["Form"]);
                // The width arrives as the string "300", not as a number.
                Assert.Equal("300", form["width"]);
                Assert.Equal("Home", Object(((object[])form["tabs"])[0])["label"]);
                // An unknown mask gives an empty body instead of a JSON error.
                Assert.Equal(string.Empty, host.Send("POST", "/api/form/get-legacy", "application/json", "{\"formName\":\"Other\"}"));
            }
        }

        [Fact]
        public void GetHeaderFeedsASpecialHeaderAndExistsHeaderTellsWhetherThereIsOne()
        {
            // The header has HeaderGroupId -1 and is reported under group name "Special". That is
            // why exists-header also finds it as "Special:Welcome".
            var header = "<HeaderCollection><Header Id='3' ConfigId='0' VerticalId='0' Name='Welcome'><HeaderGroupId>-1</HeaderGroupId><HeaderTypeId>-1</HeaderTypeId><TextGroupId>5</TextGroupId><TextId>0</TextId><Flags>0</Flags></Header></HeaderCollection>";
            using (var host = Data.Start(header))
            {
                var feed = Object(Object(host.Call("headers/get-header", "{\"headerName\":\"Welcome\"}"))["header"]);
                Assert.Equal("Special", feed["headerGroupName"]);
                Assert.Equal("Home", feed["text"]);

                Assert.Equal(true, Object(host.Call("headers/exists-header", "{\"headerName\":\"Special:Welcome\"}"))["exists"]);
                // An unknown name gives exists false rather than an error.
                Assert.Equal(false, Object(host.Call("headers/exists-header", "{\"headerName\":\"Other\"}"))["exists"]);
            }
        }

        /// <summary>
        /// A full name GROUP:HEADER finds the header of that name in the group; a group without
        /// the named header gives its DEFAULT header.
        /// </summary>
        [Fact]
        public void GetHeaderFindsAGroupsHeaderByFullNameOrElseTheGroupsDefault()
        {
            // Group Expand (Id 4) holds FI, labelled with text 0, and DEFAULT, labelled with text
            // 1.
            var headers = "<HeaderGroupCollection><HeaderGroup Id='4' ConfigId='0' VerticalId='0' Name='Expand'><TableId>-1</TableId></HeaderGroup></HeaderGroupCollection><HeaderCollection>" +
                "<Header Id='6' ConfigId='0' VerticalId='0' Name='FI'><HeaderGroupId>4</HeaderGroupId><HeaderTypeId>-1</HeaderTypeId><TextGroupId>5</TextGroupId><TextId>0</TextId><Flags>0</Flags></Header>" +
                "<Header Id='7' ConfigId='0' VerticalId='0' Name='DEFAULT'><HeaderGroupId>4</HeaderGroupId><HeaderTypeId>-1</HeaderTypeId><TextGroupId>5</TextGroupId><TextId>1</TextId><Flags>0</Flags></Header></HeaderCollection>";
            using (var host = Data.Start(headers))
            {
                var feed = Object(Object(host.Call("headers/get-header", "{\"headerName\":\"Expand:FI\"}"))["header"]);
                Assert.Equal(new object[] { "Expand", "FI", "Home" }, new[] { feed["headerGroupName"], feed["name"], feed["text"] });
                // Expand has no KP header, so the group's DEFAULT header is returned, labelled
                // "Latest news".
                feed = Object(Object(host.Call("headers/get-header", "{\"headerName\":\"Expand:KP\"}"))["header"]);
                Assert.Equal(new object[] { "Expand", "DEFAULT", "Latest news" }, new[] { feed["headerGroupName"], feed["name"], feed["text"] });
            }
        }
    }
}
