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
    }
}
