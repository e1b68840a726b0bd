/*
 * Builds Config_0.xml and Config_1.xml from XML strings and starts a ConfigurationHost on those
 * files, with no database. It then reads units through a session to check that configuration 1's
 * own form wins over the base. The menu and text lookups must resolve their labels through the
 * base's text group and language. A second test checks that settings naming both an XML storage
 * path and a PostgreSQL connection are refused. The assembly-wide attribute turns off parallel
 * tests, which the shared session and the fixed test database rely on.
 */
using System.Linq;
using System.Xml;
using update.Configuration.Contracts;
using update.Configuration.Contracts.Services;
using update.Configuration.Exceptions;
using update.Configuration.Units;
using update.Lib.ComponentModel;
using update.Lib.Extensions;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace update.Configuration.Tests
{
    public class XmlStorageTests
    {
        /// <summary>
        /// Config_0.xml is the base configuration with the shared data (configurations, users,
        /// languages); configuration 1 derives from it and is the default user's configuration.
        /// </summary>
        [Fact]
        public void SessionReadsUnitsThroughTheConfigurationHierarchy()
        {
            using (var host = new ConfigurationHost())
            {
                // Config_0.xml holds the shared data (configurations, user, language), the text
                // group "menu_texts", two menu items and the base form "Start".
                host.WriteConfig(0,
                    "<ConfigurationInfoCollection>" + Info(0, -1, "Base") + Info(1, 0, "Custom") + "</ConfigurationInfoCollection>" +
                    "<UserCollection><User Id='1' ConfigId='1' VerticalId='0'><UserName>DefaultUser</UserName><Application>update.generic</Application><ProcessId>-1</ProcessId></User></UserCollection>" +
                    "<LanguageCollection><Language Id='2' ConfigId='0' VerticalId='0' Name='English'><CrmLanguageId>1</CrmLanguageId><CrmLanguageNo>1</CrmLanguageNo></Language></LanguageCollection>" +
                    "<TextGroupCollection><TextGroup Id='5' ConfigId='0' VerticalId='0' Name='menu_texts'><TextGroupTextCollection>" +
                    "<TextGroupText Id='50' ConfigId='0' VerticalId='0'><TextGroupId>5</TextGroupId><Index>0</Index><DefaultText>Start</DefaultText><LanguageText LanguageId='2'>Home</LanguageText></TextGroupText>" +
                    "</TextGroupTextCollection></TextGroup></TextGroupCollection><TextGroupCustomTextCollection/>" +
                    "<MenuItemCollection>" + Menu(1, "ID_HOME", "<MenuEntryCollection><MenuEntry><MenuId>1</MenuId><MenuEntryId>1</MenuEntryId><MenuItemName>ID_NEWS</MenuItemName><ProcessId>-1</ProcessId></MenuEntry></MenuEntryCollection>") +
                    Menu(2, "ID_NEWS", "") + "</MenuItemCollection>" +
                    "<FormCollection>" + Form(0, "base") + "</FormCollection>");
                // Configuration 1 adds only its own form "Start"; its other collections are
                // written empty.
                host.WriteConfig(1,
                    "<FormCollection>" + Form(1, "title") + "</FormCollection><MenuItemCollection/><TextGroupCollection/><TextGroupCustomTextCollection/>");
                host.Start();

                using (Session.CreateScope())
                {
                    var session = Session.Current.Get<IConfigurationSession>();
                    var form = session.GetUnitService<IFormService>().GetUnit(UnitName.Create(UnitType.Form, "Start"), UnitLookupOptions.ConfigurationHierarchy);
                    Assert.Equal("title", form.Items.Single().ItemId);

                    var menu = session.GetUnitService<IMenuItemService>().GetUnit(UnitName.Create(UnitType.MenuItem, "ID_HOME"), UnitLookupOptions.ConfigurationHierarchy);
                    // The label comes from text 0 of group 5 in language 2 ("Home"), not from the
                    // default text "Start".
                    Assert.Equal("Home", menu.Label.Text);
                    Assert.Equal("ID_NEWS", menu.Children.Single().Name);
                    Assert.Equal("Home", (string)Texts.Current.TXT_menu_texts_0);
                }
            }
        }

        [Fact]
        public void XmlStorageRefusesADatabaseConnectionString()
        {
            var settings = new XmlDocument();
            settings.LoadXml("<update.configuration><XmlStoragePath>/tmp</XmlStoragePath><PostgreSql>Host=127.0.0.1</PostgreSql></update.configuration>");
            // The Settings constructor throws when both storage kinds are configured.
            Assert.Throws<ConfigurationDatabaseException>(() => new Settings(settings.DocumentElement));
        }

        private static string Info(int id, int parentId, string name)
        {
            // The id is used both as the unit id and as the ConfigId.
            return "<ConfigurationInfo Id='" + id + "' ConfigId='" + id + "' VerticalId='0' Name='" + name + "'><ParentId>" + parentId + "</ParentId><OfflineConfigId>-1</OfflineConfigId><ProcessId>-1</ProcessId></ConfigurationInfo>";
        }

        private static string Form(int configId, string itemName)
        {
            // The form id is 7 plus the configuration, giving 7 for the base and 8 for
            // configuration 1.
            return "<Form Id='" + (7 + configId) + "' ConfigId='" + configId + "' VerticalId='0' Name='Start'><FormItemCollection>" +
                "<FormItem Id='70' ConfigId='" + configId + "' VerticalId='0' Name='" + itemName + "'><FormId>7</FormId><ItemId>1</ItemId><Kind>1</Kind><ProcessId>-1</ProcessId></FormItem>" +
                "</FormItemCollection></Form>";
        }

        private static string Menu(int id, string name, string entries)
        {
            // The label points to text group 5, text 0. Caption text and action are -1.
            return "<MenuItem Id='" + id + "' ConfigId='0' VerticalId='0' Name='" + name + "'><TextGroupId>5</TextGroupId><TextId>0</TextId><Visible>true</Visible><ProcessId>-1</ProcessId>" +
                "<CaptionTextGroupId>-1</CaptionTextGroupId><CaptionTextId>-1</CaptionTextId><ActionId>-1</ActionId>" + entries + "</MenuItem>";
        }
    }
}
