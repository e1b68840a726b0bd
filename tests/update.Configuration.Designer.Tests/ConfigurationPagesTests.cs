/*
 * Renders designer pages and channel calls through DesignerHost, over a fresh database for each
 * test. Each page is subclassed only to replace Render with the part of its output the assertions
 * read, such as its script data or HTML. The tests cover creating configurations under a parent,
 * listing and deleting units, and deleting a legacy form. They also cover signing in from the
 * shipped settings, validation with CSV export, comparison, and export of document groups. Results
 * are checked both in the rendered text and directly in the database through Scalar.
 */
using System;
using System.IO;
using System.Web.UI;
using update.Configuration.Designer.Pages;
using Xunit;

namespace update.Configuration.Designer.Tests
{
    /// <summary>The designer's pages of whole configurations, rendered as their markup renders them.</summary>
    public class ConfigurationPagesTests
    {
        /// <summary>
        /// A configuration is made under the one the URL names, the next under the new one, and a
        /// name that is taken is refused with the page's message.
        /// </summary>
        [Fact]
        public void ConfigurationIsCreatedUnderTheOneTheUrlNames()
        {
            // No extra data is given, so only the host's base configuration rows exist, and the
            // first new configuration gets id 1001.
            using (var host = new DesignerHost("", "<EnableAnonymousAccess/>"))
            {
                Assert.StartsWith("1001:", host.Render(new CreatePage(), "/designer/configurationcreate.aspx?configid=1&verticalid=0&name=First"));
                // configid=1001 makes Second a child of First. It gets id 1002, and the written
                // tree shows Custom above First.
                var second = host.Render(new CreatePage(), "/designer/configurationcreate.aspx?configid=1001&name=Second");
                Assert.StartsWith("1002:", second);
                Assert.Contains("<strong>Custom</strong> ()</div><div style='padding-left:20px;'><strong>First</strong>", second);
                Assert.Equal(1001, host.Scalar("SELECT parentid FROM portal_config WHERE configid = 1002"));
                // Reusing the name First under configuration 1 is refused. The expected text is
                // the page's message word for word, including the existing id 1001.
                Assert.Contains("A configuraton with name 'First' (id = 1001) already exists!", host.Render(new CreatePage(), "/designer/configurationcreate.aspx?configid=1&name=First"));
            }
        }

        /// <summary>The units overview lists the units of the configuration, and the delete page removes it with its units.</summary>
        [Fact]
        public void UnitsOfAConfigurationAreListedAndGoWithIt()
        {
            var data = "INSERT INTO portal_config (configid, name, parentid, updateable) VALUES (1001, 'First', 1, 1);" +
                "INSERT INTO portal_textgroup (textgroupid, name, configid, verticalid) VALUES (7, 'Labels', 1001, 0);";
            using (var host = new DesignerHost(data, "<EnableAnonymousAccess/>"))
            {
                // The text group stored with configid 1001 and vertical 0 appears in the page's
                // script data as a TextGroup unit with its id and name.
                Assert.Contains("\"units\":[{\"unitType\":\"TextGroup\",\"id\":7,\"name\":\"Labels\"", host.Render(new UnitsPage(), "/designer/unitsoverview.aspx?configid=1001&verticalid=0"));

                // The delete page takes the configuration id as a form field, so it is posted
                // instead of put in the URL.
                Assert.Contains("Configuration 'First' was deleted.", host.Render(new DeletePage(), "/designer/configurationdelete.aspx", "configurationid=1001"));
                Assert.Equal(0L, host.Scalar("SELECT count(*) FROM portal_config WHERE configid = 1001"));
                // The text group row goes along with its configuration.
                Assert.Equal(0L, host.Scalar("SELECT count(*) FROM portal_textgroup WHERE textgroupid = 7"));
            }
        }

        /// <summary>The verticals page deletes a legacy form of the configuration with its tabs.</summary>
        [Fact]
        public void VerticalsPageDeletesALegacyForm()
        {
            var data = "INSERT INTO portal_mask (maskid, maskname, configid, verticalid) VALUES (5, 'Start', 1, 1);" +
                "INSERT INTO portal_mask_tab (maskid, tabid) VALUES (5, 0);";
            using (var host = new DesignerHost(data, "<EnableAnonymousAccess/>"))
            {
                // Operations=Form,Del,5 names form 5 for deletion. Both the page's reply and the
                // emptied portal_mask row show that it went.
                Assert.Contains("OK - 5 deleted.", host.Render(new VerticalsPage(), "/designer/unitsverticaloverview.aspx?configid=1&verticalid=0&mode=Do&Operations=Form,Del,5"));
                Assert.Equal(0L, host.Scalar("SELECT count(*) FROM portal_mask WHERE maskid = 5"));
            }
        }

        /// <summary>The host starts from designer/settings.xml; its sample account signs in and opens the start page.</summary>
        [Fact]
        public void HostStartsFromTheDesignersSettings()
        {
            // FindRoot locates the repository folder, so the shipped sample.sql and settings.xml
            // are used as they are, with only the database and log redirected by the host.
            var designer = Path.Combine(FindRoot(), "designer");
            using (var host = new DesignerHost(File.ReadAllText(Path.Combine(designer, "sample.sql")), settingsTemplate: Path.Combine(designer, "settings.xml")))
            {
                // The login reply names the start page. The main page then renders as admin, so
                // the login's session carries into the next request.
                Assert.Contains("\"startPage\":\"~/designer/main.aspx\"", host.Send("/api/authentication/login", "{\"UserName\":\"admin\",\"Password\":\"designer\"}"));
                Assert.Contains("\"authenticatedUserName\":\"admin\"", host.Render(new MainPage(), "/designer/main.aspx?configid=1&verticalid=0"));
            }
        }

