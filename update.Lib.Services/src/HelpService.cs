using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;

using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Lib.Logging;

namespace update.Lib.Services {///<summary>Implements the help service.</summary>
	[Export(typeof(IHelpService), Scope = "update/Application")]
	internal sealed class HelpService : IDisposable, IHelpService {
		private readonly IServiceLocator _services;
		private readonly IDictionary<string, IHelpProvider> _providers = new Dictionary<string, IHelpProvider>(StringComparer.OrdinalIgnoreCase);///<summary>Initializes a new instance of the <see cref="HelpService"/> class.</summary>
			///<param name="services">Services available to the service.</param>
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Called by factory.")]
		public HelpService([NotNull] IServiceLocator services) {
			if (services == null)
				throw new ArgumentNullException("services");
			_services = services;
		}///<summary>Gets a collection of help providers.</summary>
		public IDictionary<string, IHelpProvider> Providers {
			get { return _providers; }
		}///<summary>Gets the help topics.</summary>
			///<param name="services">Services available to the provider.</param>
			///<param name="uri">Help topic uri.</param>
			///<param name="options">Required options.</param>
			///<returns>Requested help topics.</returns>
		public ICollection<HelpTopic> GetHelp(IServiceLocator services, Uri uri, GetHelpOptions options) {
			if (uri == null)
				throw new ArgumentNullException("uri", "Failed to get help! 'Uri' must not be null.");
			if (options == null)
				options = new GetHelpOptions();
			// Only the help scheme is accepted, compared without regard to case. Any other scheme
			// throws.
			if (string.Compare(uri.Scheme, "help", StringComparison.OrdinalIgnoreCase) != 0)
				throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, "Failed to get help for invalid uri '{0}'! The uri scheme has to be \"help://\".", uri));
			var serviceId = "HelpProvider/" + uri.Host.ToPascalCase();
			IHelpProvider provider;
			// The lock makes the lookup, creation and caching of a provider a single step for
			// concurrent callers.
			lock (_providers) {
				if (!_providers.TryGetValue(serviceId, out provider)) {
					provider = _services.TryCreate<IHelpProvider>((ServiceId)serviceId);
					if (provider == null) {
						Log.Current.Warning(LogFacilities.Default, string.Format(CultureInfo.InvariantCulture, "Failed to create invalid help provider '{0}'!", serviceId));
					}
					// A null provider is stored too, so later requests for the same host skip
					// creation and return an empty list.
					_providers[serviceId] = provider;
				}
			}
			if (provider == null) {
				Log.Current.Warning(LogFacilities.Default, string.Format(CultureInfo.InvariantCulture, "Failed to get help for '{0}'. No provider has been loaded.", uri));
				return new List<HelpTopic> { };
			}
			// The provider is called outside the lock, so slow providers don't block requests for
			// other hosts.
			return provider.GetHelp(services, uri, options);
		}

		public void Dispose() {
			lock (_providers) {
				// Null entries cached for failed creations fail the IDisposable cast and are
				// skipped.
				foreach (var disposable in _providers.Values) {
					var item = disposable as IDisposable;
					if (item != null)
						item.Dispose();
				}
				_providers.Clear();
			}
			GC.SuppressFinalize(this);
		}
	}
}
