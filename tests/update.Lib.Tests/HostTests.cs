using System;
using System.Linq;
using update.Lib.ComponentModel;
using update.Lib.Contracts.Services;
using update.Lib.Settings;
using update.Lib.Extensions;
using Xunit;

namespace update.Lib.Tests
{
    public class HostTests
    {
        [Fact]
        public void HostLoadsPlugInResolvesExportsAndNestsScopes()
        {
            TestPlugIn.Calls.Clear();
            IServiceContainer session, operation;
            using (var host = new TestHost())
            {
                Assert.True(host.Environment.IsInitialized);
                Assert.Equal(new[] { "Init", "Load" }, TestPlugIn.Calls);
                Assert.Single(host.Environment.PlugIns.OfType<TestPlugIn>());

                var service = Application.Current.Get<ITestService>();
                Assert.Same(Application.Current, service.Services);

                using (Session.CreateScope())
                {
                    session = Session.Current;
                    using (Operation.CreateScope())
                    {
                        operation = Operation.Current;
                        Assert.Same(session, operation.Parent);
                        Assert.Same(service, operation.Get<ITestService>());
                    }
                    Assert.Null(Operation.Current);
                    Assert.Same(session, Session.Current);
                }
                Assert.Null(Session.Current);
                Assert.Throws<ObjectDisposedException>(() => session.TryGet(typeof(ITestService)));
            }
            Assert.Equal(new[] { "Init", "Load", "Dispose" }, TestPlugIn.Calls);
            Assert.Null(HostingEnvironment.Current);
        }

        [Fact]
        public void SettingsAreReadThroughProviderAndManager()
        {
            using (new TestHost("<Test><Value>42</Value></Test>"))
            {
                Assert.Equal("42", Application.Current.Get<IXmlSettingsProvider>().GetSection("update.lib/Test/Value").InnerText);
                var manager = Application.Current.Get<ISettingsManager>();
                Assert.Equal(42, manager.GetValueAs(Application.Current, "update.lib/Test/Value", 0));
                Assert.Equal(7, manager.GetValueAs(Application.Current, "update.lib/Test/Missing", 7));
            }
        }
    }
}
