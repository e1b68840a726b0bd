using System;
using update.Configuration.Contracts;
using update.Crm.Contracts;
using update.Lib.ComponentModel;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Settings;
using System.Diagnostics.CodeAnalysis;
using update.Crm.Events;
using update.Crm.Configuration;
using update.Crm.Extensions;
using update.Crm.Json;
using update.Crm.Settings;
using update.Lib.Extensions;
using update.Lib.Contracts.Jobs;

namespace update.Crm
{
	/// <summary>
	/// The CRM application.
	/// <para>
	/// It can be used as a singleton instance. The application instance is automatically made available 
	/// via <see cref="Application.Current"/> and <see cref="Application.Instance"/>.
	/// </para>
	/// </summary>
	[Export(typeof(ICrmApplication))]
	[SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly")]
	internal sealed class CrmApplication : ApplicationBase<ICrmApplication>, ICrmApplication
	{
		private IConfigurationApplication _configurationApplication;
		private ICrmBaseApplication _baseApplication;

		/// <summary>
		/// Initializes a new instance of the <see cref="CrmApplication"/> class.
		/// </summary>
		public CrmApplication()
		{
			// Scope name under which this application's services are registered.
			ServiceScope = "update/Application/Crm";
		}

		/// <summary>
		/// Gets the application settings which we assume to be immutable.
		/// </summary>
		public ICrmApplicationSettings Settings { get; private set; }

		/// <summary>
		/// Re-initializes this instance.
		/// </summary>
		public void Refresh()
		{
			// Without a configuration application there is no cache to invalidate.
			if (_configurationApplication != null)
				_configurationApplication.InvalidateCache();
		}

		/// <summary>
		/// Called when the application should be initiated.
		/// </summary>
		protected override void InitApplication()
		{
			base.InitApplication();

			// get crmbaseapplication service
			_baseApplication = Services.Get<ICrmBaseApplication>();
			// Services.Get is expected to provide the base application; this guards a null result.
			if (_baseApplication == null) throw new InvalidOperationException("The CrmBaseApplication could not be created.");

			// Initialize configuration service
			InitConfiguration();

			// Insert configuration settings provider
			Services.Get<ISettingsManager>().Providers.Insert(0, new ConfigurationSettingsProvider());

			BuiltInJsonSerializers.Register();
			BuiltInJsonDeserializers.Register();			
		}

		/// <summary>
		/// Called when the application should be loaded.
		/// </summary>
		protected override void LoadApplication()
		{
			// Load settings
			var xmlSettings = Services.Get<IXmlSettingsProvider>();
			var settings = new CrmApplicationSettings();
			// Without a CRM section the settings keep their defaults: verbose off and null mail
			// addresses.
			if (xmlSettings.GetCrmSection() != null)
				settings.Load(xmlSettings.GetCrmSection());
			Settings = settings;

			// Only set when InitConfiguration found a configuration application.
			if (_configurationApplication != null)
				Services.TryAdd(_configurationApplication);

			// Add job manager to services in default implementation
			Services.TryAdd<IJobManager>();

			// Start observing update.Lib events
			BuiltInEventHandlers.StartObserving(Services);

			// Runs last so the settings provider and services above are in place.
			ErrorMessages.Register(Services);
		}

		/// <summary>
		/// Initializes the configuration.
		/// </summary>
		private void InitConfiguration()
		{
			var configurationApp = Services.TryGet<IConfigurationApplication>();
			// Configuration is optional; without it no change notifications are tied.
			if (configurationApp == null) return;
			_configurationApplication = configurationApp;

			// Tie to configuration changes, so we can clean up CRM services
			// when we must rebuild the CRM schema as a result of configuration changes
			ConfigurationSessionAdapter.Tie(Services);
		}

		/// <summary>
		/// Deinitializes the configuration.
		/// </summary>
		private void UninitializeConfiguration()
		{
			ConfigurationSessionAdapter.Untie(Services);
		}

		/// <summary>
		/// Called when the application should be unloaded.
		/// </summary>
		/// <param name="reason">A value indicating whether the application has been unloaded due to a shutdown or somewhat else.</param>
		protected override void UnloadApplication(ComponentShutdownReason reason)
		{
			// On AppDomain unload the event handlers are left attached, since the whole domain is
			// going away.
			if (reason == ComponentShutdownReason.AppDomainUnloaded)
				return;

			StopObservingEvents();
		}

		/// <summary>
		/// Called when the application should be uninitialized.
		/// </summary>
		/// <param name="reason">A value indicating whether the application has been uninitialized due to a shutdown or somewhat else.</param>
		protected override void UninitializeApplication(ComponentShutdownReason reason)
		{
			if (reason == ComponentShutdownReason.AppDomainUnloaded)
			{
				// Only the reference is dropped on AppDomain unload; serializers stay registered
				// and configuration stays tied.
				_configurationApplication = null;
				return;
			}

			BuiltInJsonSerializers.Unregister();
			BuiltInJsonDeserializers.Unregister();			
			
			UninitializeConfiguration();
		}

		private static void StopObservingEvents()
		{
			BuiltInEventHandlers.StopObserving();
		}
	}
}
