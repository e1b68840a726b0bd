using System.Web.UI;
using System.Web.UI.HtmlControls;
using update.Configuration.Designer.Pages;
using Xunit;

namespace update.Configuration.Designer.Tests
{
    /// <summary>The designer's editing screens, one per group, saved and read back as their markup renders them.</summary>
    public class EditingPagesTests
    {
        /// <summary>A text group is made, its description saved and read back; a second group of that name is refused.</summary>
        [Fact]
        public void TextGroupIsSavedAndItsNameTakenOnce()
        {
            using (var host = new DesignerHost("", "<EnableAnonymousAccess/>"))
            {
                host.Send("/api/session/access?configId=1&verticalId=0");
                Assert.Contains("Textgroup was successfully saved!", host.Render(new TextGroupPage(), "/designer/textgroupproperties.aspx", "Mode=New&textgroupid=-1&groupname=Labels&description=first"));
                var id = host.Scalar("SELECT textgroupid FROM portal_textgroup WHERE name = 'Labels' AND configid = 1");
                host.Render(new TextGroupPage(), "/designer/textgroupproperties.aspx", "Mode=Edit&textgroupid=" + id + "&description=second");
                Assert.Contains(">second</textarea>", host.Render(new TextGroupPage(), "/designer/textgroupproperties.aspx?Mode=Edit&textgroupid=" + id));
                Assert.Contains("Textgroup already exists:", host.Render(new TextGroupPage(), "/designer/textgroupproperties.aspx", "Mode=New&textgroupid=-1&groupname=Labels"));
            }
        }

        /// <summary>A catalog value and a field label of the data model are saved and read back.</summary>
        [Fact]
        public void CatalogValueAndFieldLabelAreSaved()
        {
            var data = "INSERT INTO portal_catalog (katnr, verticalid, parentkatnr, syncmode) VALUES (5, 0, -1, 0);" +
                "INSERT INTO portal_catalog_value (catvalid, katnr, verticalid, defaulttext, mandnr, code) VALUES (40, 5, 0, 'Red', 0, 1);" +
                "INSERT INTO portal_table (tableid, verticalid, og, tablename, deleted) VALUES (1, 0, 'FI', 'Company', 0);" +
                "INSERT INTO portal_field (tableid, fieldid, verticalid, uniquefieldid, fieldname, deleted) VALUES (1, 2, 0, 2, 'Name', 0);";
            using (var host = new DesignerHost(data, "<EnableAnonymousAccess/>"))
            {
                host.Send("/api/session/access?configId=1&verticalId=0");
                Assert.Contains("aCatalogs[5].values=1;", host.Render(new CatalogsPage(), "/designer/catalogs.aspx"));
                host.Render(new CatalogsPage(), "/designer/catalogs.aspx", "KatNr=5&catvalids=40&sel_0=edit&defaulttext_0=Crimson&displaytext_0=Dark+red&tenantno_0=0&extkey_0=RED");
                Assert.Contains("aCatVals[0]={catvalid:40, text:\"Crimson\", tenant:0, parentcatvalid:-1, code:1, displaytext: \"Dark red\", extkey: \"RED\"}", host.Render(new CatalogsPage(), "/designer/catalogs.aspx?KatNr=5"));

                host.Render(new FieldLabelsPage(), "/designer/fieldlabels.aspx", "tableid=1&alltexts=2&text_2=2;3;4");
                Assert.Contains("aFieldDefs[0] = {fieldid: 2, configid: 1, ConfigName: \"Custom\", textgroupid:3, textid:4", host.Render(new FieldLabelsPage(), "/designer/fieldlabels.aspx?tableid=1"));
            }
        }

        /// <summary>A form made through the forms channel is read back by the form page.</summary>
        [Fact]
        public void FormPageReadsTheSavedForm()
        {
            using (var host = new DesignerHost("", "<EnableAnonymousAccess/>"))
            {
                host.Send("/api/session/access?configId=1&verticalId=0");
                host.Send("/api/forms/create-from", "{\"form\":{\"Name\":\"Start\",\"ConfigId\":1,\"VerticalId\":0},\"copyFromId\":-1}");
                var id = host.Scalar("SELECT form_id FROM portal_form WHERE form_name = 'Start'");
                Assert.Contains("var response = {\"formName\":\"Start\",\"verticalId\":0,\"form\":{\"unitId\":" + id + ",\"name\":\"Start\"}}", host.Render(new FormPage(), "/designer/form.aspx?id=" + id));
            }
        }

        /// <summary>
        /// A wizard step is made by its page, its description saved by the step editor and read
        /// back; an unknown step name shows the page's message.
        /// </summary>
        [Fact]
        public void WizardStepIsCreatedEditedAndAnUnknownOneReported()
        {
            using (var host = new DesignerHost("", "<EnableAnonymousAccess/>"))
            {
                host.Send("/api/session/access?configId=1&verticalId=0");
                host.Render(new WizardStepPage(), "/designer/wizardstep.aspx?mode=Create&name=Welcome");
                var id = host.Scalar("SELECT wizardstepid FROM portal_wizardstep WHERE name = 'Welcome' AND configid = 1");
                host.Render(new WizardStepEditPage(), "/designer/wizardstepedit.aspx", "mode=editstep&wizardstep=" + id + "&stepname=Welcome&description=Greets+the+user&inputarguments=0&outputarguments=-1");
                Assert.Contains("Greets the user", host.Render(new WizardStepPage(), "/designer/wizardstep.aspx?id=" + id));
                Assert.Contains("Wizard-Step 'Nope' does not exist.", host.Render(new WizardStepPage(), "/designer/wizardstep.aspx?name=Nope"));
            }
        }

        private sealed class TextGroupPage : TextGroupProperties
        {
            protected override void Render(HtmlTextWriter writer) => WriteHtml();
        }

        private sealed class CatalogsPage : Catalogs
        {
            protected override void Render(HtmlTextWriter writer) => WriteScripts();
        }

        private sealed class FieldLabelsPage : FieldLabels
        {
            protected override void Render(HtmlTextWriter writer) => WriteScript();
        }

        private sealed class FormPage : Form
        {
            protected override void Render(HtmlTextWriter writer) => WriteScript();
        }

        private sealed class WizardStepEditPage : WizardStepEdit
        {
            protected override void Render(HtmlTextWriter writer) => WriteHtml();
        }

        /// <summary>The panels of the page's markup, and what they show.</summary>
        private sealed class WizardStepPage : WizardStep
        {
            protected override void OnInit(System.EventArgs e)
            {
                var error = new HtmlGenericControl("div") { ID = "errorPanel" };
                error.Controls.Add(new HtmlGenericControl("div"));
                Controls.Add(error);
                Controls.Add(new HtmlGenericControl("div") { ID = "deletedPanel", Visible = false });
                Controls.Add(new HtmlGenericControl("div") { ID = "wizardStepPanel", Visible = false });
                base.OnInit(e);
            }

            protected override void Render(HtmlTextWriter writer)
            {
                var error = (HtmlGenericControl)Controls[0];
                if (error.Visible)
                    Response.Write(((HtmlGenericControl)error.Controls[0]).InnerHtml);
                if (Controls[2].Visible)
                    WriteHeaderHtml();
            }
        }
    }
}
