/*
 * Exposes the session's configuration entries as a service. Every typed read, try-read,
 * multi-value read, entry read and cache refresh is forwarded to the Configuration of the ISession
 * resolved from the locator given in Init. The class keeps no configuration values of its own, and
 * the session is looked up again on each call. Init must run before any read, and Dispose drops
 * the locator reference once.
 */
using System;
using System.Collections.Generic;
using update.Crm.Contracts.Services;
using update.Crm.Core.Contracts;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using ISession = update.Crm.Core.Contracts.ISession;

namespace update.Crm.Services
{
	/// <summary>
	/// This service offers update-CRM configuration entries from the CRM server.
	/// </summary>
	[Export(typeof(ICoreConfigurationService), Scope = "update/Session/CrmBase")]
	public class CoreConfigurationService : ICoreConfigurationService, IInitAndDisposableService
	{
		/// <summary>
		/// Set by Dispose(bool) so that a repeated disposal returns early.
		/// </summary>
		private bool _isDisposed;
		/// <summary>
		/// Locator handed to Init; every configuration read resolves the session through it, and
		/// Dispose sets it to null.
		/// </summary>
		private IServiceLocator _services;

		/// <summary>
		/// Resolved on each access rather than stored, so no session reference is kept between
		/// calls.
		/// </summary>
		private IConfiguration CoreConfiguration
		{
			get
			{
				return _services.Get<ISession>()
					.Configuration;
			}
		}
		#region IInitAndDisposableService Member

		/// <summary>
		/// Initializes the service.
		/// </summary>
		/// <param name="services">The services.</param>
		public void Init(IServiceLocator services)
		{
			// Rejects a null locator up front, because every later read dereferences it.
			if (services == null)
				throw new ArgumentNullException("services");

			// Only the locator is stored here; the session is not looked up until a value is read.
			_services = services;
		}

		/// <summary>
		/// Dispose the service and his resources.
		/// </summary>
		public void Dispose()
		{
			// Managed cleanup goes through Dispose(true); calling Dispose again does nothing
			// because of the _isDisposed guard.
			Dispose(true);
			// Keeps a finalizer, if a derived class declares one, from running after this explicit
			// disposal.
			GC.SuppressFinalize(this);
		}
		#endregion

		#region IConfigurationService Members

		/// <summary>
		/// Gets the string value.
		/// </summary>
		/// <param name="key">The key.</param>
		public string GetStringValue(ConfigurationEntryKey key)
		{
			// What happens for an absent key is decided by the session configuration's
			// GetStringValue; no default is added here.
			return CoreConfiguration.GetStringValue(key);
		}

		#region GetDoubleValue

		/// <summary>
		/// Returns the double value of a configuration-entry.
		/// </summary>
		/// <param name="key">The keys of the entry.</param>
		/// <returns>A double.</returns>
		public double GetDoubleValue(ConfigurationEntryKey key)
		{
			// Returns the configuration's double directly, with no conversion or default added in
			// this class.
			return CoreConfiguration.GetDoubleValue(key);
		}

		#endregion
		#region GetBoolValue

		/// <summary>
		/// Returns the bool value of a configuration-entry.
		/// </summary>
		/// <param name="key">The keys of the entry.</param>
		/// <returns>Returns a bool.</returns>
		public bool GetBooleanValue(ConfigurationEntryKey key)
		{
			// The public name uses Boolean while the configuration member is GetBoolValue; the
			// call maps one to the other unchanged.
			return CoreConfiguration.GetBoolValue(key);
		}

		#endregion

		#region GetStringValue

		/// <summary>
		/// Gets the string value.
		/// </summary>
		/// <param name="key">The key.</param>
		/// <param name="options">The options.</param>
		public string GetStringValue(ConfigurationEntryKey key, GetConfigurationOptions options)
		{
			// The options object is passed through untouched; this class never inspects it.
			return CoreConfiguration.GetStringValue(key, options);
		}

		#endregion
		#region GetDoubleValue

		/// <summary>
		/// Returns the double value of a configuration-entry.
		/// </summary>
		/// <param name="key">The keys of the entry.</param>
		/// <param name="options">The options for the returned configurationEntry.</param>
		/// <returns>A double.</returns>
		public double GetDoubleValue(ConfigurationEntryKey key, GetConfigurationOptions options)
		{
			// Same forwarding as the single-argument overload, adding only the caller's options.
			return CoreConfiguration.GetDoubleValue(key, options);
		}

