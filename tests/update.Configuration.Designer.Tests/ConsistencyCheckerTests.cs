using System.Web.UI;
using update.Configuration.Designer.Pages;
using Xunit;

namespace update.Configuration.Designer.Tests
{
    public class ConsistencyCheckerTests
    {
        private const string Data = @"
INSERT INTO tmp_portal_config (configid, name) VALUES (1, 'Custom');
INSERT INTO tmp_portal_fieldgrouplist VALUES (5, 'KP', 'UPDATE_DEFAULT', 0), (6, 'FI', 'Other', 0);
INSERT INTO tmp_portal_control (controlid, name) VALUES (1, 'Details');
INSERT INTO portal_fieldgroup (groupid, name, configid, verticalid) VALUES (50, 'KP', 0, 0);
INSERT INTO tmp_portal_fieldgroup_control (fieldconfigid, groupid, controlid) VALUES (11, 5, 1), (12, 6, 1);";

        /// <summary>
        /// An uploaded field control whose field group lives in a configuration that the designer
        /// database lacks is reported; one whose group exists there is not.
        /// </summary>
        [Fact]
        public void ParentReferenceCheckReportsFieldControlsOfMissingFieldGroups()
        {
            using (var host = new DesignerHost(Data, "<EnableAnonymousAccess/>"))
            {
                host.Send("/api/session/access?configId=1&verticalId=0");
                var html = host.Render(new TestPage(), "/designer/consistencychecker.aspx", "selConfigId=1&chkParentRefs=1");
                Assert.Contains("<tr><td>Parent-Refs</td><td>Field Control</td><td>12</td><td>FI.Details</td><td>Other</td></tr>", html);
                Assert.Contains("<em>1 issue</em>", html);
            }
        }

        /// <summary>
        /// The name checks run over every unit, those named by a number too; uploaded field groups
        /// whose names differ only in case, or end in a blank, are reported.
        /// </summary>
        [Fact]
        public void NameChecksRunOverEveryUnit()
        {
            var data = "INSERT INTO tmp_portal_config (configid, name) VALUES (1, 'Custom');" +
                "INSERT INTO tmp_portal_fieldgroup (groupid, name, configid, verticalid) VALUES (7, 'KP', 1, 0), (8, 'kp', 1, 0), (9, 'FI ', 1, 0);" +
                "INSERT INTO tmp_portal_field_label (tableid, fieldid, configid, verticalid) VALUES (1, 2, 1, 0);";
            using (var host = new DesignerHost(data, "<EnableAnonymousAccess/>"))
            {
                host.Send("/api/session/access?configId=1&verticalId=0");
                var html = host.Render(new TestPage(), "/designer/consistencychecker.aspx", "selConfigId=1&chkTextRefs=1&chkParentRefs=1&chkCase=1&chkEmptyNames=1&chkTrailingBlanks=1");
                Assert.Contains("<tr><td>UCASE Duplicates</td><td>Field Group</td><td>7</td><td>KP</td><td></td></tr><tr><td>UCASE Duplicates</td><td>Field Group</td><td>8</td><td>kp</td>", html);
                Assert.Contains("<tr><td>Trailing Blank</td><td>Field Group</td><td>9</td><td>FI </td>", html);
                Assert.Contains("<em>3 issues</em>", html);
            }
        }

        /// <summary>Renders what the page's markup does.</summary>
        private sealed class TestPage : ConsistencyChecker
        {
            protected override void Render(HtmlTextWriter writer) => WriteHtml();
        }
    }
}
