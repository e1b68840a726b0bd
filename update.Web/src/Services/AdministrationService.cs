/*
 * Collects a diagnostic snapshot of the current web session into a SystemInfo object, and can
 * format that snapshot as a plain-text e-mail and send it. BuildSystemInfo resolves every
 * dependency from the service locator on each call and fills the culture, user, tenant,
 * configuration, rights, plug-in, path and version sections. A super user may name another user,
 * and the user and configuration sections are then reloaded for that user. SendSystemInfoAsMail
 * takes a finished SystemInfo, picks a sender address and renders the body through the static
 * Build* and Write helpers. It then hands the message to the e-mail provider.
 */
#define CODE_ANALYSIS

using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Net.Mail;
using System.Reflection;
using System.Text;
using System.IO;
using System.Linq;
using System.Web;
using update.Crm;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Exceptions;
using update.Crm.Contracts.Services;
using update.Crm.Core.Contracts;
using update.Crm.Data;
using update.Crm.Extensions;
using update.Crm.Filters;
using update.Configuration;
using update.Configuration.Contracts;
using update.Configuration.Lib;
using update.Configuration.Contracts.Services;
using update.Configuration.Extensions;
using update.Lib.Extensions;
using update.Lib.Contracts;
using update.Lib.Contracts.Exceptions;
using update.Lib.Contracts.Hosting;
using update.Lib.Contracts.Services;
using update.Lib.Contracts.Sessions;
using update.Lib.ComponentModel;
using update.Lib.Logging;
using update.Web;
using update.Web.Lib;
using update.Web.Contracts;
using update.Web.Contracts.Offline;
using IConfiguration = update.Configuration.Contracts.IConfiguration;
using Filter = update.Crm.Filters.Filter;
using Attribute = System.Attribute;

namespace update.Web.Services
{
    /// <summary>
    ///  Debug information service.
    /// </summary>
    [Export(typeof(IAdministrationService), Scope = "update/Session/CrmBase")]
    public sealed class AdministrationService : IAdministrationService
    {
        //
        // Members
        //

        private const string DefaultEmailAddress = "support@crm-vendor.example";

        /// <summary>
        /// Every service used by this class is resolved from this locator at call time; no resolved
        /// service is cached in fields.
        /// </summary>
        private readonly IServiceLocator _services;

        //
        // Constructor
        //

        /// <summary>
        ///   Initializes a new instance of the <see cref="AdministrationService"/> class.
        /// </summary>
        ///
        /// <param name="services">
        ///   The service locator. See also <seealso cref="IServiceLocator" />.
        /// </param>
        public AdministrationService(IServiceLocator services)
        {
            _services = services;
        }
        #region services

        #region SendSystemInfoAsMail
        /// <summary>Sends <see cref="SystemInfo"/> as mail.</summary>
        /// <param name="emailAddress">
        ///   Semicolon separated list of e-mail addresses.  
        /// </param>
        /// <param name="systemInfo">Instance of <see cref="SystemInfo" />.</param>
        public void SendSystemInfoAsMail(string emailAddress, SystemInfo systemInfo)
        {
            // Each entry between semicolons becomes a separate To recipient; entries are passed to
            // MailAddress exactly as split, without trimming.
            string[] addresses = emailAddress.Split(";");

            // The sender comes from the current user's record when it holds a valid SMTP address,
            // otherwise from the fixed default address (see BuildEmailSender).
            MailMessage message = new MailMessage { From = BuildEmailSender() };

            foreach (string address in addresses)
            {
                message.To.Add(new MailAddress(address));
            }

            message.Subject = systemInfo.Caption;
            message.BodyEncoding = Encoding.UTF8;
            // The body is rendered from the given SystemInfo as is, so sections that were hidden
            // or cleared while building it are simply left out.
            message.Body = BuildEmailBody(systemInfo);

            var mailer = _services.Get<IEmailSendProvider>();
            mailer.Send(new EmailSendArguments(message));
        }
        #endregion

