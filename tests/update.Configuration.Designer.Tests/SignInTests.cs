using System.Linq;
using System.Reflection;
using System.Web.UI;
using update.Configuration.Designer.Pages;
using update.Lib.Cryptography;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace update.Configuration.Designer.Tests
{
    public class SignInTests
    {
        /// <summary>
        /// A designer account from PORTAL_LOGIN signs in with its hashed password; its user group
        /// ("customer") then reaches the session but not the button channel, which its access list lacks.
        /// </summary>
        [Fact]
        public void SignInChecksThePasswordAndTheUserGroupsAccessList()
        {
            var data = "INSERT INTO portal_login (username, password, designermode) VALUES ('alice', '#" + PasswordHash.Create("secret") + "', 'customer');";
            using (var host = new DesignerHost(data))
            {
                Assert.Contains("has been denied for anonymous users", host.Send("/api/session/access?configId=1&verticalId=0"));
                Assert.Contains("Access denied for user", host.Send("/api/authentication/login", "{\"UserName\":\"alice\",\"Password\":\"wrong\"}"));

                Assert.Contains("\"alreadyLoggedIn\":false", host.Send("/api/authentication/login", "{\"UserName\":\"alice\",\"Password\":\"secret\"}"));
                Assert.Equal("", host.Send("/api/session/access?configId=1&verticalId=0"));
                Assert.Contains("Entities/Button", host.Send("/api/button/delete", "{\"id\":1}"));
            }
        }

        /// <summary>Anonymous access switched off by the text "false" refuses an anonymous session.</summary>
        [Fact]
        public void AnonymousAccessSetToFalseIsRefused()
        {
            using (var host = new DesignerHost("", "<EnableAnonymousAccess>false</EnableAnonymousAccess>"))
            {
                Assert.Contains("has been denied for anonymous users", host.Send("/api/session/access?configId=1&verticalId=0"));
            }
        }

        /// <summary>A "User" login is refused the pages its group's list withdraws ("Pages/!Users.aspx") and opens the others.</summary>
        [Fact]
        public void UserGroupsListWithdrawsItsPages()
        {
            var data = "INSERT INTO portal_login (username, password, designermode) VALUES ('bob', '#" + PasswordHash.Create("secret") + "', 'simple');";
            using (var host = new DesignerHost(data))
            {
                host.Send("/api/authentication/login", "{\"UserName\":\"bob\",\"Password\":\"secret\"}");
                Assert.StartsWith("refused", host.Render(new UsersPage(), "/designer/users.aspx?configid=1&verticalid=0"));
                Assert.Equal("opened", host.Render(new MainPage(), "/designer/main.aspx?configid=1&verticalid=0"));
            }
        }

        /// <summary>A group's list from the settings, one entry a line, allows the configurations of its interval and its list.</summary>
        [Fact]
        public void UserGroupsListAllowsTheConfigurationsOfItsIntervalAndList()
        {
            using (new DesignerHost("", "<UserGroups><UserGroup Name='range'><AccessControlList>Config/[1,5]/*\nConfig/7,9/*</AccessControlList></UserGroup></UserGroups>"))
            {
                // The lists are read once a process; drop those an earlier test's settings gave.
                typeof(DesignerUser).Assembly.GetType("update.Configuration.Designer.Security.UserGroups").GetField("_accessControlLists", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
                var user = new DesignerUser { ConfigId = -1, UserGroup = "range" };
                Assert.Equal(new[] { true, false, true }, new[] { "Config/5/Create", "Config/6/Create", "Config/9/Create" }.Select(user.IsInRole));
            }
        }

        /// <summary>
        /// An action that the login's configuration limit refuses answers the access error as JSON, also when the
        /// error text is looked up in a configuration that holds web configuration values.
        /// </summary>
        [Fact]
        public void RefusedActionAnswersTheAccessError()
        {
            var data = "INSERT INTO portal_config (configid, name, parentid, updateable) VALUES (2, 'Other', 0, 1);" +
                "INSERT INTO portal_webconfig (name, configid, verticalid, textgroupid, textid) VALUES ('Timeout', 1, 0, -1, -1);" +
                "INSERT INTO portal_webconfig_value (name, configid, verticalid, textvalue) VALUES ('Timeout', 1, 0, '45');" +
                "INSERT INTO portal_login (username, password, configid, verticalid, configmode, designermode) VALUES ('alice', '#" + PasswordHash.Create("secret") + "', 1, 0, 'Current', 'full');";
            using (var host = new DesignerHost(data))
            {
                host.Send("/api/authentication/login", "{\"UserName\":\"alice\",\"Password\":\"secret\"}");
                host.Send("/api/session/access?configId=1&verticalId=0");
                Assert.Contains("\"type\":\"AccessDeniedException\"", host.Send("/api/menu/create", "[{\"Name\":\"Other\",\"ConfigId\":2,\"VerticalId\":0},\"application\",true]"));
            }
        }

        private sealed class UsersPage : Users
        {
            protected override void OnUnauthorized() => Response.Write("refused");
            protected override void Render(HtmlTextWriter writer) => Response.Write("opened");
        }

        private sealed class MainPage : Main
        {
            protected override void OnUnauthorized() => Response.Write("refused");
            protected override void Render(HtmlTextWriter writer) => Response.Write("opened");
        }
    }
}
