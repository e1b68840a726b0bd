/*
 * Forwards maintenance requests to the core application and session, each looked up from the
 * service locator on every call rather than cached. Init must run before any member is used,
 * because each member reads the locator it stores.
 */
using System;
using update.Crm.Contracts.Services;
using update.Crm.Core.Contracts;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using ISession = update.Crm.Core.Contracts.ISession;
using IApplication = update.Crm.Core.Contracts.IApplication;

namespace update.Crm.Services
{
	[Export(typeof(IMaintenanceService), Scope = "update/Session/CrmBase")]
	sealed class MaintenanceService : IMaintenanceService, IInitAndDisposableService
	{
		/// <summary>
		/// Set only by Init and cleared by Dispose.
		/// </summary>
		IServiceLocator _services;

		#region IInitAndDisposableService Member

		public void Init(IServiceLocator services)
		{
			// A null locator is rejected here rather than failing later inside a member.
			if (services == null)
				throw new ArgumentNullException("services");

			_services = services;
		}

		public void Dispose()
		{
			GC.SuppressFinalize(this);
			_services = null;
		}
		#endregion

		#region IMaintenanceService Members

		public bool IsStatementLogEnabled
		{
			get
			{
				var coreApplication = _services.Get<IApplication>();
				return coreApplication.IsStatementLogEnabled;
			}
			set
			{
				var coreApplication = _services.Get<IApplication>();
				coreApplication.IsStatementLogEnabled = value;
			}
		}

		public void Refresh(RefreshOptions options)
		{
			// Options pass through unchanged.
			var coreSession = _services.Get<ISession>();
			coreSession.Refresh(options);
		}

		#endregion

		#region IMaintenanceService Members

		public void RefreshStationConfiguration()
		{
			var coreSession = _services.Get<ISession>();
			coreSession.ReloadStationConfiguration();
		}

		#endregion
	}
}