        #region IsValidUserName
        /// <summary>
        ///   Returns a value if the user name is valid or not.
        /// </summary>
        public bool IsValidUserName(string userName)
        {
            // Requests no extra fields, so the lookup only checks whether a record whose field 1
            // equals the name exists.
            return FindUser(userName) != null;
        }
        #endregion

        #region BuildSystemInfo

        /// <summary>
        ///   Creates a new instance of <see cref="SystemInfo" />.
        /// </summary>
        ///
        /// <exception cref="RecordNotFoundException">
        ///   Non-index user has entered.
        /// </exception>
        public SystemInfo BuildSystemInfo(string userName = null)
        {
            IServiceLocator services = _services;
            IWebSession webSession = services.Get<IWebSession>();
            ICrmBaseSession crmBaseSession = services.Get<ICrmBaseSession>();
            IConfigurationSession config = services.Get<IConfigurationSession>();
            ICrmBaseApplication baseApplication = services.Get<ICrmBaseApplication>();
            ICrmApplication crmApplication = services.Get<ICrmApplication>();
            IWebApplication application = services.Get<IWebApplication>();
            ICrmProcessService processService = services.Get<ICrmProcessService>();
            IPhoneService phoneService = services.Get<IPhoneService>();
            ISessionManager sessionManager = services.Get<ISessionManager>();
            // TryGet is used here, unlike the other lookups, so a missing offline manager leaves
            // this null and IsOfflineClient becomes false.
            IOfflineClientManager offline = services.TryGet<IOfflineClientManager>();

            // Outside an HTTP request this is null, and UserAgent is then set to null.
            HttpContext httpContext = HttpContext.Current;
            IWebApplicationSettings settings = application.Settings;

            ICrmPrincipalBase user = crmBaseSession.User;

            IBusinessObject bedInfo = null;
            // Reads at most one row for BatchGeocodingRemainingLimit; a BusinessLogicException is
            // swallowed so bedInfo stays null and that value becomes an empty string.
            try
            {
                QueryCommand query = new QueryCommand();

                query.Statement.From("T3").As("Root").Select("Text").Where("Process = 10000");
                query.MaxRows = 1;
                bedInfo = query.Execute(services).TryGetFirstBusinessObject();
            }
            catch (BusinessLogicException)
            {
            }

            ITypeConverter converter = crmBaseSession.TypeConverter;

            IConfiguration configuration = config.Configuration;

            #region SystemInfo ...

            // Date, time and decimal formats come from the session's type converter, so they
            // reflect the session culture rather than the server culture. The decimal separator is
            // the currency one.
            SystemInfo result = new SystemInfo
            {
                DateFormat = converter.DateTimeFormat.DateFormat,
                TimeSeparator = converter.DateTimeFormat.TimeSeparatorChar.ToString(CultureInfo.InvariantCulture),
                DecimalSeparator = converter.NumberFormatInfo.CurrencyDecimalSeparator,

                Caption = string.Format(CultureInfo.InvariantCulture, "{0}: System Info, {1}", webSession.Application.Settings.Name, WebRequest.Current.HostUri),
                UserAgent = httpContext == null ? null : httpContext.Request.UserAgent,
                NumberOfSessions = sessionManager.NumberOfSessions,

                IsSuperUser = user.IsSuperUser,

                IsOfflineClient = (offline != null && offline.Settings.ThisMachinesRole == MachineRole.Client),
                EmailAddress = crmApplication.Settings.SupportEmailAddress,

                BatchGeocodingRemainingLimit = (bedInfo != null) ? bedInfo.Get(11) : string.Empty,
                PlugIns = BuildPlugIns(),

                UserName = user.UserName,

                RepName = user.RepName,
                UserGroup = user.RepGroupId.ToString(CultureInfo.InvariantCulture),
                Tenant = FormatTenant(user.Rep),

                StationNumber = crmBaseSession.Application.StationNumber,

                Configurations = BuildConfigurations(configuration),
                Rights = BuildRights(services),

                Roles = processService.GetCurrentRoles(),
                //      #41148
                PhoneProfile = phoneService.IsEnabled ? phoneService.GetDefaultProfile() : update.Configuration.Texts.Current.TXT_SystemInfo_text_28,
            };

            #endregion

            #region Language

            // The language section is only set for a valid uid; name and description are filled
            // only when the configuration holds a setting for it.
            LanguageUid uid = crmBaseSession.Language;
            if (uid.IsValid)
            {
                SystemInfoLanguage language = new SystemInfoLanguage
                {
                    Uid = uid,
                };

                LanguageSetting setting = config.GetUnitService<ILanguageSettingService>().GetUnit(uid);

                if (setting != null)
                {
                    language.Name = setting.Name;
                    language.Description = setting.Description;
                }

                result.Language = language;
            }

            #endregion

            #region Paths

            // Paths are hidden only when the web config value is exactly "1"; a missing value
            // (default empty) or any other value shows them.
            if (configuration.GetWebConfigValue("System.Information.HidePath", string.Empty) != "1")
            {
                WebRequest request = WebRequest.Current;

                result.Paths = new SystemInfoPaths
                {
                    ServerPath = request.HostUri,
                    ApplicationPath = request.ApplicationPath,
                    UrlPath = request.ApplicationUri,
                    UploadPath = settings.UploadPath,
                };
            }

            #endregion
            #region Version

            if (configuration.GetWebConfigValue("System.Information.HideVersionInfo", string.Empty) != "1")
            {
                // When a launcher port greater than zero is configured, the launcher version is
                // reported; otherwise the version of the "update.web.client" browser plug-in is
                // reported. A null version is kept as null.
                Version plugInVersion = configuration.GetWebConfigValue("System.LauncherPort", 0) > 0
                    ? BrowserPlugInTools.GetLauncherVersion()
                    : BrowserPlugInTools.GetPlugInVersion("update.web.client");

                result.Version = new SystemInfoVersion
                {
                    Version = baseApplication.VersionString,
                    WebVersion = WebEnvironment.Version.ToString(),
                    ConfigurationDatabaseVersion = config.Application.GetDatabaseVersion(),
                    PatchHistory = WebEnvironment.PatchHistory.History,
                    PlugInVersionAsOnServer = plugInVersion == null ? null : plugInVersion.ToString(),
                };

                // Any current patch history is appended after a blank line to the web
                // environment's history. For example, "A" plus "B" gives "A\r\n\r\nB".
                string patchHistory = baseApplication.BuildVersionString(VersionStringType.CurrentPatchHistory);

                if (string.IsNullOrEmpty(patchHistory) == false)
                {
                    result.Version.PatchHistory += "\r\n\r\n";
                    result.Version.PatchHistory += patchHistory;
                }
            }

            #endregion

            // Non-super users always get their own data back, and the userName argument is
            // ignored.
            if (crmBaseSession.User.IsSuperUser == false)
            {
                return result;
            }

            if (string.IsNullOrEmpty(userName))
            {
                userName = result.UserName;
            }

            // The comparison ignores case, so naming yourself, in any casing, returns the caller's
            // own snapshot unchanged.
            if (string.Compare(result.UserName, userName, StringComparison.OrdinalIgnoreCase) == 0)
            {
                return result;
            }

            result.UserName = userName;

            // Requests only field 0, which is the only field read from this record below.
            IBusinessObject user2 = FindUser(userName, 0);

            if (user2 == null)
            {
                // The message quotes the unknown name followed by a localized text.
                throw new RecordNotFoundException(string.Format(CultureInfo.InvariantCulture, "'{0}' {1}", userName, Configuration.Texts.Current.TXT_SystemInfo_text_35));
            }

            // Field 0 of the user record is the key matched against field 0 of the record looked
            // up next.
            string langId = user2.Get(0);

            // The field ids passed here must include every field read below (3 for the name, 2 for
            // the group, 4003 for the tenant id, 65 for the tenant name); fields not requested are not loaded.
            IBusinessObject rep = services.GetInfoAreaService("ID").FindFirst(Filter.Equals(0, langId), 0, 2, 3, 4003, 65);

            if (rep != null)
            {
                result.RepName = rep.Get(3);

                int userGroup = rep.GetInt32(2);
                result.UserGroup = userGroup.ToString(CultureInfo.InvariantCulture);

                result.Tenant = FormatTenant(rep);

                // The user name is upper-cased with the current culture before the lookup, and the
                // group just read is passed along.
                User user3 = Configuration.Lib.UserTools.GetUser(userName.ToUpper(CultureInfo.CurrentCulture), userGroup, config.ApplicationType);
                // The target user's configuration is loaded in the caller's configuration
                // language.
                IConfiguration configuration2 = config.Application.GetConfiguration(user3.ConfigurationId, configuration.Language);

                result.Configurations = BuildConfigurations(configuration2);
                // Language and rights were taken from the caller's session, so they are cleared
                // rather than shown alongside another user's data.
                result.Language = null;
                result.Rights = null;
            }

            return result;
        }

