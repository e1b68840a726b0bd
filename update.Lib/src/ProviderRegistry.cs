/*
 * Maps keys to providers. When AutoCreateProviders is set, a missing provider is created on lookup
 * through the current session's IServiceFactory and cached. Dispose disposes each IDisposable
 * provider while DisposeProviders is true, which the constructor sets, and then empties the map.
 * Once disposed, TryGetProvider, Register and Unregister throw ObjectDisposedException.
 */
namespace update.Lib
{
    using System;
    using System.Collections.Generic;

	using update.Lib.ComponentModel;
    using update.Lib.Contracts;
    using update.Lib.Contracts.Services;
    using update.Lib.Extensions;

    public class ProviderRegistry<TKey, TProvider> : IProviderRegistry<TKey, TProvider>
    {
        private bool _isDisposed;
        private readonly Dictionary<TKey, TProvider> _providers = new Dictionary<TKey, TProvider>();

        public ProviderRegistry()
        {
            DisposeProviders = true;
        }

        public bool DisposeProviders { get; set; }

        public bool AutoCreateProviders { get; set; }

        public Func<TKey, string> ProviderNameProjection { get; set; }

        /// <summary>
        /// Registered providers win. The factory is consulted only on a miss and only when
        /// auto-creation is on.
        /// </summary>
        public bool TryGetProvider(TKey key, out TProvider provider) 
        {
            if (_isDisposed) 
            {
                throw new ObjectDisposedException("ProviderRegistry");
            }
            if (_providers.TryGetValue(key, out provider)) 
            {
                return true;
            }
            if (AutoCreateProviders)
            {
                var locator = Session.Current;
                var factory = locator.TryGet<IServiceFactory>();
                if (factory != null) 
                {                    
                    // The service name comes from ProviderNameProjection, or from key.ToString()
                    // when no projection is set. A null or empty name returns false without
                    // calling the factory.
                    var serviceName = (ProviderNameProjection != null) ? ProviderNameProjection(key) : key.ToString();
                    if (!string.IsNullOrEmpty(serviceName)) 
                    {
                        provider = (TProvider)factory.CreateInstance((ServiceId)serviceName);
                        // The new provider goes through the session's Compose before it is cached,
                        // so later lookups return this instance without calling the factory again.
                        locator.Compose(provider);
                        _providers[key] = provider;
                        return true;
                    }
                }
            }

            return false;
        }

        public void Register(TKey key, TProvider provider)
        {
            if (_isDisposed) 
            {
                throw new ObjectDisposedException("ProviderRegistry");
            }
            // An existing entry for the key is replaced, and the replaced provider is not
            // disposed.
            _providers[key] = provider;
        }

        public void Unregister(TKey key)
        {
            if (_isDisposed) 
            {
                throw new ObjectDisposedException("ProviderRegistry");
            }
            // A missing key is ignored, and a removed provider is not disposed.
            _providers.Remove(key);
        }

        public void Dispose() 
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);            
        }

        protected virtual void Dispose(bool isDisposing)
        {
            if (!_isDisposed & isDisposing)
            {
                if (DisposeProviders) {
                    foreach (var provider in _providers.Values) 
                    {
                        var disposable = provider as IDisposable;
                        if (disposable != null) 
                        {
                            disposable.Dispose();
                        }
                    }
                }
                _providers.Clear();
            }

            // The flag is set even when isDisposing is false, so a later Dispose(true) skips the
            // provider cleanup.
            _isDisposed = true;
        }
    }
}
