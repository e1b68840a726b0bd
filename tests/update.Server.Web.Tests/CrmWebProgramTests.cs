using System.Diagnostics;
using System.IO;
using System.Xml;
using Xunit;

namespace update.Server.Web.Tests
{
    /// <summary>
    /// The web program as web/settings.xml starts it, with the CRM on the core stand-in's sample data (user SU/crm).
    /// </summary>
    public class CrmWebProgramTests
    {
        [WebFact]
        public void LoginThroughTheAuthenticationChannelHoldsForTheSessionOfItsCookie()
        {
            using (var web = new WebProgram())
            {
                Assert.True(web.Address != null, web.Error);
                const string json = "Content-Type: application/json";

                var wrong = web.Curl("api/authentication/login", "-H", json, "-d", "[{\"UserName\":\"SU\",\"Password\":\"wrong\"}]", "-c", "su.cookies", "-b", "su.cookies");
                Assert.Contains("200 OK", wrong);
                Assert.Contains("\"type\":\"InvalidLoginException\"", wrong);

                var login = web.Curl("api/authentication/login", "-H", json, "-d", "[{\"UserName\":\"SU\",\"Password\":\"crm\"}]", "-c", "su.cookies", "-b", "su.cookies");
                Assert.Contains("\"userName\":\"SU\",\"repId\":1,\"isSuperUser\":true", login);
                Assert.Contains("\"userName\":\"SU\"", web.Curl("api/authentication/who-am-i", "-d", "", "-c", "su.cookies", "-b", "su.cookies"));
                Assert.Contains("\"code\":\"English\",\"no\":2,\"isValid\":true},\"name\":\"English\"", web.Curl("api/administration/get-system-info", "-H", json, "-d", "[{}]", "-c", "su.cookies", "-b", "su.cookies"));
                // A second login in the same session keeps it logged in, and so does one in the new session id that
                // prepare-session-for-login sends.
                Assert.Contains("\"userName\":\"SU\"", web.Curl("api/authentication/login", "-H", json, "-d", "[{\"UserName\":\"SU\",\"Password\":\"crm\"}]", "-c", "su.cookies", "-b", "su.cookies"));
                Assert.Contains("\"userName\":\"SU\"", web.Curl("api/authentication/who-am-i", "-d", "", "-c", "su.cookies", "-b", "su.cookies"));
                Assert.Contains("Set-Cookie: u8.session=", web.Curl("api/authentication/prepare-session-for-login", "-H", json, "-d", "[{\"UserName\":\"SU\"}]", "-c", "su.cookies", "-b", "su.cookies"));
                Assert.Contains("\"userName\":\"SU\"", web.Curl("api/authentication/login", "-H", json, "-d", "[{\"UserName\":\"SU\",\"Password\":\"crm\"}]", "-c", "su.cookies", "-b", "su.cookies"));
                Assert.Contains("\"userName\":\"SU\"", web.Curl("api/authentication/who-am-i", "-d", "", "-c", "su.cookies", "-b", "su.cookies"));
                Assert.EndsWith("\r\n\r\nnull", web.Curl("api/authentication/who-am-i", "-d", "", "-c", "other.cookies", "-b", "other.cookies"));
            }
        }

        [WebFact]
        public void ThePolledJobsAnswerForTheSignedInUser()
        {
            using (var web = new WebProgram())
            {
                Assert.True(web.Address != null, web.Error);
                const string json = "Content-Type: application/json";
                web.Curl("api/authentication/login", "-H", json, "-d", "[{\"UserName\":\"SU\",\"Password\":\"crm\"}]", "-c", "su.cookies");
                foreach (var job in new[] { "Reminders", "Tasks" })
                {
                    Assert.EndsWith("\r\n\r\n{\"jobs\":{}}", web.Curl("api/jobs/poll", "-H", json, "-d", "[{\"JobNames\":\"" + job + "\",\"LastPoll\":\"2026-01-01T00:00:00\"}]", "-b", "su.cookies"));
                }
            }
        }