        #endregion
        #endregion

        #region helpers

        /// <summary>
        /// Looks up the record whose field 1 equals userName; fieldIds selects which fields are
        /// loaded with it.
        /// </summary>
        private IBusinessObject FindUser(string userName, params int[] fieldIds)
        {
            var service = _services.GetInfoAreaService("US");
            return service.FindFirst(Filter.Equals(1, userName), fieldIds);
        }

        #region BuildConfigurations

        /// <summary>
        /// Walks from the given configuration up its Parent chain, so the list runs from the most
        /// specific configuration to the root, skipping dummy configurations.
        /// </summary>
        private static IList<SystemInfoConfiguration> BuildConfigurations(IConfiguration config)
        {
            List<SystemInfoConfiguration> result = new List<SystemInfoConfiguration>();

            try
            {
                while (config != null)
                {
                    if (config.IsDummyConfiguration)
                    {
                        config = config.Parent;
                        continue;
                    }

                    SystemInfoConfiguration item = new SystemInfoConfiguration();

                    // The offline counterpart is recorded only for a configuration that has one
                    // (id >= 0) and only when the application itself is not running offline.
                    if (
                        (config.OfflineConfigurationId >= 0) &&
                        (config.Application.IsOffline == false)
                    )
                    {
                        IConfiguration offline = config.OfflineConfiguration;

                        item.OfflineName = offline.Name;
                        item.OfflineConfigId = offline.Id;
                    }

                    item.Name = config.Name;
                    item.ConfigId = config.Id;

                    result.Add(item);

                    config = config.Parent;
                }
            }
            catch (Exception e)
            {
                // Any failure is logged and the entries gathered so far are returned, so a partial
                // chain can still be reported.
                Log.Current.Error(LogFacilities.Default, "Failed to construct configuration-name/-id string for system information.", e);

                // Corrupting-state exceptions are rethrown instead of being turned into a partial
                // result.
                if (e.IsCorruptingState())
                {
                    throw;
                }

                return result;
            }

            return result;
        }

