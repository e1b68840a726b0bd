/*
 * Plug-in entry point whose Init registers this assembly with the service factory and then
 * registers its channels. Load and Dispose do no setup work.
 */
using System;
using update.Lib.Contracts.Hosting;
using System.Xml.XPath;
using update.Lib.Contracts.Services;
using System.Reflection;
using update.Lib.Extensions;
using update.Web.Base.Extensions;

namespace update.Web.Base.Channels
{
	sealed class PlugIn : IPlugIn
	{
		public void Dispose()
		{
			GC.SuppressFinalize( this );
		}

		public void Init( IServiceContainer services, XPathNavigator settingsNavigator )
		{
			IServiceFactory factory = services.Get<IServiceFactory>();
			// Both registration calls are given the assembly that holds this class.
			Assembly thisAssembly = this.GetType().Assembly;
			factory.Register( thisAssembly, true );
			factory.RegisterChannels( thisAssembly );
		}

		public void Load()
		{
		}
	}
}