        /// <summary>
        /// Over the configuration database (settings.database.xml's section, on a database made from
        /// ConfigurationDatabase.sql and system/Config_0.sql) the list shows Config_0.xml's columns, and a filter is
        /// saved and listed.
        /// </summary>
        [WebFact]
        public void OverTheConfigurationDatabaseAFilterIsSavedAndListed()
        {
            using (var web = OverTheConfigurationDatabase())
            {
                Assert.True(web.Address != null, web.Error);
                const string json = "Content-Type: application/json";
                web.Curl("api/authentication/login", "-H", json, "-d", "[{\"UserName\":\"SU\",\"Password\":\"crm\"}]", "-c", "su.cookies");
                Assert.Contains("\"fieldIds\":[2,8,5]", web.Curl("api/list/get", "-H", json, "-d", "[{\"InfoAreaId\":\"FI\",\"MaxRows\":10}]", "-b", "su.cookies"));

                web.Curl("api/query/save-filter", "-H", json, "-d", "[\"select (Company) from (FI)\", {\"Name\":\"All\"}]", "-b", "su.cookies");
                Assert.Contains("\"name\":\"All\"", web.Curl("api/query/get-filter-list", "-H", json, "-d", "[\"FI\",null]", "-b", "su.cookies"));
            }
        }

        /// <summary>
        /// A text that the designer changes in the database reaches the web program with the designer's unit change
        /// (a change of a base unit names no vertical); get-texts and the menu answer the new text.
        /// </summary>
        [WebFact]
        public void OverTheConfigurationDatabaseATextChangedInTheDesignerIsAnswered()
        {
            using (var web = OverTheConfigurationDatabase())
            {
                Assert.True(web.Address != null, web.Error);
                const string json = "Content-Type: application/json";
                web.Curl("api/authentication/login", "-H", json, "-d", "[{\"UserName\":\"SU\",\"Password\":\"crm\"}]", "-c", "su.cookies");
                Assert.Contains("\"texts\":[\"Start\",", web.Curl("api/configuration/get-texts", "-H", json, "-d", "[[\"menu_texts\"]]", "-b", "su.cookies"));
                web.Curl("api/designer/connect", "-H", json, "-d", "{}", "-b", "su.cookies");

                Psql("update_web_test", "-c \"UPDATE portal_text_lang SET text = 'Begin' WHERE textid = 50 AND langid = 2\"");
                web.Curl("api/designer/unit-change", "-H", json, "-d", "[{\"Operation\":\"Update\",\"UnitType\":\"textgroup\",\"ConfigId\":0,\"UnitId\":5,\"UnitName\":\"menu_texts\",\"Vertical\":\"invalid\"}]", "-b", "su.cookies");
                Assert.Contains("\"texts\":[\"Begin\",", web.Curl("api/configuration/get-texts", "-H", json, "-d", "[[\"menu_texts\"]]", "-b", "su.cookies"));
                Assert.Contains("\"label\":\"Begin\"", web.Curl("api/menus/get-menu", "-H", json, "-d", "[\"ID_NET\"]", "-b", "su.cookies"));
            }
        }

        /// <summary>
        /// Over the configuration database of the base vertical, whose vertical columns are the base ones, the data
        /// model update and the catalog update run, and the update brings the CRM's fields that Config_0.sql does not
        /// list: a filter on the person's City (KP 22) is saved and listed. The catalog update writes Country's three
        /// values once, however often it runs, and the designer's catalog list counts them.
        /// </summary>
        [WebFact]
        public void OverTheConfigurationDatabaseTheDataModelUpdateBringsTheCrmFields()
        {
            using (var web = OverTheConfigurationDatabase())
            {
                Assert.True(web.Address != null, web.Error);
                const string json = "Content-Type: application/json";
                web.Curl("api/authentication/login", "-H", json, "-d", "[{\"UserName\":\"SU\",\"Password\":\"crm\"}]", "-c", "su.cookies");
                Assert.Contains("\"success\":true", web.Curl("api/configuration-maintenance/update-database-schema", "-H", json, "-d", "[{\"OnlyTMPTables\":false}]", "-b", "su.cookies"));
                Assert.Contains("{\"catalog\":{\"catalogNr\":1,\"catalogName\":\"Country\"", web.Curl("api/configuration-maintenance/update-catalogs", "-H", json, "-d", "[{\"CatalogNrs\":[1]}]", "-b", "su.cookies"));
                web.Curl("api/configuration-maintenance/update-catalogs", "-H", json, "-d", "[{\"CatalogNrs\":[1]}]", "-b", "su.cookies");
                Assert.Contains("\"fieldId\":5,\"usageCount\":1,\"catalogInDatabase\":true,\"valuesInDatabase\":3,", web.Curl("api/designer/get-catalogs", "-H", json, "-d", "[{\"AllCatalogs\":true}]", "-b", "su.cookies"));

                web.Curl("api/query/save-filter", "-H", json, "-d", "[\"select (LastName) from (KP) where (City=\\u0027Vienna\\u0027)\", {\"Name\":\"Viennese\"}]", "-b", "su.cookies");
                Assert.Contains("\"name\":\"Viennese\"", web.Curl("api/query/get-filter-list", "-H", json, "-d", "[\"KP\",null]", "-b", "su.cookies"));
            }
        }

