/*
 * Each test starts the environment with a TestHost in a using block and checks one part of it:
 * plug-in lifecycle, service resolution, settings lookup, or nested session and operation scopes.
 * A HierarchicalCache over the ASP.NET runtime cache is also checked.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using update.Lib.ComponentModel;
using update.Lib.Contracts.Services;
using update.Lib.Contracts.Sessions;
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
            // Calls is static and shared across tests, so it is cleared to record this host's
            // calls only.
            TestPlugIn.Calls.Clear();
            IServiceContainer session, operation;
            using (var host = new TestHost())
            {
                Assert.True(host.Environment.IsInitialized);
                // The plug-in gets Init before Load and is listed exactly once.
                Assert.Equal(new[] { "Init", "Load" }, TestPlugIn.Calls);
                Assert.Single(host.Environment.PlugIns.OfType<TestPlugIn>());

                var service = Application.Current.Get<ITestService>();
                // The service was initialised with Application.Current as its locator.
                Assert.Same(Application.Current, service.Services);

                using (Session.CreateScope())
                {
                    session = Session.Current;
                    using (Operation.CreateScope())
                    {
                        operation = Operation.Current;
                        // An operation scope opened inside a session scope has the session as its
                        // parent.
                        Assert.Same(session, operation.Parent);
                        // The operation resolves the same instance as the application, so the
                        // service comes from the root.
                        Assert.Same(service, operation.Get<ITestService>());
                    }
                    // Leaving a scope brings back the outer current value, which is null when
                    // there is none.
                    Assert.Null(Operation.Current);
                    Assert.Same(session, Session.Current);
                }
                Assert.Null(Session.Current);
                // The session's container was disposed with its scope, so further lookups throw.
                Assert.Throws<ObjectDisposedException>(() => session.TryGet(typeof(ITestService)));
            }
            // Disposing the host adds "Dispose" to the plug-in calls and clears
            // HostingEnvironment.Current.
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
                // "42" is converted to int; a missing path returns the default, as in 7 below.
                Assert.Equal(42, manager.GetValueAs(Application.Current, "update.lib/Test/Value", 0));
                Assert.Equal(7, manager.GetValueAs(Application.Current, "update.lib/Test/Missing", 7));
            }
        }

        [Fact]
        public void EnsureScopeForTheCurrentSessionLeavesTheSessionAliveWhenDisposed()
        {
            using (new TestHost())
            using (Session.CreateScope())
            {
                var session = Session.Current;
                // EnsureScope with the current session's id joins that session; disposing it
                // leaves the session current and still able to resolve services.
                using (Session.EnsureScope(session.Get<ISessionId>().Id))
                    Assert.Same(session, Session.Current);
                Assert.Same(session, Session.Current);
                Assert.NotNull(session.TryGet(typeof(ITestService)));
            }
        }

        [Fact]
        public void OperationScopeStaysCurrentOnAnotherThread()
        {
            using (new TestHost())
            using (Session.CreateScope())
            using (Operation.CreateScope())
            {
                var operation = Operation.Current;
                // The operation scope flows with the execution context into the thread-pool task.
                Assert.Same(operation, Task.Run(() => Operation.Current).Result);
            }
        }

        [Fact]
        public void HierarchicalCacheSetReplacesTheValueOfAnExistingPath()
        {
            using (var cache = new HierarchicalCache(HttpRuntime.Cache, "update.Lib.Tests.CacheRoot"))
            {
                // The second assignment to the same path replaces the first rather than adding a
                // second entry.
                cache["Config/_External_Item"] = "first";
                cache["Config/_External_Item"] = "second";
                Assert.Equal("second", cache["Config/_External_Item"]);
            }
        }
    }
}
