/*
 * A plug-in for the executor host whose only work happens in Init, where it registers the info
 * areas defined in its own assembly with the service factory. Dispose and Load do nothing.
 */
namespace update.Crm.Base
{
	using System.Xml.XPath;
	using global::update.Crm.Extensions;
	using global::update.Lib.Contracts.Hosting;
	using global::update.Lib.Contracts.Services;
	using global::update.Lib.Extensions;

	[ExecutorPlugIn]
	internal sealed class PlugIn : IPlugIn
	{
		#region IPlugIn implementation

		public void Dispose()
		{
		}

		public void Init(IServiceContainer services, XPathNavigator settingsNavigator)
		{
			var serviceFactory = services.Get<IServiceFactory>();
			serviceFactory.RegisterInfoAreas(this.GetType().Assembly, true);
		}

		public void Load()
		{
		}

		#endregion
	}
}