        /// <summary>
        /// Over the configuration database the maintenance's and the designer's catalog lists name the sample's
        /// catalog field FI.5 Country (catalog 1), which Config_0.sql stores as update.Configuration reads catalog fields.
        /// </summary>
        [WebFact]
        public void OverTheConfigurationDatabaseTheCatalogListsNameCountry()
        {
            using (var web = OverTheConfigurationDatabase())
            {
                Assert.True(web.Address != null, web.Error);
                const string json = "Content-Type: application/json";
                web.Curl("api/authentication/login", "-H", json, "-d", "[{\"UserName\":\"SU\",\"Password\":\"crm\"}]", "-c", "su.cookies");
                Assert.Contains("{\"catalogs\":[{\"catalogNr\":1,\"catalogName\":\"Country\"", web.Curl("api/configuration-maintenance/get-catalogs", "-H", json, "-d", "[{\"AllCatalogs\":true}]", "-b", "su.cookies"));
                Assert.Contains("\"catalogName\":\"Country\",\"parentCatalogName\":null,\"infoAreaId\":\"FI\",\"fieldId\":5", web.Curl("api/designer/get-catalogs", "-H", json, "-d", "[{\"AllCatalogs\":true}]", "-b", "su.cookies"));
            }
        }

        /// <summary>
        /// The web program over a fresh configuration database update_web_test, made from ConfigurationDatabase.sql and
        /// system/Config_0.sql, with settings.database.xml's section.
        /// </summary>
        private static WebProgram OverTheConfigurationDatabase()
        {
            var root = WebProgram.FindRoot();
            Psql("postgres", "-c 'DROP DATABASE IF EXISTS update_web_test WITH (FORCE)' -c 'CREATE DATABASE update_web_test'");
            Psql("update_web_test", "-f " + Path.Combine(root, "update.Configuration/src/Schema/ConfigurationDatabase.sql") + " -f " + Path.Combine(root, "web/system/Config_0.sql"));
            var database = new XmlDocument();
            database.Load(Path.Combine(root, "web", "settings.database.xml"));
            var section = database.SelectSingleNode("//update.configuration").InnerXml.Replace("Database=update_config", "Database=update_web_test");
            return new WebProgram(editSettings: settings => settings.SelectSingleNode("//update.configuration").InnerXml = section);
        }

        private static void Psql(string database, string arguments)
        {
            var start = new ProcessStartInfo("psql", "-h 127.0.0.1 -U notif -q -v ON_ERROR_STOP=1 -d " + database + " " + arguments) { UseShellExecute = false };
            start.EnvironmentVariables["PGPASSWORD"] = "notif";
            var psql = Process.Start(start);
            psql.WaitForExit();
            Assert.Equal(0, psql.ExitCode);
        }

        [WebFact]
        public void ADesignerDatabaseCallWithTheConfigurationFromXmlAnswersItsErrorAndTheProgramStaysUp()
        {
            using (var web = new WebProgram())
            {
                Assert.True(web.Address != null, web.Error);
                const string json = "Content-Type: application/json";
                web.Curl("api/authentication/login", "-H", json, "-d", "[{\"UserName\":\"SU\",\"Password\":\"crm\"}]", "-c", "designer.cookies");
                Assert.Contains("\"type\":\"ConfigurationDatabaseException\"", web.Curl("api/designer/get-catalogs", "-H", json, "-d", "[{\"AllCatalogs\":true,\"Fixed\":false}]", "-b", "designer.cookies"));
                for (var i = 0; i < 10; i++)
                {
                    System.Threading.Thread.Sleep(1000);
                    Assert.Contains("200 OK", web.Curl("api/types/get-channels", "-d", ""));
                }
            }
        }
    }
}