        #endregion
        #region BuildRights

        private static IRight[] BuildRights(IServiceLocator services)
        {
            // Rights without a name are dropped, since the e-mail lists rights by name only.
            return services.Get<ISecurityService>().GetCurrentRights().Where(delegate(IRight r)
            {
                return (string.IsNullOrEmpty(r.Name) == false);
            }).ToArrayOrNull();
        }

        #endregion
        #region BuildPlugIns

        private static IList<SystemInfoPlugIn> BuildPlugIns()
        {
            // Each reported plug-in is described by the assembly that defines its type: the
            // assembly's name, version and optional description attribute.
            IHostingEnvironment environment = HostingEnvironment.Current;
            List<SystemInfoPlugIn> result = new List<SystemInfoPlugIn>();

            // Entries that name only an assembly have no plug-in instance.
            foreach (IPlugIn plugIn in environment.PlugIns.Where(p => p != null))
            {
                Assembly assembly = plugIn.GetType().Assembly;
                AssemblyName name = assembly.GetName();

                // Assemblies without a description attribute get a null Description, and the
                // e-mail then omits the parenthesized part.
                AssemblyDescriptionAttribute attribute = (AssemblyDescriptionAttribute)Attribute.GetCustomAttribute(assembly, typeof(AssemblyDescriptionAttribute));

                result.Add(new SystemInfoPlugIn
                {
                    Name = name.Name,
                    Version = name.Version.ToString(),
                    Description = (attribute == null) ? null : attribute.Description,
                });
            }

            return result;
        }

