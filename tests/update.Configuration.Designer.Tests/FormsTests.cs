using Xunit;

namespace update.Configuration.Designer.Tests
{
    public class FormsTests
    {
        private const string Data = @"
INSERT INTO portal_form (form_id, form_name, verticalid, configid) VALUES (7, 'Start', 0, 0), (8, 'Start', 0, 1);
SELECT setval('portal_form_form_id_seq', 8);
INSERT INTO portal_form_item (form_id, form_item_id, item_name, item_kind, processid) VALUES (7, 0, 'base', 1, -1), (8, 0, 'title', 1, -1);";

        /// <summary>
        /// The forms channel copies a form into the session's configuration, refuses a name the
        /// configuration already has, and after deleting an override answers with the form of that
        /// name the configuration hierarchy still shows.
        /// </summary>
        [Fact]
        public void FormsAreCopiedIntoTheConfigurationAndDeletedBackToTheBaseForm()
        {
            using (var host = new DesignerHost(Data, "<EnableAnonymousAccess/>"))
            {
                host.Send("/api/session/access?configId=1&verticalId=0");
                Assert.Contains("\"name\":\"Copy\"", host.Send("/api/forms/create-from", "{\"form\":{\"Name\":\"Copy\",\"ConfigId\":1,\"VerticalId\":0},\"copyFromId\":7}"));
                Assert.Equal("base", host.Scalar("SELECT item_name FROM portal_form_item i JOIN portal_form f ON f.form_id = i.form_id WHERE f.form_name = 'Copy' AND f.configid = 1"));
                Assert.Equal("Create", host.Scalar("SELECT operation FROM portal_unithistory WHERE unittype = 'Form' AND name = 'Copy'"));
                Assert.Equal("null", host.Send("/api/forms/create-from", "{\"form\":{\"Name\":\"Copy\",\"ConfigId\":1,\"VerticalId\":0},\"copyFromId\":7}"));

                var visible = host.Send("/api/forms/delete", "{\"id\":8}");
                Assert.Contains("\"id\":7", visible);
                Assert.Equal(0L, host.Scalar("SELECT count(*) FROM portal_form WHERE form_id = 8"));
            }
        }

        /// <summary>A form with no items (as create-from makes it) is copied and answered.</summary>
        [Fact]
        public void AFormWithNoItemsIsCopied()
        {
            using (var host = new DesignerHost(Data + "INSERT INTO portal_form (form_name, verticalid, configid) VALUES ('Empty', 0, 0);", "<EnableAnonymousAccess/>"))
            {
                host.Send("/api/session/access?configId=1&verticalId=0");
                Assert.Contains("\"configId\":1,\"id\":10,\"name\":\"Empty\"", host.Send("/api/forms/copy", "{\"id\":9,\"form\":{\"ConfigId\":1,\"VerticalId\":0}}"));
            }
        }
    }
}
