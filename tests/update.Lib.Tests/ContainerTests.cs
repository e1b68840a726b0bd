/*
 * Checks the service container's lifetimes by registering this assembly's exported nested types
 * with a ServiceFactory attached to a root container. A default export is shared by root and
 * child, "$transient" is built anew on every Get, "$local" is one per container, and
 * "update/Session" is one per session container and is disposed with it. It also checks that
 * imports come through the container chain and that Init receives the container the object was
 * requested from.
 */
using System;
using update.Lib.ComponentModel;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using Xunit;

namespace update.Lib.Tests
{
    public class ContainerTests
    {
        public interface ISingleton { }

        /// <summary>
        /// Exported under the interface, so Get&lt;ISingleton&gt; finds this class.
        /// </summary>
        [Export(typeof(ISingleton))]
        public class Singleton : ISingleton { }

        [Export(Scope = "$transient")]
        public class Transient { }

        [Export(Scope = "$local")]
        public class Local { }

        [Export(Scope = "update/Session")]
        public class SessionService : IDisposable
        {
            public bool IsDisposed { get; private set; }

            public void Dispose() => IsDisposed = true;
        }

        [Export(Scope = "$transient")]
        public class Consumer : IInitable
        {
            [Import]
            public ISingleton Singleton { get; set; }

            public IServiceLocator InitializedWith { get; private set; }

            public void Init(IServiceLocator services) => InitializedWith = services;
        }

        [Fact]
        public void ContainerHonoursScopesImportsAndInit()
        {
            var root = ServiceContainerFactory.CreateRootContainer();
            var factory = new ServiceFactory();
            // The factory must be in root before any lookup; Register scans the assembly for
            // Export attributes.
            root.Add<IServiceFactory>(factory);
            factory.Register(typeof(ContainerTests).Assembly);
            var child = ServiceContainerFactory.CreateContainer(root);

            Assert.Same(root.Get<ISingleton>(), child.Get<ISingleton>());
            Assert.NotSame(root.Get<Transient>(), root.Get<Transient>());
            Assert.Same(root.Get<Local>(), root.Get<Local>());
            // One instance within each container, but the child gets its own instead of root's.
            Assert.NotSame(root.Get<Local>(), child.Get<Local>());

            var consumer = child.Get<Consumer>();
            Assert.Same(root.Get<ISingleton>(), consumer.Singleton);
            // Init receives child, the container Get was called on, even though the import comes
            // from root.
            Assert.Same(child, consumer.InitializedWith);

            var session = ServiceContainerFactory.CreateSessionContainer(root);
            var sessionService = session.Get<SessionService>();
            Assert.Same(sessionService, session.Get<SessionService>());
            session.Dispose();
            Assert.True(sessionService.IsDisposed);
            // A new session container builds a new instance rather than reusing the disposed one.
            Assert.NotSame(sessionService, ServiceContainerFactory.CreateSessionContainer(root).Get<SessionService>());
            root.Dispose();
        }
    }
}
