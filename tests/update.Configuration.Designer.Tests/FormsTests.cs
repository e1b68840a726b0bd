using Xunit;

namespace update.Configuration.Designer.Tests
{
    public class FormsTests
    {
        private const string Tables = @"
CREATE TABLE portal_form (form_id serial PRIMARY KEY, form_name varchar(64), verticalid int, configid int);
CREATE TABLE portal_form_item (form_id int, form_item_id int, item_name varchar(64), item_kind int, item_type varchar(64), options text, binding text, processid int, PRIMARY KEY (form_id, form_item_id));
CREATE TABLE portal_form_attr (form_id int, form_item_id int, form_attr_id int, attr_type int, attr_key varchar(64), attr_value text, PRIMARY KEY (form_id, form_item_id, form_attr_id));
CREATE TABLE portal_form_event (form_id int, form_item_id int, form_event_id int, event_name varchar(64), handler_type int, handler text, PRIMARY KEY (form_id, form_item_id, form_event_id));
INSERT INTO portal_form (form_id, form_name, verticalid, configid) VALUES (7, 'Start', 0, 0), (8, 'Start', 0, 1);
SELECT setval('portal_form_form_id_seq', 8);
CREATE TABLE portal_unithistory (id serial PRIMARY KEY, datetime timestamp, ""user"" varchar(64), operation varchar(32), unittype varchar(64), unitid int, name varchar(64), subname varchar(64), configid int, verticalid int,
  fromunitid int, fromname varchar(64), fromsubname varchar(64), fromconfigid int, fromverticalid int, text text);
INSERT INTO portal_form_item (form_id, form_item_id, item_name, item_kind, processid) VALUES (7, 0, 'base', 1, -1), (8, 0, 'title', 1, -1);";

        /// <summary>
        /// The forms channel copies a form into the session's configuration, refuses a name the
        /// configuration already has, and after deleting an override answers with the form of that
        /// name the configuration hierarchy still shows.
        /// </summary>
        [Fact]
        public void FormsAreCopiedIntoTheConfigurationAndDeletedBackToTheBaseForm()
        {
            using (var host = new DesignerHost(Tables, "<EnableAnonymousAccess/>"))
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
    }
}
