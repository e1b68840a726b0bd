using update.Crm.Contracts;
using update.Lib.Contracts.Hosting;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using System;
using System.Xml.XPath;
using update.Crm.Contracts.Services;
using update.Crm.Extensions;
using update.Crm.Catalogs;

namespace update.Crm
{
	/// <summary>
	/// Plug in which will be loaded by core.
	/// </summary>
	[ExecutorPlugIn]
	internal sealed class PlugIn : IPlugIn
	{
		private IServiceContainer _services;

		/// <summary>
		/// Releases resources used by the instance
		/// </summary>
		public void Dispose()
		{
			// There is no finalizer here; this just drops the container reference.
			GC.SuppressFinalize(this);
			_services = null;
		}

		/// <summary>
		/// Initializes the plug in using the specified container and settings XML tree.
		/// </summary>
		/// <param name="services">The container.</param>
		/// <param name="settingsNavigator">The settings XML from configuration.</param>
		/// <remarks>
		/// The plug-in <see cref="PlugInManager"/> calls this method when the plug-in is loaded successfully.
		/// </remarks>
		public void Init(IServiceContainer services, XPathNavigator settingsNavigator)
		{
			_services = services;

			// Register built-in plugin info
			var assembly = GetType().Assembly;
			// The last argument is passed as true for this assembly's info areas.
			update.Crm.Extensions.ServiceFactoryExtensions.RegisterInfoAreas(_services.Get<IServiceFactory>(), assembly, true);
			// Fixed catalogs are registered from the same assembly as the info areas.
			services.Get<IVerticalService>().RegisterFixedCatalogs(assembly, update.Lib.Contracts.VerticalType.invalid);
		}

		/// <summary>
		/// Called after all plug-ins have been initialized.
		/// <para>
		/// It gives the plug-in the chance to do any initialization that depend on other initializations.
		/// Be careful if you try to do cross-plug-in action <br></br>
		/// because the module interdependency module load sequence might not have been determined before this method is called
		/// and might be performed even after this method has been called.
		/// </para>
		/// </summary>
		public void Load()
		{
		    // Resolving the application here, after all plug-ins ran Init, creates it with all
		    // their services registered.
		    this._services.Get<ICrmApplication>();
		}
	}
}
