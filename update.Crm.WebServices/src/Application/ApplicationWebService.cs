/*
 * Serves application metadata and setup checks as WCF operations. GetVersion and
 * GetMaintenanceInfo open a scope for the caller's session id. Inside it they resolve the base
 * application and the core application from the current session and copy version, vertical,
 * station, default language, application type and CRM database type into the response. The
 * configuration database type is always reported as MariaDb. GetMaintenanceInfo also adds the
 * maintenance user's name and language. ValidateSetup takes no session and reports problems found
 * under the application's base directory.
 */
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Activation;
using update.Crm.Core.Contracts;
using update.Crm.Extensions;
using update.Lib.Contracts;
using update.Lib.ComponentModel;
using update.Lib.Extensions;
using update.Lib.Setup;
using IApplication = update.Crm.Core.Contracts.IApplication;

namespace update.Crm.WebServices.Application
{
	[AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
	[ServiceBehavior(AddressFilterMode = AddressFilterMode.Any)]
	public class ApplicationWebService : IApplicationWebService
	{
		#region Public methods

		public GetVersionResponse GetVersion(string sessionId)
		{
			// Session.Current is read only inside this using block, so the scope has to be open
			// before any service is resolved.
			using (Session.EnsureScope(sessionId))
			{
				var sc = Session.Current;
				var app = sc.Get<Contracts.ICrmBaseApplication>();
				var coreApp = sc.Get<IApplication>();

				return new GetVersionResponse
				{
					Version = app.VersionString,
					Vertical = app.Vertical,
					StationNumber = app.StationNumber,
					DefaultLanguage = app.DefaultLanguage,
					ApplicationType = app.ApplicationType,
					CrmDatabaseType = coreApp.Database.DatabaseType,
					ConfigurationDatabaseType = DatabaseType.MariaDb
				};
			}
		}

		public IList<SetupIssue> ValidateSetup()
		{
			// Each validator issue is copied into a SetupIssue data contract so it can be
			// serialized, and ToList materializes the list before it is returned.
			return SetupValidator.Validate(System.AppDomain.CurrentDomain.BaseDirectory)
				.Select(i => new SetupIssue
				{
					Text = i.Text,
					AdditionalInfo = i.AdditionalInfo,
					Severity = i.Severity
				})
				.ToList();
		}

		public MaintenanceInfo GetMaintenanceInfo(string sessionId)
		{
			using (Session.EnsureScope(sessionId))
			{
				var sc = Session.Current;
				var app = sc.Get<Contracts.ICrmBaseApplication>();
				var coreApp = sc.Get<IApplication>();
				// Stays Invalid when no Maintenance special user is configured, and callers then
				// receive that value instead of a language.
				var maintenanceUID = LanguageUid.Invalid;
				string maintenanceUsername;
				if (app.SpecialUserNames.TryGetValue("Maintenance", out maintenanceUsername))
				{
					// A session for the Maintenance user is created only to read its language and
					// is disposed right after.
					using (var session = app.CreateSpecialUserSession("Maintenance"))
						maintenanceUID = session.Language;
				}

				return new MaintenanceInfo
				{
					Version = app.VersionString,
					Vertical = app.Vertical,
					StationNumber = app.StationNumber,
					DefaultLanguage = app.DefaultLanguage,
					ApplicationType = app.ApplicationType,
					CrmDatabaseType = coreApp.Database.DatabaseType,
					ConfigurationDatabaseType = DatabaseType.MariaDb,
					MaintenanceUser = maintenanceUsername,
					MaintenanceLanguage = maintenanceUID,
				};
			}
		}

		#endregion // Public methods
	}
}
