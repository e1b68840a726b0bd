/*
 * Drives the designer's editing pages and JSON channels end to end against a seeded database. Each
 * test builds a DesignerHost from seed rows plus an anonymous-access setting, opens a session on
 * configuration 1 and vertical 0, and then works through pages or channels. Most tests make a
 * unit, save it, and check the rendered output or a row read back with Scalar. Render with only a
 * URL acts as a GET, and a third argument carries a posted form body. The nested page classes
 * replace each page's markup rendering with direct calls to its own writer methods, so the
 * assertions match exact fragments of that output.
 */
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
            // An empty seed string starts from the host's base data alone. The anonymous-access
            // setting lets the session request succeed without a login, which SignInTests shows is
            // refused when that setting is missing or "false".
            using (var host = new DesignerHost("", "<EnableAnonymousAccess/>"))
            {
                // Opening the session first gives every later page and channel its configuration
                // and vertical. The ids queried below are therefore filtered on configid 1.
                host.Send("/api/session/access?configId=1&verticalId=0");
                // With Mode=New the id -1 stands for a group not yet stored. The page stores it
                // and assigns the real id, which the next line reads back rather than guessing.
                Assert.Contains("Textgroup was successfully saved!", host.Render(new TextGroupPage(), "/designer/textgroupproperties.aspx", "Mode=New&textgroupid=-1&groupname=Labels&description=first"));
                var id = host.Scalar("SELECT textgroupid FROM portal_textgroup WHERE name = 'Labels' AND configid = 1");
                // This posted edit carries no groupname, only the id and a new description. The
                // GET that follows shows whether the stored row was updated in place.
                host.Render(new TextGroupPage(), "/designer/textgroupproperties.aspx", "Mode=Edit&textgroupid=" + id + "&description=second");
                Assert.Contains(">second</textarea>", host.Render(new TextGroupPage(), "/designer/textgroupproperties.aspx?Mode=Edit&textgroupid=" + id));
                // Reusing the name "Labels" in New mode within the same configuration must be
                // refused, even though the earlier row was edited since.
                Assert.Contains("Textgroup already exists:", host.Render(new TextGroupPage(), "/designer/textgroupproperties.aspx", "Mode=New&textgroupid=-1&groupname=Labels"));
            }
        }

        /// <summary>A catalog value and a field label of the data model are saved and read back.</summary>
        [Fact]
        public void CatalogValueAndFieldLabelAreSaved()
        {
            // Catalog 5 starts with one value (40, 'Red', code 1). Table 1 is 'Company' in area
            // 'FI', with field 2 'Name'. The later assertions trace these rows.
            var data = "INSERT INTO portal_catalog (katnr, verticalid, parentkatnr, syncmode) VALUES (5, 0, -1, 0);" +
                "INSERT INTO portal_catalog_value (catvalid, katnr, verticalid, defaulttext, mandnr, code) VALUES (40, 5, 0, 'Red', 0, 1);" +
                "INSERT INTO portal_table (tableid, verticalid, og, tablename, deleted) VALUES (1, 0, 'FI', 'Company', 0);" +
                "INSERT INTO portal_field (tableid, fieldid, verticalid, uniquefieldid, fieldname, deleted) VALUES (1, 2, 0, 2, 'Name', 0);";
            using (var host = new DesignerHost(data, "<EnableAnonymousAccess/>"))
            {
                host.Send("/api/session/access?configId=1&verticalId=0");
                // With no KatNr, the page lists the catalogs, and catalog 5 reports the single
                // seeded value as values=1.
                Assert.Contains("aCatalogs[5].values=1;", host.Render(new CatalogsPage(), "/designer/catalogs.aspx"));
                // Row 0 of the posted grid is marked sel_0=edit for catvalid 40, so the suffixed
                // fields replace its texts. Form encoding turns "Dark+red" into "Dark red", which
                // is what the read-back line expects.
                host.Render(new CatalogsPage(), "/designer/catalogs.aspx", "KatNr=5&catvalids=40&sel_0=edit&defaulttext_0=Crimson&displaytext_0=Dark+red&tenantno_0=0&extkey_0=RED");
                // The code 1 and parentcatvalid -1 are not posted, so they come unchanged from the
                // seeded value row.
                Assert.Contains("aCatVals[0]={catvalid:40, text:\"Crimson\", tenant:0, parentcatvalid:-1, code:1, displaytext: \"Dark red\", extkey: \"RED\"}", host.Render(new CatalogsPage(), "/designer/catalogs.aspx?KatNr=5"));

                // The value "2;3;4" of text_2 is split into field 2, text group 3 and text 4. The
                // read-back line shows those three numbers for fieldid 2.
                host.Render(new FieldLabelsPage(), "/designer/fieldlabels.aspx", "tableid=1&alltexts=2&text_2=2;3;4");
                Assert.Contains("aFieldDefs[0] = {fieldid: 2, configid: 1, ConfigName: \"Custom\", textgroupid:3, textid:4", host.Render(new FieldLabelsPage(), "/designer/fieldlabels.aspx?tableid=1"));
            }
        }

        /// <summary>A catalog is deleted by the POST of its page, not by a GET of the page with the delete mode.</summary>
        [Fact]
        public void CatalogIsDeletedByAPostOnly()
        {
            // Catalog 5 is seeded with no values, so the deleting POST below can send an empty
            // catvalids list.
            using (var host = new DesignerHost("INSERT INTO portal_catalog (katnr, verticalid, parentkatnr, syncmode) VALUES (5, 0, -1, 0);", "<EnableAnonymousAccess/>"))
            {
                host.Send("/api/session/access?configId=1&verticalId=0");
                // A GET that names the delete mode must leave the catalog in place.
                host.Render(new CatalogsPage(), "/designer/catalogs.aspx?KatNr=5&Mode=DeleteCatalog");
                // The expected value is written as a long because count(*) returns a 64-bit
                // integer here, and Assert.Equal compares the boxed types.
                Assert.Equal(1L, host.Scalar("SELECT count(*) FROM portal_catalog WHERE katnr = 5"));
                // The same mode sent as a posted body does remove the row.
                host.Render(new CatalogsPage(), "/designer/catalogs.aspx", "KatNr=5&catvalids=&Mode=DeleteCatalog");
                Assert.Equal(0L, host.Scalar("SELECT count(*) FROM portal_catalog WHERE katnr = 5"));
            }
        }

        /// <summary>A form made through the forms channel is read back by the form page.</summary>
        [Fact]
        public void FormPageReadsTheSavedForm()
        {
            using (var host = new DesignerHost("", "<EnableAnonymousAccess/>"))
            {
                host.Send("/api/session/access?configId=1&verticalId=0");
                // A copyFromId of -1 asks the channel for a new form without copying another one.
                host.Send("/api/forms/create-from", "{\"form\":{\"Name\":\"Start\",\"ConfigId\":1,\"VerticalId\":0},\"copyFromId\":-1}");
                var id = host.Scalar("SELECT form_id FROM portal_form WHERE form_name = 'Start'");
                // The page embeds its model as a JSON literal whose unitId equals the database id
                // just read.
                Assert.Contains("var response = {\"formName\":\"Start\",\"verticalId\":0,\"form\":{\"unitId\":" + id + ",\"name\":\"Start\"}}", host.Render(new FormPage(), "/designer/form.aspx?id=" + id));
            }
        }

        /// <summary>
        /// A wizard step is made by its page, its description saved by the step editor and read
        /// back; an unknown step name shows the page's message. The step editor offers Submit for
        /// a new step and shows an event's saved caption.
        /// </summary>
        [Fact]
        public void WizardStepIsCreatedEditedAndAnUnknownOneReported()
        {
            using (var host = new DesignerHost("", "<EnableAnonymousAccess/>"))
            {
                host.Send("/api/session/access?configId=1&verticalId=0");
                // The step is made by a GET in Create mode, and the id is then looked up by name
                // and configuration.
                host.Render(new WizardStepPage(), "/designer/wizardstep.aspx?mode=Create&name=Welcome");
                var id = host.Scalar("SELECT wizardstepid FROM portal_wizardstep WHERE name = 'Welcome' AND configid = 1");
                // An outputarguments value of -1 is posted next to inputarguments 0, and the
                // step's description is saved by this edit.
                host.Render(new WizardStepEditPage(), "/designer/wizardstepedit.aspx", "mode=editstep&wizardstep=" + id + "&stepname=Welcome&description=Greets+the+user&inputarguments=0&outputarguments=-1");
                Assert.Contains("Greets the user", host.Render(new WizardStepPage(), "/designer/wizardstep.aspx?id=" + id));
                // A name with no stored step makes the page fill the error panel, whose text the
                // test subclass writes out.
                Assert.Contains("Wizard-Step 'Nope' does not exist.", host.Render(new WizardStepPage(), "/designer/wizardstep.aspx?name=Nope"));
                Assert.Contains("id='btnSubmit'", host.Render(new WizardStepEditPage(), "/designer/wizardstepedit.aspx?mode=addstep"));
                // The event number 1 is added by a GET in addevent mode, before the posted
                // editevent below can set its return caption.
                host.Render(new WizardStepEditPage(), "/designer/wizardstepedit.aspx?mode=addevent&eventnr=1&wizardstep=" + id);
                host.Render(new WizardStepEditPage(), "/designer/wizardstepedit.aspx", "mode=editevent&eventnr=1&wizardstep=" + id + "&eventreturn=Companies&eventflag=1");
                // Reading the event back shows the saved caption as an input value.
                Assert.Contains("value='Companies'", host.Render(new WizardStepEditPage(), "/designer/wizardstepedit.aspx?mode=editevent&eventnr=1&wizardstep=" + id));
            }
        }

        /// <summary>
        /// A text is added to a group by its page, its English text saved through the text channel
        /// and both read back by the text editor.
        /// </summary>
        [Fact]
        public void TextIsAddedAndItsTranslationReadBack()
        {
            // Text group 3 'Labels' in configuration 1 must exist before a text can be added to
            // it.
            using (var host = new DesignerHost("INSERT INTO portal_textgroup (textgroupid, name, configid, verticalid) VALUES (3, 'Labels', 1, 0);", "<EnableAnonymousAccess/>"))
            {
                host.Send("/api/session/access?configId=1&verticalId=0");
                // nr=-1 marks a new text. Its id is assigned on save and found again by its
                // default text.
                var created = host.Render(new TextCreatePage(), "/designer/textcreate.aspx", "textgroupid=3&groupname=Labels&nr=-1&text=Hello&meaning=greeting");
                var id = host.Scalar("SELECT textid FROM portal_text WHERE default_text = 'Hello'");
                // The script carries the new text's address as a query fragment that joins the
                // group id and the new text id.
                Assert.Contains("var param=\"&textgroupid=3&id=" + id + "\";", created);
                host.Send("/api/text/update-language-text", "{\"textId\":" + id + ",\"langId\":1,\"text\":\"Hi there\"}");
                var edit = host.Render(new TextEditPage(), "/designer/textedit.aspx?textid=" + id + "&langid=1&lang=English");
                // The default text and its meaning come out in one run, with the caption div
                // placed between them.
                Assert.Contains(">Hello</textarea><div class='u8-label-caption'>Info</div>greeting", edit);
                // The translation is written last because TextEditPage calls WriteText after
                // WriteDefault.
                Assert.EndsWith("Hi there", edit);
            }
        }

        /// <summary>A special header made through the header channel is saved by its page and read back.</summary>
        [Fact]
        public void HeaderIsSavedAndReadBack()
        {
            using (var host = new DesignerHost("", "<EnableAnonymousAccess/>"))
            {
                host.Send("/api/session/access?configId=1&verticalId=0");
                // The header group and header type ids of -1 make a header without a group or
                // type. It is found again by name in portal_header_special.
                host.Send("/api/header/create", "{\"name\":\"Start\",\"headerGroupId\":-1,\"headerTypeId\":-1}");
                var id = host.Scalar("SELECT headerid FROM portal_header_special WHERE headername = 'Start'");
                host.Render(new HeaderPage(), "/designer/header.aspx", "headerid=" + id + "&headergroupid=-1&headertypeid=-1&headername=Start&displaytype=4&description=The+start+header&textgroupid=-1&textid=-1");
                var page = host.Render(new HeaderPage(), "/designer/header.aspx?id=" + id);
                Assert.Contains("editable = true;", page);
                Assert.Contains("var description = \"The start header\";", page);
                // No field named buttonwithtexts was posted, so its checked state comes from the
                // values saved by the earlier post.
                Assert.Contains("<input type='checkbox' name='buttonwithtexts' id='buttonwithtexts' checked='checked' />", page);
            }
        }

        /// <summary>A save whose form leaves the text ids empty keeps the header's text.</summary>
        [Fact]
        public void HeaderSaveWithoutTextIdsKeepsTheHeadersText()
        {
            using (var host = new DesignerHost("", "<EnableAnonymousAccess/>"))
            {
                host.Send("/api/session/access?configId=1&verticalId=0");
                host.Send("/api/header/create", "{\"name\":\"Start\",\"headerGroupId\":-1,\"headerTypeId\":-1}");
                var id = host.Scalar("SELECT headerid FROM portal_header_special WHERE headername = 'Start'");
                // The first save sets text group 3 and text 4, which gives the baseline the empty
                // save must keep.
                host.Render(new HeaderPage(), "/designer/header.aspx", "headerid=" + id + "&headergroupid=-1&headertypeid=-1&headername=Start&displaytype=4&textgroupid=3&textid=4");
                host.Render(new HeaderPage(), "/designer/header.aspx", "headerid=" + id + "&headergroupid=-1&headertypeid=-1&headername=Start&displaytype=4&textgroupid=&textid=");
                // The row is read from portal_header, not the special-header table. The ||
                // operator joins both ids into one string, so 3 and 4 read back as "3/4".
                Assert.Equal("3/4", host.Scalar("SELECT textgroupid || '/' || textid FROM portal_header WHERE headerid = " + id));
            }
        }

        /// <summary>A field group's page opens with the field controls of its info area that it could copy.</summary>
        [Fact]
        public void FieldGroupPageOpens()
        {
            // Group 4 has info area 0 on table 1 and one field control in configuration 1. That
            // control is what the page should offer to copy.
            var data = "INSERT INTO portal_fieldgroup (groupid, name, configid, verticalid) VALUES (4, 'Company', 1, 0);" +
                "INSERT INTO portal_fieldgroup_info (groupid, infoid, tableid) VALUES (4, 0, 1);" +
                "INSERT INTO portal_fieldgroup_control (groupid, infoid, controlid, configid) VALUES (4, 0, 1, 1);";
            using (var host = new DesignerHost(data, "<EnableAnonymousAccess/>"))
            {
                host.Send("/api/session/access?configId=1&verticalId=0");
                // "[{" requires the copy list to hold at least one entry, not just to be present.
                Assert.Contains("\"fieldControlsToCopy\":[{", host.Render(new FieldGroupPage(), "/designer/fieldgroup.aspx?id=4"));
            }
        }

        /// <summary>The web configuration page posts back how many parameters it shows; a value saved there is stored.</summary>
        [Fact]
        public void WebConfigurationValueIsSavedByItsPage()
        {
            // The type row has every has-flag at 0, and 'Timeout' is the only parameter in
            // configuration 1. So the page shows one parameter, and the hidden count is 1.
            var data = "INSERT INTO portal_webconfig_type (webconfigtypeid, name, hasconfigid, hasverticalid, hasoptions) VALUES (1, 'Character', 0, 0, 0);" +
                "INSERT INTO portal_webconfig (name, configid, verticalid, webconfigtypeid, textgroupid, textid) VALUES ('Timeout', 1, 0, 1, -1, -1);";
            using (var host = new DesignerHost(data, "<EnableAnonymousAccess/>"))
            {
                host.Send("/api/session/access?configId=1&verticalId=0");
                Assert.Contains("<input type='hidden' name='parametercount' value='1' />", host.Render(new WebConfigParametersPage(), "/designer/webconfigparameters.aspx"));
                // The numbered fields run from 1 up to parametercount, so parameter_1, inherit_1
                // and value_1 describe the single parameter. The value 60 is then stored as text.
                host.Render(new WebConfigParametersPage(), "/designer/webconfigparameters.aspx", "parametercount=1&layoutname=&parameter_1=Timeout&inherit_1=on&value_1=60");
                Assert.Equal("60", host.Scalar("SELECT textvalue FROM portal_webconfig_value WHERE name = 'Timeout' AND configid = 1"));
            }
        }

        /// <summary>A web configuration layout's tabs are saved by its page; a save that fails keeps the saved tabs.</summary>
        [Fact]
        public void WebConfigurationLayoutIsSavedAndAFailedSaveKeepsItsTabs()
        {
            // Only one layout row is seeded, so the posts below address it as webconfiglayoutid 1.
            using (var host = new DesignerHost("INSERT INTO portal_webconfig_layout (verticalid, configid, name) VALUES (0, 1, 'Layout');", "<EnableAnonymousAccess/>"))
            {
                host.Send("/api/session/access?configId=1&verticalId=0");
                // Tab "a" gets text 1;0 and one entry "x" holding parameter Timeout. The entry is
                // stored under the layout by its parameter name.
                host.Render(new WebConfigLayoutPage(), "/designer/webconfiglayout.aspx", "webconfiglayoutid=1&name=Layout&tabids=a&tabtext_a=1;0&tab_a=x&param_a_x=Timeout");
                Assert.Equal("Timeout", host.Scalar("SELECT name FROM portal_webconfig_tabentry WHERE webconfiglayoutid = 1"));
                // The tab text has no text id.
                Assert.ThrowsAny<System.Exception>(() => host.Render(new WebConfigLayoutPage(), "/designer/webconfiglayout.aspx", "webconfiglayoutid=1&name=Layout&tabids=a&tabtext_a=1"));
                // The save that threw must not have removed the tab entry stored by the first
                // save.
                Assert.Equal("Timeout", host.Scalar("SELECT name FROM portal_webconfig_tabentry WHERE webconfiglayoutid = 1"));
            }
        }

        /// <summary>A search-and-list definition is made by its page, its filter and description saved and read back.</summary>
        [Fact]
        public void SearchAndListIsSavedAndReadBack()
        {
            // Table 1 from CompanyTable is the table the new definition is made for.
            using (var host = new DesignerHost(CompanyTable, "<EnableAnonymousAccess/>"))
            {
                host.Send("/api/session/access?configId=1&verticalId=0");
                // The definition is created by a GET in New mode with its name and table. The id
                // is found again by name.
                host.Render(new SearchAndListPage(), "/designer/searchandlist.aspx?mode=New&name=Companies&tableid=1");
                var id = host.Scalar("SELECT searchandlistid FROM portal_searchandlist WHERE name = 'Companies'");
                host.Render(new SearchAndListPage(), "/designer/searchandlist.aspx", "searchandlistid=" + id + "&fieldgroupname=FI&headergroupname=FI&filtername=Active&description=All+companies");
                var page = host.Render(new SearchAndListPage(), "/designer/searchandlist.aspx?id=" + id);
                Assert.Contains("var description = \"All companies\";", page);
                // The heading joins the seeded table name and its area, so 'Company' and 'FI'
                // render as "Company (FI)".
                Assert.Contains("<strong>Company (FI)</strong>", page);
                Assert.Contains("<input type='hidden' name='filtername' value='Active' />", page);
            }
        }

        /// <summary>A menu made and saved through the menu channel is read back by the menu editor.</summary>
        [Fact]
        public void MenuIsSavedAndReadBack()
        {
            using (var host = new DesignerHost("", "<EnableAnonymousAccess/>"))
            {
                host.Send("/api/session/access?configId=1&verticalId=0");
                // Type "context" is passed with the entity, and the new item is found again
                // through its label.
                host.Send("/api/menu/create", "{\"entity\":{\"name\":\"M_Company\",\"configId\":1,\"verticalId\":0},\"type\":\"context\"}");
                var id = host.Scalar("SELECT menuid FROM portal_menuitem WHERE label = 'M_Company'");
                // The save posts the whole item with -1 for every unset text, process and caption
                // id, and null for action and history.
                host.Send("/api/menu/save", "{\"menuItem\":{\"id\":" + id + ",\"name\":\"M_Company\",\"configId\":1,\"verticalId\":0,\"description\":\"Company actions\",\"textGroupId\":-1,\"textId\":-1,\"visible\":true,\"processId\":-1,\"captionTextGroupId\":-1,\"captionTextId\":-1},\"action\":null,\"history\":null}");
                Assert.Contains("var model={\"menu\":{\"description\":\"Company actions\"", host.Render(new MenuEditPage(), "/designer/menuedit.aspx?id=" + id));
            }
        }

        /// <summary>An analysis is made by the analyses page, saved with a table by its page and read back.</summary>
        [Fact]
        public void AnalysisIsSavedAndReadBack()
        {
            using (var host = new DesignerHost(CompanyTable, "<EnableAnonymousAccess/>"))
            {
                host.Send("/api/session/access?configId=1&verticalId=0");
                // The analyses page creates the analysis by a GET in New mode with AddStatMode=0,
                // and the id is then read by its name.
                host.Render(new AnalysesPage(), "/designer/analyses.aspx?mode=New&name=Sales&AddStatMode=0");
                var id = host.Scalar("SELECT statid FROM portal_stat WHERE name = 'Sales'");
                // The value table_0=1;0 adds table 1 with a second value of 0, and tabledefs=1
                // tells the page there is one such table.
                host.Render(new AnalysisPage(), "/designer/analysis.aspx", "statid=" + id + "&selQuery=&selType=bar&maxbars=10&options=769&flags=1&processid=-1&description=Sales+by+company&migrationVersion=0&tabledefs=1&table_0=1;0&ExtraValueCount=0&DefaultValueCount=0");
                var page = host.Render(new AnalysisPage(), "/designer/analysis.aspx?id=" + id);
                Assert.Contains("var maxbars = 10;", page);
                Assert.Contains("var description = \"Sales by company\";", page);
                // The row joins the posted numbers 1 and 0 with the seeded area "FI" and name
                // "Company" of table 1.
                Assert.Contains("stattable[0] = [1, 0, \"FI\", \"Company\"];", page);
            }
        }

        /// <summary>A process step made and updated through the step channel is read back by the step pages.</summary>
        [Fact]
        public void ProcessStepIsSavedAndReadBack()
        {
            using (var host = new DesignerHost("", "<EnableAnonymousAccess/>"))
            {
                host.Send("/api/session/access?configId=1&verticalId=0");
                // The step is created without a copy source or an action, and its id is found by
                // name.
                host.Send("/api/process-step/create", "{\"entity\":{\"name\":\"Check\",\"configId\":1,\"verticalId\":0},\"copyFromId\":-1,\"action\":null}");
                var id = host.Scalar("SELECT proc_step_id FROM portal_proc_step WHERE name = 'Check'");
                // The update posts empty item lists, so only the step's own fields change.
                host.Send("/api/process-step/update", "{\"entity\":{\"id\":" + id + ",\"name\":\"Check\",\"configId\":1,\"verticalId\":0,\"description\":\"Checks the input\",\"actionId\":-1,\"helpTextGroupId\":-1,\"helpTextId\":-1,\"processId\":-1},\"action\":null,\"itemsWithActions\":[],\"items\":[]}");
                Assert.Contains("\"step\":{\"description\":\"Checks the input\"", host.Render(new ProcessStepPage(), "/designer/processstep.aspx?id=" + id));
                // The list page embeds the same saved description inside its steps array.
                Assert.Contains("var model={\"steps\":[{\"description\":\"Checks the input\"", host.Render(new ProcessStepsPage(), "/designer/processsteps.aspx"));
            }
        }

        /// <summary>A new process continue saved through its channel keeps its option.</summary>
        [Fact]
        public void NewProcessContinueIsSavedWithItsOption()
        {
            using (var host = new DesignerHost("", "<EnableAnonymousAccess/>"))
            {
                host.Send("/api/session/access?configId=1&verticalId=0");
                // The body is a two-element array with the continue and then null. Its id of -1
                // makes a new continue carrying one option.
                host.Send("/api/process-continue/save", "[{\"id\":-1,\"name\":\"Next\",\"configId\":1,\"verticalId\":0,\"options\":[{\"sortOrder\":1,\"actionId\":-1,\"textGroupId\":-1,\"textId\":-1}]},null]");
                // Joining options to their continue by id counts only the options saved under
                // 'Next', which should be exactly one.
                Assert.Equal(1L, host.Scalar("SELECT count(*) FROM portal_wizcont_options o JOIN portal_wizcont c ON c.wizardcontinueid = o.wizardcontinueid WHERE c.name = 'Next'"));
            }
        }

        /// <summary>The image picker opens on a configuration without images.</summary>
        [Fact]
        public void ImagePickerOpensWithoutImages()
        {
            using (var host = new DesignerHost("", "<EnableAnonymousAccess/>"))
            {
                host.Send("/api/session/access?configId=1&verticalId=0");
                // With no images stored, the page selects a placeholder with id -1 and an empty
                // file name, and the image list is empty.
                Assert.Contains("\"image\":{\"id\":-1,\"name\":\"<No image>\",\"fileName\":\"\"},\"images\":[]", host.Render(new ImageSelectPage(), "/designer/imageselect.aspx"));
            }
        }

        /// <summary>
        /// One undeleted table, id 1, named 'Company' in area 'FI', shared as seed data by the
        /// search-and-list and analysis tests.
        /// </summary>
        private const string CompanyTable = "INSERT INTO portal_table (tableid, verticalid, og, tablename, deleted) VALUES (1, 0, 'FI', 'Company', 0);";

        /// <summary>
        /// Render is overridden so the response holds only the page's script output, without its
        /// markup template.
        /// </summary>
        private sealed class TextCreatePage : TextCreate
        {
            protected override void Render(HtmlTextWriter writer) => WriteScripts();
        }

        /// <summary>
        /// Order matters here: the translation must come after the default text for the EndsWith
        /// check above.
        /// </summary>
        private sealed class TextEditPage : TextEdit
        {
            protected override void Render(HtmlTextWriter writer)
            {
                WriteDefault();
                WriteText();
            }
        }

        /// <summary>
        /// Both writers are called because the header test checks script variables and a checkbox
        /// input in one output.
        /// </summary>
        private sealed class HeaderPage : Header
        {
            protected override void Render(HtmlTextWriter writer)
            {
                WriteScripts();
                WriteHtml();
            }
        }

        /// <summary>
        /// Scripts and HTML are both written, since the read-back checks script variables, the
        /// table heading and a hidden field.
        /// </summary>
        private sealed class SearchAndListPage : SearchAndList
        {
            protected override void Render(HtmlTextWriter writer)
            {
                WriteScripts();
                WriteHtml();
            }
        }

        private sealed class MenuEditPage : MenuEdit
        {
            protected override void Render(HtmlTextWriter writer) => WriteScripts();
        }

        private sealed class FieldGroupPage : FieldGroup
        {
            protected override void Render(HtmlTextWriter writer) => WriteScripts();
        }

        /// <summary>
        /// Only the HTML part is written, which holds the hidden parametercount field the test
        /// reads.
        /// </summary>
        private sealed class WebConfigParametersPage : WebConfigParameters
        {
            protected override void Render(HtmlTextWriter writer) => WriteHtml();
        }

        /// <summary>
        /// The layout test checks only stored rows and the exception, so writing the script part
        /// alone is enough.
        /// </summary>
        private sealed class WebConfigLayoutPage : WebConfigLayout
        {
            protected override void Render(HtmlTextWriter writer) => WriteScript();
        }

        private sealed class AnalysesPage : Analyses
        {
            protected override void Render(HtmlTextWriter writer) => WriteHtml();
        }

        private sealed class AnalysisPage : Analysis
        {
            protected override void Render(HtmlTextWriter writer) => WriteScripts();
        }

        private sealed class ProcessStepPage : ProcessStep
        {
            protected override void Render(HtmlTextWriter writer) => WriteScript();
        }

        private sealed class ProcessStepsPage : ProcessSteps
        {
            protected override void Render(HtmlTextWriter writer) => WriteScript();
        }

        private sealed class ImageSelectPage : ImageSelect
        {
            protected override void Render(HtmlTextWriter writer) => WriteScript();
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

        /// <summary>
        /// WriteButtons supplies the btnSubmit markup, and WriteHtml supplies the event caption
        /// input.
        /// </summary>
        private sealed class WizardStepEditPage : WizardStepEdit
        {
            protected override void Render(HtmlTextWriter writer)
            {
                WriteHtml();
                WriteButtons();
            }
        }

        /// <summary>The panels of the page's markup, and what they show.</summary>
        private sealed class WizardStepPage : WizardStep
        {
            /// <summary>
            /// The three panels are added in a fixed order: error at index 0, deleted at index 1,
            /// wizard step at index 2. Render finds them by these indexes.
            /// </summary>
            protected override void OnInit(System.EventArgs e)
            {
                // The error panel starts visible, with one inner div at index 0 whose InnerHtml
                // holds the message that Render writes.
                var error = new HtmlGenericControl("div") { ID = "errorPanel" };
                error.Controls.Add(new HtmlGenericControl("div"));
                Controls.Add(error);
                // The deleted and wizard-step panels start hidden. Render writes the step's header
                // HTML only once the wizard-step panel has been made visible.
                Controls.Add(new HtmlGenericControl("div") { ID = "deletedPanel", Visible = false });
                Controls.Add(new HtmlGenericControl("div") { ID = "wizardStepPanel", Visible = false });
                base.OnInit(e);
            }

            /// <summary>
            /// The page's message text comes out when the error panel is still visible. The step's
            /// own HTML comes out when panel index 2 is visible.
            /// </summary>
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
