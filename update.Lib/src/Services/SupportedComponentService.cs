namespace update.Lib.Services
{
    using System;
    using System.Collections.Generic;

    using update.Lib.Contracts;
    using update.Lib.Contracts.Services;

    /// <summary>
    /// The supported component service.
    /// </summary>
    [Export(typeof(ISupportedComponentsService))]
    public class SupportedComponentService : ISupportedComponentsService, IInitAndDisposableService
    {
        /// <summary>
        /// Component names are case-sensitive.
        /// </summary>
        private readonly Dictionary<string, SupportEntry> _components = new Dictionary<string, SupportEntry>();

        private bool _disposed;

        private IServiceLocator _services;

        /// <summary>
        /// Determines whether component is known by the service.
        /// </summary>
        /// <param name="componentName">
        /// The component name.
        /// </param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        public bool IsKnown(string componentName)
        {
            return _components.ContainsKey(componentName);
        }

        /// <summary>
        /// Determines whether component is supported.
        /// </summary>
        /// <param name="componentName">
        /// The component name.
        /// </param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        public bool IsSupported(string componentName)
        {
            SupportEntry entry;
            // Unknown components count as unsupported. IsKnown tells unknown apart from known but
            // unsupported.
            if (_components.TryGetValue(componentName, out entry) == false)
            {
                return false;
            }

            // The predicate takes precedence and runs on every call with the current locator. That
            // locator is null before Init and after Dispose.
            if (entry.IsSupportedPredicate != null)
            {
                return entry.IsSupportedPredicate(_services);
            }

            return entry.IsSupported;
        }

        /// <summary>
        /// Adds supported component.
        /// </summary>
        /// <param name="componentName">
        /// The component name.
        /// </param>
        /// <param name="isSupported">
        /// The is supported flag.
        /// </param>
        public void AddComponent(string componentName, bool isSupported)
        {
            // Replaces any earlier entry under the same name, including one added with a
            // predicate.
            _components[componentName] = new SupportEntry { IsSupported = isSupported };
        }

        /// <summary>
        /// The add component.
        /// </summary>
        /// <param name="componentName">
        /// The component name.
        /// </param>
        /// <param name="isSupported">
        /// The is supported.
        /// </param>
        public void AddComponent(string componentName, Func<IServiceLocator, bool> isSupported)
        {
            // Replaces any earlier entry under the same name, including one added with a fixed
            // flag.
            _components[componentName] = new SupportEntry { IsSupportedPredicate = isSupported };
        }

        /// <summary>
        /// Removes a supported component.
        /// </summary>
        /// <param name="componentName">
        /// The component name.
        /// </param>
        public void RemoveComponent(string componentName)
        {
            // Removing an unknown name does nothing.
            _components.Remove(componentName);
        }

        /// <summary>
        /// Initializes a service. Called once when a service is created.
        /// Services are objects that implement IService and exported with "services" export: 
        /// <code>[Export(typeof(IConnectionManager), Scope="services")]</code>
        /// </summary>
        /// <param name="services">
        /// Provides access to all other services
        /// </param>
        public void Init(IServiceLocator services)
        {
            if (services == null)
            {
                throw new ArgumentNullException("services");
            }

            _services = services;
        }

        /// <summary>
        /// Disposes all acquired resources.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Override to provide custom disposal
        /// </summary>
        /// <param name="disposing">Whether the method was called from .Dispose()
        /// If <paramref name="disposing"/> is false, the method was called from a finalizer.
        /// </param>
        protected virtual void Dispose(bool disposing)
        {
            // Only managed state is held, so finalizer calls and repeat disposals do nothing.
            if (!disposing || _disposed)
            {
                return;
            }

            _services = null;

            // After disposal, every component reads as unknown.
            _components.Clear();

            _disposed = true;
        }

        /// <summary>
        /// AddComponent sets exactly one of the two members, and IsSupported reads the predicate
        /// first.
        /// </summary>
        private class SupportEntry
        {
            public bool IsSupported { get; set; }

            public Func<IServiceLocator, bool> IsSupportedPredicate { get; set; }
        }
    }
}
