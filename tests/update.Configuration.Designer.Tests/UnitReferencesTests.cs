/*
 * Saves units that refer to info areas, fields, other units and type lists, then checks that the
 * pages and channels reading those references find them. Each test seeds a DesignerHost, opens a
 * session for configuration 1 and vertical 0, and asserts on rendered text, channel replies or
 * Scalar queries. Several steps name fixed ids such as statid=1, wizardstep=1 or datasetid=2,
 * relying on the order in which the rows are made in the fresh database. The last test instead
 * loads the designer folder's sample.sql and settings.xml and logs in. The nested page classes cut
 * Render down to the writer whose output is asserted.
 */
using System.IO;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using update.Configuration.Designer.Pages;
using Xunit;

namespace update.Configuration.Designer.Tests
{
    /// <summary>
    /// Units that refer to other units, info areas, texts and the base configuration's type lists, saved and
    /// read back by their pages and channels on a database made from the shipped script.
    /// </summary>
    public class UnitReferencesTests
    {
        /// <summary>
        /// Seeds table 1 'Company' (og FI) and table 2 'Person' (og KP), with field 4 'Revenue' on
        /// table 2.
        /// </summary>
        private const string Tables = "INSERT INTO portal_table (tableid, verticalid, og, tablename, deleted) VALUES (1, 0, 'FI', 'Company', 0), (2, 0, 'KP', 'Person', 0);" +
            "INSERT INTO portal_field (tableid, fieldid, verticalid, uniquefieldid, fieldname, deleted) VALUES (2, 4, 0, 4, 'Revenue', 0);";

        /// <summary>An analysis over its table 0, the info area Person, is among the references of Person and of its field.</summary>
        [Fact]
        public void AnalysisIsReferencedByItsInfoArea()
        {
            using (var host = new DesignerHost(Tables, "<EnableAnonymousAccess/>"))
            {
                host.Send("/api/session/access?configId=1&verticalId=0");
                // The new analysis Sales is the first row, so the post below addresses it as
                // statid 1.
                host.Render(new AnalysesPage(), "/designer/analyses.aspx?mode=New&name=Sales&AddStatMode=0");
                // table_0=2;0 puts table 2 into the analysis, and fieldids=4 with fielddef_4 adds
                // field 4 to it.
                host.Render(new AnalysisPage(), "/designer/analysis.aspx", "statid=1&selType=bar&tabledefs=1&table_0=2;0&fieldids=4&fielddef_4=0;4;4&ExtraValueCount=0&DefaultValueCount=0");
                // In Table mode the reference to table 2 has role InfoArea.
                Assert.Contains("\"refs\":[{\"unittype\":\"Analysis\",\"role\":\"InfoArea\",\"name\":\"Sales\"", host.Render(new ReferencesPage(), "/designer/datamodelreferences.aspx?Mode=Table&tableid=2"));
                // In Field mode, field 4 of table 2 lists the same analysis with role Field.
                Assert.Contains("\"refs\":[{\"unittype\":\"Analysis\",\"role\":\"Field\",\"name\":\"Sales\"", host.Render(new ReferencesPage(), "/designer/datamodelreferences.aspx?Mode=Field&tableid=2&fieldid=4"));
            }
        }

        /// <summary>A data set's link to another data set keeps that data set's name.</summary>
        [Fact]
        public void OfflineDataSetLinkKeepsItsName()
        {
            using (var host = new DesignerHost(Tables, "<EnableAnonymousAccess/>"))
            {
                host.Send("/api/session/access?configId=1&verticalId=0");
                host.Render(new OfflineDataSetsPage(), "/designer/offlinedatasets.aspx?mode=CreateNew&tableid=1&name=Companies");
                // Persons is made second, which is why the update and read below use id 2.
                host.Render(new OfflineDataSetsPage(), "/designer/offlinedatasets.aspx?mode=CreateNew&tableid=2&name=Persons");
                // LinkCount=1 tells the page to read one set of Link…0 fields: the target name
                // Companies, link id -1 and filter Big.
                host.Render(new OfflineDataSetsPage(), "/designer/offlinedatasets.aspx", "mode=Update&datasetid=2&FilterCount=0&LinkCount=1&LinkName0=Companies&LinkLinkId0=-1&LinkFilter0=Big");
                // Each link is read back as a name, link id and filter triple.
                Assert.Contains("\"links\":[[\"Companies\",-1,\"Big\"]]", host.Render(new OfflineDataSetsPage(), "/designer/offlinedatasets.aspx?mode=Edit&id=2"));
            }
        }

