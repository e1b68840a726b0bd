using update.Crm.Base.Extensions;
using update.Lib;
using update.Lib.Contracts.Hosting;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using System;
using System.Xml.XPath;
using update.Web.Base.Extensions;

namespace LORRALOR.Template
{
	public class PlugIn : IPlugIn
	{
		public static IServiceContainer _services;
		
		/// <summary>
		/// No unmanaged state is held.
		/// </summary>
		public void Dispose()
		{
			GC.SuppressFinalize(this);
		}

		public void Init(IServiceContainer services, XPathNavigator settingsNavigator)
		{
			// Kept in a static field so other code in this assembly can reach the host's services;
			// each call to Init replaces the value for all instances.
			_services = services;

			// ****************************************************************************************
			// This example registers the current assembly on the service factory. The service factory
			// will search and call the registration methods available on the assembly. This method is
			// representing the easiest way to integrate smaller plug-ins as everything developed will 
			// be available by assembly registration.
			// ****************************************************************************************
			var factory = _services.Get<IServiceFactory>();
			var assembly = this.GetType().Assembly;
			// Must run before RegisterChannels so the assembly's components exist when its
			// channels are wired up.
			factory.Register(assembly, true);
			factory.RegisterChannels(assembly);
		}

		public void Load()
		{
		}
	}
}
