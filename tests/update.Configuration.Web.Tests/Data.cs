/*
 * Builds the XML configuration files every test host loads. Tests pass unit strings such as
 * ChartTypes, WebConfig or the output of Form as baseUnits for Config_0 or customUnits for
 * Config_1. Start wraps these units with the shared data and pads each file through Empty. All
 * text references in the units point at group 5, where index 0 reads "Home" and index 1 reads
 * "Latest news" in English.
 */
using System.Linq;

namespace update.Configuration.Web.Tests
{
    /// <summary>
    /// Config_0.xml is the base configuration with the shared data (configurations, users,
    /// languages, texts) and the units a test gives; configuration 1 derives from it and is the
    /// default user's configuration. Every other collection the channels read is written empty.
    /// </summary>
    internal static class Data
    {
        /// <summary>
        /// Empty writes a self-closing element for each name here that the given units lack. A
        /// collection not listed here is simply not written when a test gives no units for it.
        /// </summary>
        private static readonly string[] Collections =
        {
            "TextGroup", "TextGroupCustomText", "Form", "LegacyForm", "MenuItem", "Button", "Action", "ActionTemplate", "Header", "HeaderGroup",
            "HeaderType", "Image", "Table", "AttributeList", "AnalysisCategory", "AnalysisChartType", "WebConfigLayout", "WebConfigParameter",
            "WebConfigParameterValue", "WebConfigType", "WebConfigSpecialType", "Catalog",
        };

        /// <summary>
        /// Bar has the lower Id but DisplayOrder 2, while Pie has DisplayOrder 1, so ordering by
        /// display order reverses them. Their renderers differ (flot and svg), which lets the
        /// CHARTTYPES filter keep only Bar.
        /// </summary>
        public const string ChartTypes = "<AnalysisChartTypeCollection>" +
            "<AnalysisChartType Id='1' ConfigId='0' VerticalId='0' Name='Bar'><DisplayType>flot</DisplayType><DisplayTypeParameter>bar.json</DisplayTypeParameter><TextGroupId>5</TextGroupId><TextId>1</TextId><Flags>0</Flags><DisplayOrder>2</DisplayOrder></AnalysisChartType>" +
            "<AnalysisChartType Id='2' ConfigId='0' VerticalId='0' Name='Pie'><DisplayType>svg</DisplayType><DisplayTypeParameter>pie.json</DisplayTypeParameter><TextGroupId>5</TextGroupId><TextId>0</TextId><Flags>0</Flags><DisplayOrder>1</DisplayOrder></AnalysisChartType>" +
            "</AnalysisChartTypeCollection>";

        /// <summary>
        /// Web configuration: a character parameter, a combo parameter with one option, a
        /// parameter listing configurations, one whose options come from an external catalog, a
        /// layout showing two of them, and the values of the query steps.
        /// </summary>
        public static readonly string WebConfig =
            "<WebConfigTypeCollection><WebConfigType Id='1' ConfigId='0' VerticalId='0' Name='Character'/><WebConfigType Id='2' ConfigId='0' VerticalId='0' Name='Combo'/></WebConfigTypeCollection>" +
            "<WebConfigParameterCollection>" + Parameter(1, "Marketing.ControlFileSeparators", 1, "") +
            Parameter(2, "Search.Mode", 2, "<WebConfigOptionCollection>" + Option(2, "fast", 1) + "</WebConfigOptionCollection>") +
            Parameter(3, "FieldControlEditor.Configurations", 2, "<WebConfigOptionCollection>" + Option(3, "current", 0) + Option(3, "parent", -1) + "</WebConfigOptionCollection>") +
            Parameter(4, "Region", 2, "<OptionsFrom>$REGIONS;north</OptionsFrom>") + "</WebConfigParameterCollection>" +
            "<WebConfigParameterValueCollection>" + Value(1, "Marketing.ControlFileSeparators", ";,|") + Value(2, "Search.Mode", "fast") +
            Value(3, "Query.NumberOfResults.Steps", "20,50,x,500,1000") + Value(4, "Query.MaxRecords", "300") + Value(5, "Query.NumberOfResults.DefaultForRun", "50") + "</WebConfigParameterValueCollection>" +
            "<WebConfigLayoutCollection><WebConfigLayout Id='1' ConfigId='0' VerticalId='0' Name='Search'><WebConfigTabCollection><WebConfigTab Id='1' ConfigId='0' VerticalId='0'>" +
            "<WebConfigLayoutId>1</WebConfigLayoutId><WebConfigTabId>1</WebConfigTabId><TextGroupId>5</TextGroupId><TextId>0</TextId><WebConfigTabItemCollection>" +
            "<WebConfigTabItem Id='1' ConfigId='0' VerticalId='0' Name='Search.Mode'/><WebConfigTabItem Id='2' ConfigId='0' VerticalId='0' Name='Region'/>" +
            "</WebConfigTabItemCollection></WebConfigTab></WebConfigTabCollection></WebConfigLayout></WebConfigLayoutCollection>";

        /// <summary>
        /// type is the WebConfigTypeId; in WebConfig, 1 is Character and 2 is Combo. more is
        /// inserted just before the closing tag and carries either an option collection or an
        /// OptionsFrom element. Every parameter uses text 0 of group 5.
        /// </summary>
        private static string Parameter(int id, string name, int type, string more)
        {
            return "<WebConfigParameter Id='" + id + "' ConfigId='0' VerticalId='0' Name='" + name + "'><TextGroupId>5</TextGroupId><TextId>0</TextId><WebConfigTypeId>" + type + "</WebConfigTypeId><ProcessId>-1</ProcessId>" + more + "</WebConfigParameter>";
        }