        #endregion

        #region FormatTenant

        /// <summary>
        /// Returns null for a missing record or a tenant id of 0. Otherwise it returns "name (id)",
        /// e.g. field 65 "North" with id 12 gives "North (12)". It is used both for the session
        /// user's record and for another user's record.
        /// </summary>
        private static string FormatTenant(IBusinessObject rep)
        {
            if (rep == null)
            {
                return null;
            }

            // The tenant id and name are read from fields 4003 and 65, so callers must have loaded
            // both.
            int tenantId = rep.GetInt32(4003);

            return (tenantId == 0) ? null : String.Format(CultureInfo.InvariantCulture, "{0} ({1})", rep.Get(65), tenantId);
        }

        #endregion

        /// <summary>
        /// The #define CODE_ANALYSIS at the top keeps this SuppressMessage attribute in the
        /// compiled output. It is conditional on that symbol.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        private MailAddress BuildEmailSender()
        {
            ICrmPrincipalBase user = _services.Get<ICrmBaseSession>().User;

            // The record matching the formatted rep id is loaded with field 27 only, and that
            // field is read as the candidate sender address.
            IBusinessObject repInfo = _services.GetInfoAreaService("ID").FindFirst(Filter.Equals(0, RepTools.FormatId(user.RepId)), 27);

            if (repInfo != null)
            {
                string emailAddress = repInfo.Get(27);
                // Only an address that passes the SMTP check is used; otherwise control falls
                // through to the default sender.
                if (emailAddress.IsSmtpEmailAddress())
                {
                    return new MailAddress(emailAddress, user.RepName);
                }
            }

            IWebApplication application = _services.Get<IWebApplication>();
#pragma warning disable 612,618
            return new MailAddress(DefaultEmailAddress, application.Settings.Name);
#pragma warning restore 612,618
        }

        /// <summary>
        /// Lines are written in a fixed order: user details, rights, configurations, culture, then
        /// the optional paths, version and plug-in sections, and finally the free text. Optional
        /// parts are skipped when null.
        /// </summary>
        private static string BuildEmailBody(SystemInfo info)
        {
            StringBuilder sb = new StringBuilder();
            var writer = new StringWriter(sb);

            Write(writer, Configuration.Texts.Current.TXT_SystemInfo_text_5, info.UserName);
            Write(writer, Configuration.Texts.Current.TXT_SystemInfo_text_14, info.RepName);
            Write(writer, Configuration.Texts.Current.TXT_SystemInfo_text_7, info.UserGroup);
            // The tenant line appears only when a tenant was formatted, i.e. for a non-zero tenant
            // id.
            if (!String.IsNullOrEmpty(info.Tenant))
            {
                Write(writer, Configuration.Texts.Current.TXT_SystemInfo_text_36, info.Tenant);
            }

            Write(writer, Configuration.Texts.Current.TXT_SystemInfo_text_37, info.StationNumber.ToString(CultureInfo.InvariantCulture));

            if (info.Language != null)
            {
                Write(writer, Configuration.Texts.Current.TXT_SystemInfo_text_15, info.Language.Uid.ToString());
            }

            Write(writer, Configuration.Texts.Current.TXT_SystemInfo_text_44, BuildEmailRights(info));
            Write(writer, Configuration.Texts.Current.TXT_SystemInfo_text_16, BuildEmailConfiguration(info));
            Write(writer, Configuration.Texts.Current.TXT_SystemInfo_text_27, info.PhoneProfile);
            Write(writer, Configuration.Texts.Current.TXT_SystemInfo_text_24, info.UserAgent);
            Write(writer, Configuration.Texts.Current.TXT_SystemInfo_text_22, info.DateFormat);
            Write(writer, Configuration.Texts.Current.TXT_SystemInfo_text_23, info.TimeSeparator);
            Write(writer, Configuration.Texts.Current.TXT_SystemInfo_text_30, info.DecimalSeparator);

            SystemInfoPaths p = info.Paths;
            if (p != null)
            {
                Write(writer, Configuration.Texts.Current.TXT_SystemInfo_text_17, p.ServerPath);
                Write(writer, Configuration.Texts.Current.TXT_SystemInfo_text_19, p.UrlPath);
                Write(writer, Configuration.Texts.Current.TXT_SystemInfo_text_18, p.ApplicationPath);
                Write(writer, Configuration.Texts.Current.TXT_SystemInfo_text_29, p.UploadPath);
            }

            SystemInfoVersion v = info.Version;
            if (v != null)
            {
                Write(writer, Configuration.Texts.Current.TXT_SystemInfo_text_9, v.Version);
                Write(writer, Configuration.Texts.Current.TXT_SystemInfo_text_20, v.WebVersion);
                Write(writer, Configuration.Texts.Current.TXT_SystemInfo_text_25, v.ConfigurationDatabaseVersion);
                // The phone version line is written only when it holds text.
                if (!string.IsNullOrEmpty(v.PhoneVersion))
                {
                    Write(writer, Configuration.Texts.Current.TXT_SystemInfo_text_26, v.PhoneVersion);
                }
                Write(writer, Configuration.Texts.Current.TXT_SystemInfo_text_38, v.PatchHistory);
            }

            IList<SystemInfoPlugIn> pi = info.PlugIns;
            if (pi != null)
            {
                writer.Write("{0,25}\r\n", Configuration.Texts.Current.TXT_SystemInfo_text_50);
                foreach (SystemInfoPlugIn plugIn in pi)
                {
                    writer.Write("{0,25}{1} {2}", string.Empty, plugIn.Name, plugIn.Version);
                    if (!string.IsNullOrEmpty(plugIn.Description))
                    {
                        writer.Write(" ({0})", plugIn.Description);
                    }
                    writer.Write("\r\n");
                }
            }
            Write(writer, Configuration.Texts.Current.TXT_SystemInfo_text_1, info.Text);

            // Closing the writer does not discard the builder's content, so sb still holds the
            // whole body.
            writer.Close();

            return sb.ToString();
        }

