/*
 * Adds web application details to syslog-formatted log entries. These are a fixed name and product
 * name, the CRM version, the database name, and the current user's rep id and user name. The
 * version and database name are looked up once the CRM application has loaded and then reused.
 * Session details are read again on every access.
 */
using System.Collections.Generic;
using update.Crm.Contracts;
using update.Crm.Core.Contracts;
using update.Lib;
using update.Lib.ComponentModel;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Lib.Logging.Formatters;

namespace update.Web.Logging
{
    public class WebSysLogFormatter : SysLogFormatter
    {
        /// <summary>
        /// Both cached values stay null until the CRM application reports it is loaded.
        /// </summary>
        private string _productVersion;
        private string _db;

        private static IServiceLocator Services
        {
            get { return ServiceManager.BestLocator; }
        }

        protected override ApplicationLogInfo ApplicationInfo
        {
            get
            {
                var details = new List<KeyValuePair<string, string>>();
                var application = new ApplicationLogInfo
                    {
                        Name = "web",
                        ProductName = "Belnevo CRM",
                        ProductVersion = "unknown",
                        Details = details
                    };

                IServiceLocator services = Services;
                // With no service locator, the entry carries the "unknown" version and no details.
                if (services == null)
                {
                    return application;
                }

                // The lookup is repeated on every access until both values are set. When no
                // IApplication is available, _db stays null, so the version is read again each
                // time.
                if (_productVersion == null || _db == null)
                {
                    ICrmBaseApplication crmApplication = services.TryGet<ICrmBaseApplication>();
                    if (crmApplication != null && crmApplication.IsLoaded)
                    {
                        _productVersion = crmApplication.VersionString;

                        IApplication coreApplication = services.TryGet<IApplication>();
                        if (coreApplication != null)
                        {
                            _db = coreApplication.Database.DatabaseName;
                        }
                    }
                }

                // Before the application has loaded, _productVersion is null, so this replaces
                // "unknown" with null.
                application.ProductVersion = _productVersion;
                if (_db != null)
                {
                    details.Add(new KeyValuePair<string, string>("db", _db));
                }

                // When there is no session or no user, the rep and user details are left out.
                ICrmBaseSession session = services.TryGet<ICrmBaseSession>();
                if (session != null && session.User != null)
                {
                    details.Add(new KeyValuePair<string, string>("rep", System.Convert.ToString(session.User.RepId)));
                    details.Add(new KeyValuePair<string, string>("user", session.User.UserName));
                }

                return application;
            }
        }
    }
}