		#endregion
		#region GetBoolValue

		/// <summary>
		/// Returns the bool value of a configuration-entry.
		/// </summary>
		/// <param name="key">The keys of the entry.</param>
		/// <param name="options">The options for the returned configurationEntry.</param>
		/// <returns>Returns a bool.</returns>
		public bool GetBooleanValue(ConfigurationEntryKey key, GetConfigurationOptions options)
		{
			// A null options value goes through to the configuration unchecked.
			return CoreConfiguration.GetBoolValue(key, options);
		}

		#endregion
		#region TryGetStringValue

		/// <summary>
		/// Tries the get string value.
		/// </summary>
		/// <param name="key">The key.</param>
		/// <param name="value">The value.</param>
		public bool TryGetStringValue(ConfigurationEntryKey key, out string value)
		{
			// The out value is whatever the configuration assigns; the return value alone reports
			// whether the read succeeded.
			return CoreConfiguration.TryGetStringValue(key, out value);
		}

		#endregion
		#region TryGetDoubleValue

		/// <summary>
		/// Trys to get the double value of a configuration-entry.
		/// </summary>
		/// <param name="key">The keys of the entry.</param>
		/// <param name="value">The configuration-entry-value.</param>
		/// <returns>Returns <c>false</c> if the configuration-entry did not exist.</returns>
		public bool TryGetDoubleValue(ConfigurationEntryKey key, out double value)
		{
			// The out double is assigned by the forwarded call, so no local default is needed.
			return CoreConfiguration.TryGetDoubleValue(key, out value);
		}

		#endregion
		#region GetBoolValue

		/// <summary>
		/// Trys to get the bool value of a configuration-entry.
		/// </summary>
		/// <param name="key">The keys of the entry.</param>
		/// <param name="value">The configuration-entry-value.</param>
		/// <returns>
		/// Returns <c>false</c> if the configuration-entry did not exist.
		/// </returns>
		public bool TryGetBooleanValue(ConfigurationEntryKey key, out bool value)
		{
			// Result and out value both come straight from the configuration's TryGetBoolValue.
			return CoreConfiguration.TryGetBoolValue(key, out value);
		}

		#endregion

		#region TryGetStringValue

		/// <summary>
		/// Tries the get string value.
		/// </summary>
		/// <param name="key">The key.</param>
		/// <param name="options">The options.</param>
		/// <param name="value">The value.</param>
		public bool TryGetStringValue(ConfigurationEntryKey key, GetConfigurationOptions options, out string value)
		{
			// Parameter order differs between the two APIs: here options come before the out
			// value, while the configuration takes the out value first and options last.
			return CoreConfiguration.TryGetStringValue(key, out value, options);
		}

		#endregion
		#region TryGetDoubleValue

		/// <summary>
		/// Trys to get the double value of a configuration-entry.
		/// </summary>
		/// <param name="key">The keys of the entry.</param>
		/// <param name="options">The options for the returned configurationEntry.</param>
		/// <param name="value">The configuration-entry-value.</param>
		/// <returns>Returns <c>false</c> if the configuration-entry did not exist.</returns>
		public bool TryGetDoubleValue(ConfigurationEntryKey key, GetConfigurationOptions options, out double value)
		{
			// Same reordering as the string overload: out value second, options last in the
			// forwarded call.
			return CoreConfiguration.TryGetDoubleValue(key, out value, options);
		}

		#endregion
		#region TryGetBoolValue

		/// <summary>
		/// Trys to get the bool value of a configuration-entry.
		/// </summary>
		/// <param name="key">The keys of the entry.</param>
		/// <param name="options">The options for the returned configurationEntry.</param>
		/// <param name="value">The configuration-entry-value.</param>
		/// <returns>
		/// Returns <c>false</c> if the configuration-entry did not exist.
		/// </returns>
		public bool TryGetBooleanValue(ConfigurationEntryKey key, GetConfigurationOptions options, out bool value)
		{
			// Completes the option-aware try-reads with the same argument reordering.
			return CoreConfiguration.TryGetBoolValue(key, out value, options);
		}

		#endregion

		#region GetStringValues

