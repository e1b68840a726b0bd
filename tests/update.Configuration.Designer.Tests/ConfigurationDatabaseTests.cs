using update.Configuration.Designer.Pages;
using Xunit;

namespace update.Configuration.Designer.Tests
{
    public class ConfigurationDatabaseTests
    {
        /// <summary>Configuration 1 and the user configuration 100001 each hold a form.</summary>
        private const string Data = @"
INSERT INTO portal_config (configid, name, parentid, updateable) VALUES (100001, 'User SU', 1, 1);
INSERT INTO portal_form (form_id, form_name, verticalid, configid) VALUES (8, 'Start', 0, 1), (9, 'Mine', 0, 100001);
SELECT setval('portal_form_form_id_seq', 9);
INSERT INTO portal_form_item (form_id, form_item_id, item_name, item_kind, processid) VALUES (8, 0, 'title', 1, -1), (9, 0, 'note', 1, -1);";

        /// <summary>
        /// On a database made from the shipped script, a configuration takes a new id together with
        /// its units and children (PORTAL_MOVEALLUNITS) and is then deleted with its units
        /// (PORTAL_DELETE_CONFIGURATION); the users page deletes the user configurations through the
        /// same procedure, called as SQL Server's EXECUTE.
        /// </summary>
        [Fact]
        public void ConfigurationMovesToANewIdAndIsDeletedWithItsUnits()
        {
            using (var host = new DesignerHost(Data, "<EnableAnonymousAccess/>"))
            {
                host.Send("/api/session/access?configId=1&verticalId=0");
                host.Send("/api/designer-configuration/change-configuration-ids", "{\"updates\":[{\"OldId\":1,\"NewId\":5}]}");
                Assert.Equal(5, host.Scalar("SELECT configid FROM portal_form WHERE form_id = 8"));
                Assert.Equal(5, host.Scalar("SELECT parentid FROM portal_config WHERE configid = 100001"));
                Assert.Equal(0L, host.Scalar("SELECT count(*) FROM portal_config WHERE configid = 1"));

                host.Send("/api/session/access?configId=5&verticalId=0");
                host.Render(new ConfigurationDelete(), "/designer/configurationdelete.aspx", "configurationid=5");
                Assert.Equal(0L, host.Scalar("SELECT count(*) FROM portal_config WHERE configid = 5"));
                Assert.Equal("note", host.Scalar("SELECT string_agg(item_name, ',') FROM portal_form_item"));

                host.Render(new Users(), "/designer/users.aspx?mode=Delete.AllUserConfigs");
                Assert.Equal(0L, host.Scalar("SELECT count(*) FROM portal_form_item"));
                Assert.Equal(0L, host.Scalar("SELECT count(*) FROM portal_config WHERE configid = 100001"));
            }
        }
    }
}