        /// <summary>
        /// Validation of a configuration runs over the base configuration's units and reports the issues of its own,
        /// and their CSV with the issues' texts.
        /// </summary>
        [Fact]
        public void ConfigurationIsValidatedAndItsIssuesExported()
        {
            // The single direct button added has only a name and zero flags, which validation
            // reports as issue M0044.
            using (var host = new DesignerHost("INSERT INTO portal_directbuttons (name, configid, verticalid, flags) VALUES ('Direct Export All', 1, 0, 0);", "<EnableAnonymousAccess/>"))
            {
                // Session access to configuration 1 and vertical 0 is opened first, and the
                // validate and export calls after it run against that configuration.
                host.Send("/api/session/access?configId=1&verticalId=0");
                Assert.Contains("\"issueId\":\"M0044\",\"unitType\":\"Button\"", host.Send("/api/validation/validate", "[]"));
                // The CSV export uses semicolons and quotes every field, and it carries the
                // issue's text after its id.
                Assert.Contains("\"Button\";\"Direct Export All\";\"\";\"\";\"Error\";\"M0044\";\"The export button has no action.\"", host.Send("/api/validation/export", "[]"));
            }
        }

        /// <summary>The comparison page lists the field control types that the base configuration holds.</summary>
        [Fact]
        public void ComparisonListsTheControlTypes()
        {
            using (var host = new DesignerHost("", "<EnableAnonymousAccess/>"))
            {
                // With no extra data, the listed control types come from the base configuration
                // alone.
                Assert.Contains("\"name\":\"List\"", host.Render(new ComparePage(), "/designer/compareconfigurations.aspx?configid=1&verticalid=0"));
            }
        }

        /// <summary>
        /// Started from designer/settings.xml (no vertical), the export holds the document groups that their pages made
        /// in vertical 0, with their documents.
        /// </summary>
        [Fact]
        public void ExportHoldsTheDocumentGroups()
        {
            var designer = Path.Combine(FindRoot(), "designer");
            using (var host = new DesignerHost(File.ReadAllText(Path.Combine(designer, "sample.sql")), settingsTemplate: Path.Combine(designer, "settings.xml")))
            {
                host.Send("/api/authentication/login", "{\"UserName\":\"admin\",\"Password\":\"designer\"}");
                // The two groups get ids 1 and 2 in the order they are added, and the next two
                // requests rely on those ids.
                host.Render(new DocumentGroupsPage(), "/designer/documentgroups.aspx?configid=1&verticalid=0&modus=Add&name=Letters&tableid=1");
                host.Render(new DocumentGroupsPage(), "/designer/documentgroups.aspx?configid=1&verticalid=0&modus=Add&name=Contracts&tableid=1");
                host.Render(new DocumentGroupPage(), "/designer/documentgroup.aspx?configid=1&verticalid=0", "docgroupid=1&formatinfo=a&formatname_a=Letter&fields_a=1&flags_a=0");
                host.Render(new DocumentGroupPage(), "/designer/documentgroup.aspx?configid=1&verticalid=0", "docgroupid=2&formatinfo=a&formatname_a=Contract&fields_a=1&flags_a=0");
                // The body is a JSON argument array holding configuration 1 and compress false, so
                // the export comes back as readable XML text.
                var export = host.Send("/api/configuration/export", "[1,{\"compress\":false}]");
                Assert.Contains("<DocumentGroup Id=\"2\" Name=\"Contracts\">", export);
                Assert.Contains("<Document Name=\"Contract\">", export);
                Assert.Contains("<DocumentGroup Id=\"1\" Name=\"Letters\">", export);
                Assert.Contains("<Document Name=\"Letter\">", export);
            }
        }

        /// <summary>
        /// Climbs from the test's base directory one folder at a time until designer/settings.xml
        /// is found. Trailing slashes are trimmed because GetDirectoryName of a path ending in one
        /// returns the same folder. At the root GetDirectoryName returns null, and a
        /// DirectoryNotFoundException is thrown.
        /// </summary>
        internal static string FindRoot()
        {
            var folder = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(folder, "designer", "settings.xml")))
            {
                folder = Path.GetDirectoryName(folder.TrimEnd('/')) ?? throw new DirectoryNotFoundException("designer/settings.xml");
            }
            return folder;
        }

        /// <summary>
        /// Writes NewConfigId, a colon and the configuration array, so tests read the new id as the
        /// prefix of the output.
        /// </summary>
        private sealed class CreatePage : ConfigurationCreate
        {
            protected override void Render(HtmlTextWriter writer)
            {
                Response.Write(NewConfigId + ":");
                WriteConfigArray();
            }
        }

        private sealed class UnitsPage : UnitsOverview
        {
            protected override void Render(HtmlTextWriter writer) => WriteScripts();
        }

        private sealed class VerticalsPage : UnitsVerticalOverview
        {
            protected override void Render(HtmlTextWriter writer) => WriteHtml();
        }

        private sealed class DeletePage : ConfigurationDelete
        {
            protected override void Render(HtmlTextWriter writer) => WriteHtml();
        }

        private sealed class ComparePage : CompareConfigurations
        {
            protected override void Render(HtmlTextWriter writer) => WriteScripts();
        }

        private sealed class DocumentGroupsPage : DocumentGroups
        {
            protected override void Render(HtmlTextWriter writer) => WriteHtml();
        }

        private sealed class DocumentGroupPage : DocumentGroup
        {
            protected override void Render(HtmlTextWriter writer) => WriteScripts();
        }

        private sealed class MainPage : Main
        {
            protected override void Render(HtmlTextWriter writer) => WriteScripts();
        }
    }
}