        /// <summary>A condition added to a wizard step takes its page call.</summary>
        [Fact]
        public void WizardConditionTakesAPageCall()
        {
            using (var host = new DesignerHost("", "<EnableAnonymousAccess/>"))
            {
                host.Send("/api/session/access?configId=1&verticalId=0");
                // The template OpenRecord must exist before the page call below names it. The body
                // is an array of the template and -1.
                host.Send("/api/action-template/create", "[{\"Name\":\"OpenRecord\",\"ConfigId\":1,\"VerticalId\":0,\"Target\":\"OpenRecord\"},-1]");
                host.Render(new WizardStepPage(), "/designer/wizardstep.aspx?mode=Create&name=Welcome");
                // Adds a condition to step 1, the Welcome step just made.
                host.Render(new WizardStepPage(), "/designer/wizardstep.aspx?mode=addCond&wizardstep=1");
                // The call page posts type WizardCondition with page name OpenRecord.
                host.Render(new CallPage(), "/designer/callpage.aspx", "type=WizardCondition&callid=1;1&refid=0&argumentnames=&callflags=0&pagename=OpenRecord");
                // The page reference is found through the condition's refid, proving the call was
                // tied to the condition.
                Assert.Equal("OpenRecord", host.Scalar("SELECT pagename FROM portal_pageref r JOIN portal_wizardcondition c ON c.refid = r.refid"));
            }
        }

        /// <summary>
        /// An action template keeps its group; its page offers the argument types and flags of the base
        /// configuration, and a process ask shows its items of the base configuration's item types.
        /// </summary>
        [Fact]
        public void ActionTemplateAndProcessAskReadTheirGroupsAndTypes()
        {
            using (var host = new DesignerHost("", "<EnableAnonymousAccess/>"))
            {
                host.Send("/api/session/access?configId=1&verticalId=0");
                host.Send("/api/action-template/create", "[{\"Name\":\"OpenRecord\",\"ConfigId\":1,\"VerticalId\":0,\"Target\":\"OpenRecord\"},-1]");
                // The save sets groupName Records and flags 5 on template 1.
                host.Send("/api/action-template/save", "[{\"id\":1,\"name\":\"OpenRecord\",\"configId\":1,\"verticalId\":0,\"groupName\":\"Records\",\"flags\":5,\"target\":\"OpenRecord\"},[],null]");
                var template = host.Render(new ActionTemplatePage(), "/designer/actiontemplate.aspx?id=1");
                Assert.Contains("\"groupName\":\"Records\"", template);
                // The argument types come from the base configuration, and the first has the
                // description Value.
                Assert.Contains("\"argumentTypes\":[{\"description\":\"Value\"", template);
                Assert.Contains("\"id\":131072}]", template);

                host.Send("/api/process-ask/create", "[{\"Name\":\"AskCity\",\"ConfigId\":1,\"VerticalId\":0}]");
                // The item has itemType 3, maxRows 5 and parameters FI.
                host.Send("/api/process-ask/save", "[{\"id\":1,\"name\":\"AskCity\",\"configId\":1,\"verticalId\":0,\"items\":[{\"processAskId\":1,\"itemType\":3,\"maxRows\":5,\"parameters\":\"FI\",\"textGroupId\":-1,\"textId\":-1,\"processId\":-1,\"actionId\":-1}]},null,null]");
                // The read gives the saved item an item id of 1.
                Assert.Contains("\"items\":[{\"processAskId\":1,\"processAskItemId\":1,\"itemType\":3,\"maxRows\":5", host.Send("/api/process-ask/read-by-id", "[1]"));
            }
        }

