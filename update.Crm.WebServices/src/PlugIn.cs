/*
 * Registers four web service types with the host's IServiceFactory when the plug-in is
 * initialized, and unregisters the same four when it is disposed. The settings navigator is not
 * read. Both methods look up the factory each time and do nothing if none is present, so the
 * plug-in still loads and unloads without it.
 */
using System.Xml.XPath;
using update.Crm.WebServices.Authentication;
using update.Crm.WebServices.Documents;
using update.Crm.WebServices.Queries;
using update.Crm.WebServices.Reporting;
using update.Lib.ComponentModel;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;

namespace update.Crm.WebServices
{
	sealed class PlugIn : PlugInBase
	{
		protected override void Init(XPathNavigator settingsNavigator)
		{
			AddNamedServiceRegistrations();
		}

		protected override void Dispose(bool isDisposing)
		{
			// Runs whatever the value of isDisposing, so the services are unregistered on every
			// dispose path.
			RemoveNamedServiceRegistrations();
		}

		void AddNamedServiceRegistrations()
		{
			var services = Services.TryGet<IServiceFactory>();
			if (services == null) return;
			services.Register(typeof(AuthenticationWebService));
			services.Register(typeof(QueryWebService));
			services.Register(typeof(DocumentsWebService));
			services.Register(typeof(ReportingWebService));
		}

		void RemoveNamedServiceRegistrations()
		{
			var services = Services.TryGet<IServiceFactory>();
			if (services == null) return;
			services.Unregister(typeof(AuthenticationWebService));
			services.Unregister(typeof(QueryWebService));
			services.Unregister(typeof(DocumentsWebService));
			services.Unregister(typeof(ReportingWebService));
		}
	}
}
