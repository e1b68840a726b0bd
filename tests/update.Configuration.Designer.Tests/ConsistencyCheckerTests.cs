using System.Web.UI;
using update.Configuration.Designer.Pages;
using Xunit;

namespace update.Configuration.Designer.Tests
{
    public class ConsistencyCheckerTests
    {
        private const string Tables = @"
CREATE TABLE tmp_portal_config (configid int, name varchar(64));
CREATE TABLE tmp_portal_fieldgrouplist (groupid int, name varchar(64), configname varchar(64), verticalid int);
CREATE TABLE tmp_portal_control (controlid int, name varchar(64));
CREATE TABLE tmp_portal_fieldgroup_control (fieldconfigid int, groupid int, controlid int);
CREATE TABLE portal_fieldgroup (groupid int, name varchar(64), configid int, verticalid int);
CREATE TABLE tmp_portal_headergrouplist (headergroupid int, headergroupname varchar(64), configname varchar(64), verticalid int);
CREATE TABLE tmp_portal_header (headerid int, headergroupid int, headertypeid int, headername varchar(64));
CREATE TABLE portal_headertype (headertypeid int, headertypename varchar(64));
CREATE TABLE portal_headergroup (headergroupid int, name varchar(64), configid int, verticalid int);
CREATE TABLE tmp_portal_textgrouplist (textgroupid int, textgroupname varchar(64), configname varchar(64), verticalid int);
CREATE TABLE tmp_portal_textgroup_entry (textgroupid int, nr int, textid int);
CREATE TABLE tmp_portal_text (textid int);
CREATE TABLE portal_textgroup (textgroupid int, name varchar(64), configid int, verticalid int);
INSERT INTO tmp_portal_config VALUES (1, 'Custom');
INSERT INTO tmp_portal_fieldgrouplist VALUES (5, 'KP', 'Base', 0), (6, 'FI', 'Other', 0);
INSERT INTO tmp_portal_control VALUES (1, 'Details');
INSERT INTO portal_fieldgroup VALUES (50, 'KP', 0, 0);
INSERT INTO tmp_portal_fieldgroup_control VALUES (11, 5, 1), (12, 6, 1);";

        /// <summary>
        /// An uploaded field control whose field group lives in a configuration that the designer
        /// database lacks is reported; one whose group exists there is not.
        /// </summary>
        [Fact]
        public void ParentReferenceCheckReportsFieldControlsOfMissingFieldGroups()
        {
            using (var host = new DesignerHost(Tables, "<EnableAnonymousAccess/>"))
            {
                host.Send("/api/session/access?configId=1&verticalId=0");
                var html = host.Render(new TestPage(), "/designer/consistencychecker.aspx", "selConfigId=1&chkParentRefs=1");
                Assert.Contains("<tr><td>Parent-Refs</td><td>Field Control</td><td>12</td><td>FI.Details</td><td>Other</td></tr>", html);
                Assert.Contains("<em>1 issue</em>", html);
            }
        }

        /// <summary>Renders what the page's markup does.</summary>
        private sealed class TestPage : ConsistencyChecker
        {
            protected override void Render(HtmlTextWriter writer) => WriteHtml();
        }
    }
}