        /// <summary>
        /// textId picks the option's label from group 5. In WebConfig the "parent" option gets -1,
        /// and DataSourceTests expects that option labelled by the configuration's name instead.
        /// </summary>
        private static string Option(int parameterId, string value, int textId)
        {
            return "<WebConfigOption ConfigId='0' VerticalId='0'><WebConfigParameterId>" + parameterId + "</WebConfigParameterId><Value>" + value + "</Value><TextGroupId>5</TextGroupId><TextId>" + textId + "</TextId></WebConfigOption>";
        }

        /// <summary>
        /// Values are tied to a parameter by Name, not by Id. The Query.* values have no matching
        /// parameter entry and are read on their own by the record steps data source.
        /// </summary>
        private static string Value(int id, string name, string value)
        {
            return "<WebConfigParameterValue Id='" + id + "' ConfigId='0' VerticalId='0' Name='" + name + "'><Value>" + value + "</Value><CatalogValueId>-1</CatalogValueId></WebConfigParameterValue>";
        }

        /// <summary>
        /// The form's Id is 7 + configId, so the base form (7) and the custom form (8) differ in Id
        /// while sharing the name Start. options goes in as element text, so callers pass it
        /// already XML-escaped.
        /// </summary>
        public static string Form(int configId, string itemName, string options)
        {
            return "<FormCollection><Form Id='" + (7 + configId) + "' ConfigId='" + configId + "' VerticalId='0' Name='Start'><FormItemCollection>" +
                "<FormItem Id='70' ConfigId='" + configId + "' VerticalId='0' Name='" + itemName + "'><FormId>7</FormId><ItemId>1</ItemId><Kind>1</Kind><Options>" + options + "</Options><ProcessId>-1</ProcessId></FormItem>" +
                "</FormItemCollection></Form></FormCollection>";
        }

        /// <summary>
        /// Both files are written before host.Start. The returned host owns the temp folder and the
        /// session, so callers dispose it with using.
        /// </summary>
        public static WebHost Start(string baseUnits = "", string customUnits = "")
        {
            var host = new WebHost();
            // Configuration 1 names 0 as its parent, and the only user is bound to configuration
            // 1. The "<TextGroupCollection>" appended to the Empty argument stops Empty from
            // writing a second, empty text group collection after the one written here.
            host.WriteConfig(0,
                "<ConfigurationInfoCollection>" + Info(0, -1, "Base") + Info(1, 0, "Custom") + "</ConfigurationInfoCollection>" +
                "<UserCollection><User Id='1' ConfigId='1' VerticalId='0'><UserName>DefaultUser</UserName><Application>update.generic</Application><ProcessId>-1</ProcessId></User></UserCollection>" +
                "<LanguageCollection><Language Id='2' ConfigId='0' VerticalId='0' Name='English'><CrmLanguageId>1</CrmLanguageId><CrmLanguageNo>1</CrmLanguageNo></Language></LanguageCollection>" +
                "<TextGroupCollection><TextGroup Id='5' ConfigId='0' VerticalId='0' Name='menu_texts'><TextGroupTextCollection>" +
                Text(50, 0, "Start", "Home", "home") + Text(51, 1, "News", "Latest news", "news:menu") +
                "</TextGroupTextCollection></TextGroup></TextGroupCollection>" + baseUnits + Empty(baseUnits + "<TextGroupCollection>"));
            // The custom file holds only the caller's units and empty collections; texts, users
            // and languages live only in the base file.
            host.WriteConfig(1, customUnits + Empty(customUnits));
            host.Start();
            return host;
        }

        /// <summary>
        /// Matches only the exact opening tag "&lt;NameCollection&gt;". For example, units
        /// containing "&lt;HeaderCollection&gt;" skip Header, but HeaderGroup is still padded,
        /// because "&lt;HeaderGroupCollection&gt;" does not contain that tag.
        /// </summary>
        private static string Empty(string given)
        {
            return string.Concat(Collections.Where(c => !given.Contains("<" + c + "Collection>")).Select(c => "<" + c + "Collection/>"));
        }

        /// <summary>
        /// Id and ConfigId are the same value. ParentId links a derived configuration to its base;
        /// Info(1, 0, …) makes Custom derive from Base.
        /// </summary>
        private static string Info(int id, int parentId, string name)
        {
            return "<ConfigurationInfo Id='" + id + "' ConfigId='" + id + "' VerticalId='0' Name='" + name + "'><ParentId>" + parentId + "</ParentId><OfflineConfigId>-1</OfflineConfigId><ProcessId>-1</ProcessId></ConfigurationInfo>";
        }

        /// <summary>
        /// Each text gets a Meaning, a DefaultText and one LanguageText for language Id 2, English.
        /// The channels answer with the English text, not the DefaultText.
        /// </summary>
        private static string Text(int id, int index, string defaultText, string english, string meaning)
        {
            return "<TextGroupText Id='" + id + "' ConfigId='0' VerticalId='0'><TextGroupId>5</TextGroupId><Index>" + index + "</Index><Meaning>" + meaning + "</Meaning><DefaultText>" + defaultText + "</DefaultText><LanguageText LanguageId='2'>" + english + "</LanguageText></TextGroupText>";
        }
    }
}