		/// <summary>
		/// Gets the string values.
		/// </summary>
		/// <param name="key">The key.</param>
		public KeyValuePair<ConfigurationEntryKey, string>[] GetStringValues(ConfigurationEntryKey key)
		{
			// The array is returned exactly as the configuration produces it; this class neither
			// sorts nor filters it.
			return CoreConfiguration.GetStringValues(key);
		}

		#endregion

		#region GetStringValues

		/// <summary>
		/// Gets the string values.
		/// </summary>
		/// <param name="key">The key.</param>
		/// <param name="options">The options.</param>
		public KeyValuePair<ConfigurationEntryKey, string>[] GetStringValues(ConfigurationEntryKey key, GetConfigurationOptions options)
		{
			// Option-aware variant of the multi-value read, forwarded unchanged.
			return CoreConfiguration.GetStringValues(key, options);
		}

		#endregion

		#region GetStringEntry

		/// <summary>
		/// Gets the string entry.
		/// </summary>
		/// <param name="key">The key.</param>
		public ConfigurationEntry<string> GetStringEntry(ConfigurationEntryKey key)
		{
			// Returns the whole ConfigurationEntry wrapper built by the configuration, not just
			// its value.
			return CoreConfiguration.GetStringEntry(key);
		}

		#endregion
		#region GetDoubleEntry

		/// <summary>
		/// Gets the double entry.
		/// </summary>
		/// <param name="key">The key.</param>
		public ConfigurationEntry<double> GetDoubleEntry(ConfigurationEntryKey key)
		{
			// Typed entry for doubles; no conversion happens in this class.
			return CoreConfiguration.GetDoubleEntry(key);
		}

		#endregion
		#region GetBoolEntry

		/// <summary>
		/// Gets the bool entry.
		/// </summary>
		/// <param name="key">The key.</param>
		public ConfigurationEntry<bool> GetBoolEntry(ConfigurationEntryKey key)
		{
			return CoreConfiguration.GetBoolEntry(key);
		}

		#endregion

		#region GetStringEntry

		/// <summary>
		/// Gets the string entry.
		/// </summary>
		/// <param name="key">The key.</param>
		/// <param name="options">The options.</param>
		public ConfigurationEntry<string> GetStringEntry(ConfigurationEntryKey key, GetConfigurationOptions options)
		{
			// The entry reads that take options follow the same pass-through pattern as the value
			// reads.
			return CoreConfiguration.GetStringEntry(key, options);
		}

		#endregion
		#region GetDoubleEntry

		/// <summary>
		/// Gets a double entry.
		/// </summary>
		/// <param name="key">The key.</param>
		/// <param name="options">The options.</param>
		public ConfigurationEntry<double> GetDoubleEntry(ConfigurationEntryKey key, GetConfigurationOptions options)
		{
			return CoreConfiguration.GetDoubleEntry(key, options);
		}

		#endregion
		#region GetBoolEntry

		/// <summary>
		/// Gets a boolean entry.
		/// </summary>
		/// <param name="key">The key.</param>
		/// <param name="options">The options.</param>
		public ConfigurationEntry<bool> GetBoolEntry(ConfigurationEntryKey key, GetConfigurationOptions options)
		{
			// The last of the entry reads; options go straight to GetBoolEntry.
			return CoreConfiguration.GetBoolEntry(key, options);
		}

		#endregion

		#region RefreshCache

		/// <summary>
		/// Refreshes the cached settings.
		/// </summary>
		public void RefreshCache()
		{
			// Asks the session configuration to refresh its cache; this class has no cache of its
			// own to clear.
			CoreConfiguration.RefreshCache();
		}

		#endregion

		#endregion

		#region private members

		/// <summary>
		/// Releases unmanaged and - optionally - managed resources
		/// </summary>
		/// <param name="isDisposing">
		/// <c>true</c> to release both managed and unmanaged resources; 
		/// <c>false</c> to release only unmanaged resources.
		/// </param>
		protected virtual void Dispose(bool isDisposing)
		{
			// A second call, or a call with isDisposing false, changes nothing; only the first
			// managed disposal clears state.
			if (_isDisposed || !isDisposing)
				return;

			// Dropping the locator releases the only reference this service holds.
			_services = null;

			_isDisposed = true;
		}

		#endregion
	}
}
