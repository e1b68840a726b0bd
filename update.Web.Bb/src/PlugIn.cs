/*
 * Hands this plug-in's own assembly to the host service factory's channel registration during
 * Init; Load and Dispose do no other setup or cleanup.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Xml.XPath;
using update.Lib.Contracts.Hosting;
using update.Lib.Extensions;
using update.Web.Base.Extensions;

namespace update.Web.Bb
{
	[SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses")]
	internal sealed class PlugIn : IPlugIn
	{
		public void Dispose()
		{
			GC.SuppressFinalize(this);
		}

		public void Init(update.Lib.Contracts.Services.IServiceContainer services, XPathNavigator settingsNavigator)
		{
			// GetType().Assembly is the assembly that contains PlugIn. The settingsNavigator
			// argument is not read.
			services.Get<update.Lib.Contracts.Services.IServiceFactory>().RegisterChannels(GetType().Assembly);
		}

		public void Load()
		{
		}
	}
}