        /// <summary>The graph of a process whose phase has a text is drawn.</summary>
        [Fact]
        public void ProcessGraphShowsAProcessWithAText()
        {
            using (var host = new DesignerHost("INSERT INTO portal_textgroup (textgroupid, name, configid, verticalid) VALUES (3, 'Labels', 1, 0);", "<EnableAnonymousAccess/>"))
            {
                host.Send("/api/session/access?configId=1&verticalId=0");
                // A text is made in group 3 before the process. The phase saved below refers to
                // group 3 with text id 0.
                host.Render(new TextCreatePage(), "/designer/textcreate.aspx", "textgroupid=3&groupname=Labels&nr=-1&text=Start&meaning=phase");
                host.Send("/api/process/create", "[{\"Name\":\"Onboarding\",\"ConfigId\":1,\"VerticalId\":0},-1]");
                host.Send("/api/process/save", "[{\"id\":1,\"name\":\"Onboarding\",\"configId\":1,\"verticalId\":0,\"helpTextGroupId\":-1,\"helpTextId\":-1},[],[{\"itemType\":\"phase\",\"name\":\"Start\",\"nr\":1,\"processId\":1,\"textGroupId\":3,\"textId\":0,\"parentNr\":-1,\"actionId\":-1}],null]");
                // The graph reply begins with a vertex whose id is v1.
                Assert.StartsWith("{\"vertices\":[{\"id\":\"v1\"", host.Send("/api/process/get-process-graph", "[\"Onboarding\"]"));
            }
        }

        /// <summary>Started from designer/settings.xml, a form made by the forms channel is saved by the form channel.</summary>
        [Fact]
        public void FormIsSavedWithTheDesignersSettings()
        {
            // The designer folder lies under the root returned by
            // ConfigurationPagesTests.FindRoot.
            var designer = Path.Combine(ConfigurationPagesTests.FindRoot(), "designer");
            // Seeds with the whole of sample.sql and uses settings.xml as the template. With no
            // anonymous-access fragment, the login below is needed.
            using (var host = new DesignerHost(File.ReadAllText(Path.Combine(designer, "sample.sql")), settingsTemplate: Path.Combine(designer, "settings.xml")))
            {
                // Logging in must come before the session request.
                host.Send("/api/authentication/login", "{\"UserName\":\"admin\",\"Password\":\"designer\"}");
                host.Send("/api/session/access?configId=1&verticalId=0");
                // The create body here is an array: the form, then -1.
                host.Send("/api/forms/create-from", "[{\"Name\":\"Start\",\"ConfigId\":1,\"VerticalId\":0},-1]");
                host.Send("/api/form/save", "[{\"unitId\":1,\"name\":\"Start\",\"items\":[{\"itemId\":\"title\",\"type\":\"Label\"}]}]");
                // The query skips form items whose item_name is empty, leaving the saved title.
                Assert.Equal("title", host.Scalar("SELECT item_name FROM portal_form_item WHERE form_id = 1 AND item_name <> ''"));
            }
        }

        private sealed class AnalysesPage : Analyses
        {
            protected override void Render(HtmlTextWriter writer) => WriteHtml();
        }

        private sealed class AnalysisPage : Analysis
        {
            protected override void Render(HtmlTextWriter writer) => WriteScripts();
        }

        private sealed class ReferencesPage : DataModelReferences
        {
            protected override void Render(HtmlTextWriter writer) => WriteScripts();
        }

        private sealed class OfflineDataSetsPage : OfflineDataSets
        {
            protected override void Render(HtmlTextWriter writer) => WriteScripts();
        }

        /// <summary>
        /// Here the three panels stay visible and Render writes nothing. Only what the requests
        /// store is checked.
        /// </summary>
        private sealed class WizardStepPage : WizardStep
        {
            protected override void OnInit(System.EventArgs e)
            {
                Controls.Add(new HtmlGenericControl("div") { ID = "errorPanel" });
                Controls.Add(new HtmlGenericControl("div") { ID = "deletedPanel" });
                Controls.Add(new HtmlGenericControl("div") { ID = "wizardStepPanel" });
                base.OnInit(e);
            }

            protected override void Render(HtmlTextWriter writer) { }
        }

        /// <summary>
        /// The class shares its base's name, so the base is qualified with Pages.
        /// </summary>
        private sealed class CallPage : Pages.CallPage
        {
            protected override void Render(HtmlTextWriter writer) => WriteScripts();
        }

        private sealed class ActionTemplatePage : ActionTemplate
        {
            protected override void Render(HtmlTextWriter writer) => WriteScripts();
        }

        private sealed class TextCreatePage : TextCreate
        {
            protected override void Render(HtmlTextWriter writer) => WriteScripts();
        }
    }
}