        /// <summary>
        /// Joins all configurations with " / ", putting each offline counterpart in brackets before
        /// its online entry. For example, A(#5) with offline B(#7) followed by Root(#1) gives "[B
        /// (#7)] / A (#5) / Root (#1)".
        /// </summary>
        private static string BuildEmailConfiguration(SystemInfo info)
        {
            StringBuilder config = new StringBuilder();

            foreach (SystemInfoConfiguration cic in info.Configurations)
            {
                if (cic.OfflineConfigId >= 0)
                {
                    // The separator is added only when something precedes it, so the result never
                    // starts with " / ".
                    if (config.Length > 0)
                    {
                        config.Append(" / ");
                    }
                    config.Append("[");
                    config.AppendFormat("{0} (#{1})", cic.OfflineName, cic.OfflineConfigId);
                    config.Append("]");
                }

                if (config.Length > 0)
                {
                    config.Append(" / ");
                }
                config.AppendFormat("{0} (#{1})", cic.Name, cic.ConfigId);
            }

            return config.ToString();
        }

        /// <summary>
        /// Returns null when rights were cleared, as happens when another user's data was loaded.
        /// Otherwise it returns the names joined with " / ", or an empty string for an empty list.
        /// </summary>
        private static string BuildEmailRights(SystemInfo info)
        {
            if (info.Rights == null)
            {
                return null;
            }

            string list = String.Empty;

            foreach (IRight r in info.Rights)
            {
                if (list.Length > 0)
                {
                    list += " / ";
                }
                list += r.Name;
            }

            return list;
        }

        #region Write

        /// <summary>
        /// Trailing colons are trimmed from the caption, which is then right-aligned in 25 columns,
        /// and the value is quoted. For example, "User:" with "ABC" gives 21 spaces, "User: 'ABC'".
        /// A null value prints as ''.
        /// </summary>
        private static void Write(TextWriter writer, string caption, string value)
        {
            writer.Write("{0,25}: '{1}'\r\n", caption.TrimEnd(':'), value);
        }

        #endregion

        #endregion
    }
}
