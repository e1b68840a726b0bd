/*
 * Handles the mobile client's authentication endpoint, picking a branch from the request's
 * "Method" value: a connection check, a redirect to an external ticket-based document server,
 * logout, or a login. Connection check, document redirect and logout skip the
 * minimum-client-version gate; every other method value passes through it first and then runs
 * either the RAS-based login or the regular login. Both login paths follow the same order: install
 * the shared configuration policy on the session, resolve language and an optional new password,
 * log in with a person check attached to PostLogin, record the client version, then write an
 * element with "authenticated" and optional server and session blocks. The session block includes
 * tenant numbers gathered lazily from the "M3" and "M2" info areas while it is written. Each
 * branch that returns normally writes one JSON element to the writer built over the request
 * output.
 */
namespace update.Mobile.Services
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.IO;
    using System.Net;
    using System.Reflection;
    using System.Security;
    using System.Text;
    using System.Web.Security;
    using System.Xml;

    using update.Configuration;
    using update.Configuration.Contracts;
    using update.Configuration.Contracts.Services;
    using update.Configuration.Extensions;
    using update.Configuration.Lib;
    using update.Crm;
    using update.Crm.BusinessObjects;
    using update.Crm.Contracts;
    using update.Crm.Contracts.BusinessObjects;
    using update.Crm.Contracts.Events;
    using update.Crm.Contracts.Exceptions;
    using update.Crm.Contracts.Filters;
    using update.Crm.Contracts.InfoAreaServices;
    using update.Crm.Contracts.Services;
    using update.Crm.Core.Contracts;
    using update.Crm.Extensions;
    using update.Crm.Filters;
    using update.Lib;
    using update.Lib.Contracts;
    using update.Lib.Contracts.Exceptions;
    using update.Lib.Contracts.Services;
    using update.Lib.Extensions;
    using update.Lib.Logging;
    using update.Lib.Web;
    using update.Mobile.Services.Extensions;
    using update.Mobile.Services.Lib;
    using update.Mobile.SynchronizationLogger;
    using update.Web.Base.Contracts;
    using update.Web.Base.Contracts.Channels;
    using Filter = update.Crm.Filters.Filter;
    using LoginRequest = update.Crm.Contracts.LoginRequest;
    using ApplicationType = update.Crm.Core.Contracts.ApplicationType;

    /// <summary>
    /// Exported under the name and scope given here and also marked IAllowAnonymousAccess, since
    /// the login and connection-check branches must run before the session has authenticated.
    /// </summary>
    [Export(Name = "MobileService/Authenticate", Scope = "update/Application")]
    public sealed class AuthenticationService : IMobileService, IVersionedService, IAllowAnonymousAccess
    {
        /// <summary>
        /// Reports that requests are handled synchronously; ProcessRequest writes its whole
        /// response before returning.
        /// </summary>
        public bool SupportsAsynchronousExecution => false;

        [SuppressMessage("update.FxCop.NamingRules", "NC1005:MethodNaming")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Qlik")]
        private static readonly LogFacility _logFacilityQlikView = new LogFacility("QlikView");
        /// <summary>
        /// One policy instance, keeping legacy placeholders, that HookSession hands to every
        /// session it touches; because it is shared static state, treat its settings as read-only
        /// after construction.
        /// </summary>
        private static readonly ConfigurationLegacyPolicy _configurationLegacyPolicy = new ConfigurationLegacyPolicy
                                                                                           {
                                                                                               KeepLegacyPlaceholders =
                                                                                                   true
                                                                                           };

        /// <summary>
        /// Version of the assembly that contains this class; WriteSessionInformation reports it as
        /// "webversion".
        /// </summary>
        public static Version AssemblyVersion
        {
            get
            {
                return Assembly.GetExecutingAssembly().GetName().Version;
            }
        }

        /// <summary>
        /// Protocol version of this service returned through IVersionedService;
        /// WriteServerInformation lists it next to the service name for every registered service.
        /// </summary>
        public string Version
        {
            get
            {
                return "1.2";
            }
        }

        /// <summary>
        /// No extra version text; the server-info service list receives null in this slot.
        /// </summary>
        public string VersionInfo
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// The dispatch order matters: "CheckConnection", "QlikViewAuthenticate" and "Logout" are
        /// answered before the version gate, so outdated clients can still probe and log out. Any
        /// other value, including a missing or unknown Method, reaches ClientOutdated and then
        /// either RasLogOn for "RASLogon" or LogOn otherwise. For example, Method "Foo" from an
        /// up-to-date client is treated as a regular login.
        /// </summary>
        public void ProcessRequest(RequestContext context)
        {
            // Every helper below writes into this single writer, so exactly one of them may open a
            // response element per request.
            var writer = new MobileJsonWriter(context.Output);
            var method = context["Method"];
            if (method == "CheckConnection")
            {
                CheckConnection(writer);
            }
            else if (method == "QlikViewAuthenticate")
            {
                QlikViewAuthenticate(context, writer);
            }
            else if (method == "Logout")
            {
                Logout(context, writer);
            }
            else if (!ClientOutdated(context, writer))
            {
                if (method == "RASLogon")
                {
                    RasLogOn(context, writer);
                }
                else
                {
                    // Fallback for every method name not matched above, including an absent one.
                    LogOn(context, writer);
                }
            }
        }

        [SuppressMessage("update.FxCop.NamingRules", "NC1005:MethodNaming")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Qlik")]
        private static void QlikViewAuthenticate(RequestContext context, IChannelWriter jsonWriter)
        {
            // The ticket is issued for the logged-in CRM user, so an unauthenticated session is
            // answered immediately without contacting the server.
            if (!context.Services.Get<ICrmBaseSession>().IsAuthenticated())
            {
                WriteNotAuthenticated(jsonWriter);
                return;
            }

            var configuration = context.Services.Get<IConfigurationSession>().Configuration;
            var documentName = context["documentname"];
            var serverName = configuration["QlikView.Server"];
            var userLogin = context["userlogin"];
            var protocol = configuration["QlikView.ConnectionType"] != null
                               ? string.Format(CultureInfo.InvariantCulture, "{0}://", configuration["QlikView.ConnectionType"])
                               : "http://";
            var loginMethod = context["loginmethod"];
            var targetUrl = string.Empty;

            // Without a configured server the local machine name is used, which assumes the
            // document server runs on the same host.
            if (string.IsNullOrEmpty(serverName))
            {
                serverName = Environment.MachineName;
            }

            // Uri.EscapeDataString throws ArgumentNullException for a null string, so the request
            // must carry a "documentname" value; spaces and similar characters are
            // percent-encoded.
            var backUrl = protocol + serverName + "/QvAJAXZfc/opendoc.htm?document="
                          + Uri.EscapeDataString(documentName);
            var tryUrl = protocol + serverName + "/WebSiteQlikViewTest/About.asp";

            if (!string.IsNullOrEmpty(loginMethod) && string.Equals(loginMethod, "AD"))
            {
                var loginFilesService = new LoginFile(context.Services);
                var loginFile =
                    context.Services.FromInfoArea("US").Select(loginFilesService.Schema.FieldIds).Where(
                        Filter.Equals(1, context.Session.User.UserName)).ExecuteSingle().As<LoginFile>();

                userLogin += loginFile.Windowsusername;

                Log.Current.Debug(_logFacilityQlikView, $"Windows User name: {userLogin}");
            }

            // Second fallback: the e-mail address of the current membership user, when
            // Membership.GetUser() finds one.
            if (String.IsNullOrEmpty(userLogin))
            {
                MembershipUser user = Membership.GetUser();
                if (user != null)
                {
                    userLogin = user.Email;
                }
            }

            // Thrown out of ProcessRequest, so in this case no response element is written by this
            // service.
            if (String.IsNullOrEmpty(userLogin))
            {
                throw new ArgumentException("Failed to authenticate with QlickView! No user name has been specified!");
            }

            Log.Current.Debug(_logFacilityQlikView, $"Document name: {documentName}");
            Log.Current.Debug(_logFacilityQlikView, $"Server name: {serverName}");
            Log.Current.Debug(_logFacilityQlikView, $"User name: {userLogin}");
            
            // The ticket body names only the user (no groups); the POST carries the process's
            // default credentials and has a 10000 ms timeout. ExecuteWebTicketRequest returns null
            // instead of throwing on any failure.
            string result = ExecuteWebTicketRequest(GenerateWebTicketXml(userLogin, string.Empty), new Uri(protocol + serverName + "/QvAJAXZfc/GetWebTicket.aspx"), false, 10000);

            Log.Current.Debug(_logFacilityQlikView, $"Result ticket received: {!String.IsNullOrEmpty(result)}");

            // With no response the target URL stays empty, and the client still receives a
            // redirectUrl element holding "".
            if (String.IsNullOrEmpty(result))
            {
                Log.Current.Debug(_logFacilityQlikView, "No result");
            }
            else
            {
                // XmlDocument.LoadXml throws XmlException when the body is not well-formed XML,
                // and that exception leaves this method; "//_retval_" picks the first such element
                // anywhere in the document.
                var xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(result);
                XmlNode xmlNode = xmlDoc.SelectSingleNode("//_retval_");

                if (xmlNode != null)
                {
                    var webTicket = xmlNode.InnerText;
                    // Built only when the ticket element exists; without it the empty target URL
                    // is sent.
                    targetUrl = protocol + serverName
                                + $"/QvAJAXZfc/Authenticate.aspx?type=html&webticket={webTicket}&try={backUrl}&back={tryUrl}";
                }
            }

            // Single-element reply; the client follows redirectUrl when it is non-empty.
            jsonWriter.WriteElementStart();
            jsonWriter.Write( "redirectUrl", targetUrl );
            jsonWriter.WriteElementEnd();
        }

        /// <summary>
        /// Builds the GetWebTicket request body. The user name is XML-escaped with
        /// SecurityElement.Escape ("a&amp;b" becomes "a&amp;amp;b"). A groups string is split on
        /// ';', one &lt;string&gt; per part, followed by GroupsIsNames true: "u1" with "A;B" gives
        /// &lt;Global
        /// method="GetWebTicket"&gt;&lt;UserId&gt;u1&lt;/UserId&gt;&lt;GroupList&gt;&lt;string&gt;A&lt;/string&gt;&lt;string&gt;B&lt;/string&gt;&lt;/GroupList&gt;&lt;GroupsIsNames&gt;true&lt;/GroupsIsNames&gt;&lt;/Global&gt;.
        /// Empty groups leave only UserId. Split keeps empty parts, so "A;" also emits an empty
        /// &lt;string&gt;&lt;/string&gt;.
        /// </summary>
        private static string GenerateWebTicketXml(string userName, string groups)
        {
            var groupData = new StringBuilder();
            if (!string.IsNullOrEmpty(groups))
            {
                groupData.Append("<GroupList>");
                foreach (var appGroup in groups.Split(new[] { ';' }))
                {
                    groupData.Append("<string>");
                    groupData.Append(appGroup);
                    groupData.Append("</string>");
                }

                groupData.Append("</GroupList>");
                groupData.Append("<GroupsIsNames>");
                groupData.Append("true");
                groupData.Append("</GroupsIsNames>");
            }

            return string.Format(CultureInfo.InvariantCulture, 
                "<Global method=\"GetWebTicket\"><UserId>{0}</UserId>{1}</Global>", SecurityElement.Escape(userName), groupData);
        }

        /// <summary>
        /// POSTs the ticket XML (WriteLine appends a newline) and returns the whole response body
        /// as a string. Every exception, such as a timeout, DNS failure or WebException for an
        /// error status, is logged with the server address and turned into a null result, so
        /// callers only need to check for null or empty.
        /// </summary>
        private static string ExecuteWebTicketRequest(string webTicket, Uri serverAddress, bool anonymous, int timeout)
        {
            string result = null;

            try
            {
                var request = (HttpWebRequest)WebRequest.Create(serverAddress);

                // Non-anonymous requests send the credentials of the current process or
                // impersonated identity, and PreAuthenticate lets the authentication header be
                // sent without waiting for a challenge.
                if (!anonymous)
                {
                    request.UseDefaultCredentials = true;
                    request.PreAuthenticate = true;
                }

                request.Method = "POST";
                request.Timeout = timeout;
                // Accepts gzip and deflate responses and decompresses them before the reader sees
                // the body.
                request.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;
                
                // The request body must be fully written and its stream closed before GetResponse
                // is called; disposing the StreamWriter closes the request stream.
                using (var sw = new StreamWriter(request.GetRequestStream()))
                {
                    sw.WriteLine(webTicket);
                }

                // GetResponse throws WebException for non-success status codes, which ends up in
                // the catch below rather than here.
                Stream responseStream = request.GetResponse().GetResponseStream();
                if (responseStream != null)
                {
                    using (var sr = new StreamReader(responseStream))
                    {
                        result = sr.ReadToEnd();
                    }
                }
                else
                {
                    Log.Current.Error(_logFacilityQlikView, "Server did not send a response.");
                }
            }
            catch (Exception exception)
            {
                Log.Current.Error(_logFacilityQlikView, $"Could not request ticket for server {serverAddress}.", exception);
            }

            return result;
        }

        [SuppressMessage("update.FxCop.NamingRules", "NC1005:MethodNaming")]
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "RAS")]
        private static void RasLogOn(RequestContext context, IChannelWriter writer)
        {
            var services = context.Services;
            var session = services.Get<ICrmBaseSession>();
            // Must run before any Login so the session already has the shared configuration policy
            // while it logs in.
            HookSession(session);

            var changedPassword = false;

            // Three outcomes: a non-empty NewPassword is used as is; an empty or missing one with
            // any non-empty NewPasswordEmpty becomes "", a request to change to an empty password;
            // otherwise null, meaning no change.
            var newPassword = context["NewPassword"];
            if (String.IsNullOrEmpty(newPassword))
            {
                if (String.IsNullOrEmpty(context["NewPasswordEmpty"]) == false)
                {
                    newPassword = String.Empty;
                }
                else
                {
                    newPassword = null;
                }
            }

            // Stays Invalid unless the client sends a Language value in one of the two formats
            // GetLanguageUid accepts.
            var language = LanguageUid.Invalid;

            var language_value = context["Language"];
            if (!String.IsNullOrEmpty(language_value))
            {
                language = GetLanguageUid(context, language_value);
            }

            // Any connector failure is logged and rethrown there, so this method then writes no
            // response.
            var loginData = ReadUserNameAndPasswordFromRas(context);
            var username = loginData.Key;
            var password = loginData.Value;

            // Answered with authenticated:false and no login attempt, rather than an exception,
            // when the connector finds no user.
            if (String.IsNullOrEmpty(username))
            {
                Log.Current.Debug(LogFacilities.Default, string.Format(CultureInfo.InvariantCulture, "Authenticate-Request: User not found"));
                WriteNotAuthenticated(writer);
                return;
            }

            // Set only around the Login calls below and removed once they have succeeded.
            session.Properties.Add("RasHttpHandlerIsDirect", true);

            // Password change order: the first login proves the current password, the trigger then
            // updates the login record inside that session, and the second login must succeed with
            // the new password. If the trigger cannot update the record it only logs, and the
            // second login decides the outcome.
            if (newPassword != null)
            {
                Login(context, session, language, username, password);

                Log.Current.Debug(LogFacilities.Default,
                    "Triggering RAS-ChangePassword-Trigger");
                TriggerRasChangePasswordTrigger(services, username, newPassword);
                changedPassword = true;

                Login(context, session, language, username, newPassword);
            }
            else
            {
                Login(context, session, language, username, password);
            }

            session.Properties.Remove("RasHttpHandlerIsDirect");

            var user = session.User;
            // Runs after login so the session language reflects the language negotiated by Login.
            session.RefreshSessionLanguage();

            var configuration = services.Get<IConfigurationSession>().Configuration;
            // The placeholders are numbered out of order: {2} is the configuration language and
            // {1} the configuration id.
            Log.Current.Debug(LogFacilities.Default, string.Format(CultureInfo.InvariantCulture, "Authenticate-Request: {0}, Language {2}, Config #{1}", user.UserName, configuration.Id, configuration.Language));

            // Inform webservice about the used mobile client version; used for format changes between pad v1 and pad v2
            SetClientVersion(session, context["ClientVersion"]);

            // Reply: authenticated true, passwordChanged only after a change, server info only
            // when ServerInfo is enabled (off by default), session info unless SessionInfo
            // disables it (on by default).
            writer.WriteElementStart();
            writer.Write("authenticated", true);

            if (changedPassword)
            {
                writer.Write("passwordChanged", true);
            }

            if (IsEnabled(context["ServerInfo"], false))
            {
                WriteServerInformation(writer, services);
            }

            if (IsEnabled(context["SessionInfo"], true))
            {
                WriteSessionInformation(writer, services);
            }

            writer.WriteElementEnd();
        }

        /// <summary>
        /// Regular login with credentials from the Username and Password request values, using the
        /// same password and language rules as RasLogOn. A password change goes through
        /// session.ChangePassword with the old password before logging in with the new one.
        /// </summary>
        private static void LogOn(RequestContext context, IChannelWriter writer)
        {
            var services = context.Services;
            var session = services.Get<ICrmBaseSession>();
            HookSession(session);

            var changedPassword = false;

            var newPassword = context["NewPassword"];
            if (String.IsNullOrEmpty(newPassword))
            {
                if (String.IsNullOrEmpty(context["NewPasswordEmpty"]) == false)
                {
                    newPassword = String.Empty;
                }
                else
                {
                    newPassword = null;
                }
            }

            var language = LanguageUid.Invalid;

            var language_value = context["Language"];
            if (!String.IsNullOrEmpty(language_value))
            {
                language = GetLanguageUid(context, language_value);
            }

            var username = context["Username"];
            var password = context["Password"];
            if (String.IsNullOrEmpty(username))
            {
                // Without a user name, Login is called with null name and password; whether that
                // succeeds is decided by the session's Login.
                Login(context, session, language, null, null);
            }
            else
            {
                if (newPassword != null)
                {
                    // ChangePassword runs before any Login in this path, so it receives the old
                    // password and must validate it itself; the following Login then uses the new
                    // password.
                    session.ChangePassword(username, password, newPassword);
                    changedPassword = true;
                    Login(context, session, language, username, newPassword);
                }
                else
                {
                    Login(context, session, language, username, password);
                }
            }

            var user = session.User;
            session.RefreshSessionLanguage();

            var configuration = services.Get<IConfigurationSession>().Configuration;
            Log.Current.Debug(LogFacilities.Default, string.Format(CultureInfo.InvariantCulture, "Authenticate-Request: {0}, Language {2}, Config #{1}", user.UserName, configuration.Id, configuration.Language));

            // Inform webservice about the used mobile client version; used for format changes between pad v1 and pad v2
            SetClientVersion(session, context["ClientVersion"]);

            writer.WriteElementStart();
            writer.Write("authenticated", true);

            if (changedPassword)
            {
                writer.Write("passwordChanged", true);
            }

            if (IsEnabled(context["ServerInfo"], false))
            {
                WriteServerInformation(writer, services);
            }

            if (IsEnabled(context["SessionInfo"], true))
            {
                WriteSessionInformation(writer, services);
            }

            writer.WriteElementEnd();
        }

        /// <summary>
        /// Writes the new password into field 38 of the single "US" record whose field 1 matches
        /// the user name as a catalog value, then saves it with Update. Every failure (no info-area
        /// service, no find command, no matching record) is logged and returned from without
        /// throwing, so the caller cannot tell success from failure.
        /// </summary>
        private static void TriggerRasChangePasswordTrigger(IServiceLocator services, string userName, string newPassword)
        {
            var loginFileInfoService = services.GetInfoAreaService("US");
            if (loginFileInfoService == null)
            {
                Log.Current.Error(LogFacilities.Default, "Could not create service for infoarea 'LoginFile'.");
                return;
            }

            var findCommand = loginFileInfoService.CreateCommand<IFindCommand>();
            if (findCommand != null)
            {
                IFilterNode filter = Filter.Compare(
                    Filter.Field(1),
                    ComparisonOperator.Equal,
                    Filter.CatalogValue(userName));

                findCommand.Filter = filter;
                // With MaxRows 1 the Count == 1 test amounts to "a match exists"; zero matches
                // fall through to the error log.
                findCommand.MaxRows = 1;

                var loginFiles = findCommand.Execute();
                if (loginFiles != null && loginFiles.Count == 1)
                {
                    IBusinessObject businessObject = loginFiles[0];

                    businessObject.Set(38, newPassword);
                    businessObject.Update();

                    return;
                }

                Log.Current.Error(LogFacilities.Default, string.Format(CultureInfo.InvariantCulture,"Could not create businesobject for login {0}.", userName));
                return;
            }

            Log.Current.Error(LogFacilities.Default, string.Format(CultureInfo.InvariantCulture,"Could not create findcommand for login {0}.", userName));
        }

        /// <summary>
        /// Accepts two formats: "M" followed by a raw language code, e.g. "M7" gives new
        /// LanguageUid((LanguageCode)7), or a plain number passed to
        /// ILanguagesService.ToLanguageUid, e.g. "2" gives ToLanguageUid(2). These are the forms
        /// the server and session info blocks write. An unparsable number leaves 0, so "Mx" or
        /// "abc" is resolved as code or number 0.
        /// </summary>
        private static LanguageUid GetLanguageUid(RequestContext context, string languageValue)
        {
            LanguageUid result = default(LanguageUid);
            if (string.IsNullOrEmpty(languageValue))
            {
                return result;
            }

            if (languageValue.StartsWith("M"))
            {
                var rawCode = 0;
                int.TryParse(languageValue.Substring(1), out rawCode);
                result = new LanguageUid((LanguageCode)rawCode);

                return result;
            }

            var no = 0;
            int.TryParse(languageValue, out no);
            result = context.Services.Get<ILanguagesService>().ToLanguageUid(no);
            return result;
        }

        /// <summary>
        /// Logs the session in as a mobile application, with a user agent of "CRMpad_" plus the
        /// client version. A PostLogin handler rejects non-super users that have no valid person,
        /// and an InvalidLogin error is rethrown with a message naming the user and error code.
        /// RasLogOn calls this twice on one session, so two identical handlers are attached and
        /// both apply the same check.
        /// </summary>
        private static void Login(RequestContext context, ICrmBaseSession session, LanguageUid language, string userName, string password)
        {
            var request = new LoginRequest
                          {
                              LoginName = userName,
                              Language = language,
                              Password = password,
                              UserAgent = GetCrmPadVersion(context),
                              ApplicationType = ApplicationType.Mobile
                          };

            try
            {
                session.PostLogin += (sender, args) =>
                                     {
                                         // Failed logins and super users are left alone; only
                                         // successful logins of regular users need a person.
                                         if ((args.ErrorUid != null && !args.ErrorUid.Value.IsSuccess) || session.User.IsSuperUser)
                                         {
                                             return;
                                         }

                                         // Raised from the PostLogin handler with the NoPerson
                                         // error uid; the catch below lets it through unchanged
                                         // because its uid is not InvalidLogin.
                                         if (session.User.Person == null || session.User.Person.Uid.IsValid == false)
                                         {
                                             throw new InvalidLoginException(
                                                 update.Crm.Contracts.ErrorUids.Default.NoPerson,
                                                 string.Format(
                                                     CultureInfo.InvariantCulture,
                                                     "Login failed for '{0}'! No person is associated with user '{1}'.",
                                                     args.LoginName,
                                                     session.User.RepName));
                                         }
                                     };

                session.Login(request);

                // Reached only after a successful Login; a login with null credentials records the
                // session's resolved user name instead.
                if (userName != null)
                    SyncLogger.AddLog(userName);
                else
                    SyncLogger.AddLog(session?.User?.UserName);
            }
            catch (InvalidLoginException exception)
            {
                // Only the InvalidLogin uid is re-wrapped, with the user name and numeric error
                // code in the message; all other login errors keep their original exception and
                // stack through the bare throw.
                if (exception.ErrorUid == update.Crm.Core.Contracts.ErrorUids.Default.InvalidLogin)
                {
                    throw new InvalidLoginException(
                        string.Format(
                            CultureInfo.InvariantCulture,
                            "Login failed for '{0}'! Error {1}.",
                            userName,
                            exception.ErrorUid.Code));
                }

                throw;
            }
        }

        /// <summary>
        /// ClientVersion "2.3.1" gives "CRMpad_2.3.1"; a missing version gives "CRMpad_".
        /// </summary>
        private static string GetCrmPadVersion(RequestContext context)
        {
            return string.Format(CultureInfo.InvariantCulture, "CRMpad_{0}", context["ClientVersion"]);
        }

        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
        private static void HookSession(IComponent session)
        {
            session.Services.Set<ConfigurationLegacyPolicy>(_configurationLegacyPolicy);
        }

        /// <summary>
        /// Stores the client version as a parsed System.Version in the session property
        /// "CRMpadClientVersion". Empty or unparsable input leaves the property unchanged;
        /// Version.TryParse needs at least major.minor, so "2.1" is stored but "2" is not.
        /// </summary>
        private static void SetClientVersion(ICrmBaseSession session, string clientVersion)
        {
            if (string.IsNullOrEmpty(clientVersion))
            {
                return;
            }

            System.Version version;
            if (System.Version.TryParse(clientVersion, out version))
            {
                session.Properties["CRMpadClientVersion"] = version;
            }
        }

        /// <summary>
        /// Ends an authenticated session and removes its access ticket; an unauthenticated session
        /// is left as is, and the reply is authenticated:false in both cases.
        /// </summary>
        private static void Logout(RequestContext context, IChannelWriter writer)
        {
            var session = context.Services.Get<ICrmBaseSession>();
            if (session.IsAuthenticated())
            {
                session.Logout(LogoutOptions.RemoveAccessTicket);
            }

            WriteNotAuthenticated(writer);
        }

        private static void WriteNotAuthenticated(IChannelWriter writer)
        {
            writer.WriteElementStart();
            writer.Write("authenticated", false);
            writer.WriteElementEnd();
        }

        /// <summary>
        /// Returns true, after writing fault 911 and authenticated:false, only when
        /// "Version.Minimum" is set and is greater than the client version. Minimum "2.0" against
        /// client "1.9" gives a positive comparison and blocks the login. A missing client version
        /// also blocks it, because the ordinal comparison of a non-null string with null is
        /// positive.
        /// </summary>
        private static bool ClientOutdated(RequestContext context, IChannelWriter writer)
        {
            var configuration = context.Services.Get<IConfigurationSession>().Configuration;
            var client_version = context["ClientVersion"];

            var min_client_version = configuration["Version.Minimum"];
            if (string.IsNullOrEmpty(min_client_version) || CompareVersions(min_client_version, client_version) <= 0)
            {
                return false;
            }

            // Text 0 of the "server_error" group is the message, with %1 replaced by the client
            // version.
            var error_msg = TextTools.GetString(configuration, "server_error", 0);
            if (!string.IsNullOrEmpty(error_msg))
            {
                error_msg = error_msg.Replace("%1", client_version);
            }

            // Text 1 is the link sent with the fault; the literal "nolink" turns into null.
            var app_link = TextTools.GetString(configuration, "server_error", 1);
            if (app_link == "nolink")
            {
                app_link = null;
            }

            writer.WriteElementStart();
            Fault fault = new Fault(911, "client outdated", error_msg, app_link);
            writer.Write(fault, "StatusInfo");
            writer.Write("authenticated", false);
            writer.WriteElementEnd();

            return true;
        }

        /// <summary>
        /// Compares numerically when both sides parse as System.Version, else ordinally. "1.10"
        /// against "1.9" is positive as versions, while "1.10" against "1.9-beta" falls back to
        /// ordinal and is negative because '1' sorts before '9'.
        /// </summary>
        internal static int CompareVersions(string left, string right)
        {
            System.Version leftVersion;
            System.Version rightVersion;
            if (System.Version.TryParse(left, out leftVersion) && System.Version.TryParse(right, out rightVersion))
            {
                return leftVersion.CompareTo(rightVersion);
            }

            return string.Compare(left, right, StringComparison.Ordinal);
        }

        /// <summary>
        /// Needs no session and passes no version gate, so it only shows that the service is
        /// reachable.
        /// </summary>
        private static void CheckConnection(IChannelWriter writer)
        {
            writer.WriteElementStart();
            writer.Write("connection", true);
            writer.WriteElementEnd();
        }

        /// <summary>
        /// Lazy iterator, so the queries run only when the caller enumerates it. Stage one yields
        /// field 1 of every "M3" record whose field 0 is the user's rep id. Stage two queries "M2"
        /// once for the tenant number and each stage-one id, yielding field 1 values not seen yet.
        /// Expansion is one level deep, and tenantNo itself is never yielded. Example: tenantNo 5,
        /// "M3" gives 7, and "M2" gives 7 and 9 for 5 and 5 for 7, so the sequence is 7, 9.
        /// </summary>
        private static IEnumerable<int> FindAdditionalTenants(int tenantNo, IServiceLocator services)
        {
            var user = services.Get<ICrmBaseSession>().User;
            IFindResultsCollection tenants;

            try
            {
                tenants =
                    services.FromInfoArea("M3")
                            .Select(1)
                            .Where(Filter.Equals(0, user.RepId))
                            .Execute();
            }
            catch (Exception)
            {
                // A failing first query counts as having no tenants from this stage.
                tenants = null;
            }

            var tenantList = new List<int>();
            // Zero or negative tenant numbers neither seed the lookups nor join the seen set.
            if (tenantNo > 0)
            {
                tenantList.Add(tenantNo);
            }

            //since there might be a recursive reference, we have to also add all tenants we already have

            if (tenants != null && tenants.Count > 0)
            {

                foreach (var tenant in tenants)
                {
                    var tenantId = tenant.GetInt32(1);
                    tenantList.Add(tenantId);
                    yield return tenantId;
                }
            }

            // Nothing to expand, so stage two is skipped.
            if (tenantList.Count <= 0)
            {
                yield break;
            }

            // Seen set for stage two, pre-filled so that neither the seed tenants nor earlier hits
            // are yielded again.
            var allTenants = new List<int>(tenantList);

            foreach (var tenant in tenantList)
            {
                try
                {
                    tenants =
                        services.FromInfoArea("M2")
                                .Select(1)
                                .Where(Filter.Equals(0, tenant.ToString(CultureInfo.InvariantCulture)))
                                .Execute();
                }
                catch (Exception)
                {
                    // A failing query ends every remaining lookup, keeping what has already been
                    // yielded.
                    break;
                }

                if (tenants == null || tenants.Count <= 0)
                {
                    continue;
                }

                foreach (var tenant2 in tenants)
                {
                    var tenant2Id = tenant2.GetInt32(1);
                    if (allTenants.Contains(tenant2Id))
                    {
                        continue;
                    }

                    allTenants.Add(tenant2Id);
                    yield return tenant2Id;
                }
            }
        }

        /// <summary>
        /// Empty input returns the default; "0" or "false" in any letter case disables; any other
        /// value, such as "1" or "no", enables.
        /// </summary>
        private static bool IsEnabled(string value, bool defaultValue)
        {
            if (string.IsNullOrEmpty(value))
            {
                return defaultValue;
            }

            return value != "0" && (value.ToUpper(CultureInfo.CurrentCulture) != "FALSE");
        }

        /// <summary>
        /// Writes the "serverinfo" array as: handler version, server identification or null, the
        /// language list or null, then one [name, Version, VersionInfo] entry per service that
        /// TryGetService can resolve. Each language entry is [id, name, code, number, image file or
        /// ""], where the id is "M" plus the code when the number is 0.
        /// </summary>
        private static void WriteServerInformation(IChannelWriter writer, IServiceLocator context)
        {
            var crmHandler = MobileServices.Current;

            // Nested arrays must be closed in reverse order; the last WriteArrayEnd in this method
            // closes this one.
            writer.WriteArrayStart("serverinfo");
            writer.Write(crmHandler.Version);
                                                            
            var serverIdentification = context.Get<IConfigurationSession>().Configuration["ServerIdentification"];
            if (string.IsNullOrEmpty(serverIdentification))
            {
                writer.WriteNull();
            }
            else
            {
                writer.Write(serverIdentification);
            }

            var langSettings = context.Get<IConfigurationSession>().GetUnitService<ILanguageSettingService>().GetUnits(UnitLookupScope.AllGlobalAndUnit);
            if (langSettings != null)
            {
                writer.WriteArrayStart();
                foreach (var setting in langSettings)
                {
                    writer.WriteArrayStart();

                    if (setting.CrmLanguage.No == 0)
                    {
                        writer.Write(
                            string.Format(
                                CultureInfo.InvariantCulture,
                                "M{0}",
                                (int)setting.CrmLanguage.Code));
                    }
                    else
                    {
                        // Written as the language object itself; its serialized form is left to
                        // the writer.
                        writer.Write(setting.CrmLanguage);
                    }

                    writer.Write(setting.Name);
                    writer.Write((int) setting.CrmLanguage.Code);
                    writer.Write(setting.CrmLanguage.No);
                    writer.Write(string.IsNullOrEmpty(setting.ImageFilename) ? string.Empty : setting.ImageFilename);

                    writer.WriteArrayEnd();                    
                }

                writer.WriteArrayEnd();
            }
            else
            {
                writer.WriteNull();
            }

            writer.WriteArrayStart();
            foreach (var serviceName in crmHandler.ServiceNames)
            {
                var service = crmHandler.TryGetService(serviceName);
                if (service == null)
                {
                    continue;
                }

                writer.WriteArrayStart();

                writer.Write(serviceName);
                writer.Write(service.Version);
                writer.Write(service.VersionInfo);

                writer.WriteArrayEnd();
            }

            writer.WriteArrayEnd();

            writer.WriteArrayEnd();
        }

        /// <summary>
        /// Writes one [name, value] pair into the session attribute array.
        /// </summary>
        private static void WriteSessionAttribute(IChannelWriter writer, string name, string value)
        {
            writer.WriteArrayStart();
            writer.Write(name);
            writer.Write(value);
            writer.WriteArrayEnd();
        }

        /// <summary>
        /// Writes the "sessioninfo" array: first the session language id, then an array of
        /// attribute pairs covering rep data, rights and roles, configuration chain, versions,
        /// tenants and client timing options. A language number of 0 or more is written as digits,
        /// e.g. "3"; a negative number gives "M" plus the code, e.g. "M12", the format
        /// GetLanguageUid parses.
        /// </summary>
        private static void WriteSessionInformation(IChannelWriter writer, IServiceLocator services)
        {
            writer.WriteArrayStart("sessioninfo");

            var session = services.Get<ICrmBaseSession>();
            var configuration = services.Get<IConfigurationSession>().Configuration;

            var user = session.User;

            var language = session.Language;
            if (language.No >= 0)
            {
                writer.Write(language.No.ToString(CultureInfo.InvariantCulture));
            }
            else
            {
                writer.Write("M" + ((int) language.Code).ToString(CultureInfo.InvariantCulture));
            }
            writer.WriteArrayStart();

            // Rep data
            WriteSessionAttribute(writer, "repName", user.RepName);
            WriteSessionAttribute(writer, "repId", RepTools.FormatId(user.RepId));
            WriteSessionAttribute(writer, "repGroupId", RepTools.FormatId(user.RepGroupId));

            // User rights and roles
            var roles = new StringBuilder();
            var rights = new StringBuilder();

            // Role labels of active roles, separated by ';'; with no process service the attribute
            // is an empty string.
            var processContext = services.TryGet<ICrmProcessService>();
            if (processContext != null)
            {
                foreach (var roleId in processContext.GetCurrentRoleIds())
                {
                    var role = processContext.GetRole(roleId);
                    if (role == null || role.Inactive)
                    {
                        continue;
                    }

                    if (roles.Length > 0)
                    {
                        roles.Append(";");
                    }

                    roles.Append(role.Label);
                }
            }

            var securityService = services.TryGet<ISecurityService>();
            if (securityService != null)
            {
                // Names of the current rights, separated by ';'; a missing service or null result
                // gives an empty string.
                var temp = securityService.GetCurrentRights();
                if (temp != null)
                {
                    foreach (var right in temp)
                    {
                        if (rights.Length > 0)
                        {
                            rights.Append(";");
                        }

                        rights.Append(right.Name);
                    }
                }
            }

            WriteSessionAttribute(writer, "rights", rights.ToString());
            WriteSessionAttribute(writer, "roles", roles.ToString());

            // Tenant data
            var configurationName = new StringBuilder();
            // Builds a chain from the current configuration up through its parents, e.g.
            // "Sales(12)->Base(1)".
            configurationName.AppendFormat(
                "{0}({1})", 
                configuration.Name, 
                configuration.Id);

            for (var parent = configuration.Parent; parent != null; parent = parent.Parent)
            {
                configurationName.AppendFormat("->{0}({1})", parent.Name, parent.Id);
            }

            WriteSessionAttribute(writer, "configurationnamenice", configurationName.ToString());
            WriteSessionAttribute(writer, "configurationname", configuration.Name);
            WriteSessionAttribute(writer, "configurationid", configuration.Id.ToString(CultureInfo.InvariantCulture));

            // Application version
            WriteSessionAttribute(writer, "webversion", AssemblyVersion.ToString());

            // Representative and tenant data
            var rep = user.Rep ?? new BusinessObject(services, "ID", null);

            WriteSessionAttribute(writer, "repDeputyId", rep.Get(73));
            WriteSessionAttribute(writer, "repSuperiorId", rep.Get(72));
            WriteSessionAttribute(writer, "repGroupId", rep.Get(2));

            // Field 4003 both goes out as "tenantNo" and seeds the tenant search below.
            var tenantNo = rep.GetInt32(4003);
            WriteSessionAttribute(
                writer, 
                "tenantNo", 
                tenantNo.ToString(CultureInfo.InvariantCulture));

            WriteSessionAttribute(writer, "tenantName", rep.Get(65));
            
            // Joining enumerates the lazy iterator, so the tenant queries run here; the result is
            // comma-separated, e.g. "7,9", or empty.
            var result = FindAdditionalTenants(tenantNo, services).Join(',');
            WriteSessionAttribute(writer, "tenantAdd", result);
            
            // Datamodel version
            var datamodelVersion = configuration["DataModel.Version"];
            // Clients receive "1.0" when no data model version is configured.
            if (string.IsNullOrEmpty(datamodelVersion))
            {
                datamodelVersion = "1.0";
            }

            WriteSessionAttribute(writer, "datamodelVersion", datamodelVersion);
            var clientTimeout = configuration["ClientRequestTimeout"];
            // Missing client timing and option settings are sent as empty strings, never null.
            WriteSessionAttribute(writer, "clientRequestTimeout", clientTimeout ?? string.Empty);
            var asyncRetryTime = configuration["System.AsyncRequestRetryTime"];
            if (string.IsNullOrEmpty(asyncRetryTime))
            {
                asyncRetryTime = string.Empty;
            }
            WriteSessionAttribute(writer, "asyncRequestRetryTime", asyncRetryTime);
            var asyncWaitTime = configuration["System.AsyncRequestWaitTime"];
            if (string.IsNullOrEmpty(asyncWaitTime))
            {
                asyncWaitTime = string.Empty;
            }
            WriteSessionAttribute(writer, "asyncRequestWaitTime", asyncWaitTime);
            var systemOptions = configuration["System.ClientOptions"];
            if (string.IsNullOrEmpty(systemOptions))
            {
                systemOptions = string.Empty;
            }
            WriteSessionAttribute(writer, "systemOptions", systemOptions);

            // Closes the attribute array, then the "sessioninfo" array.
            writer.WriteArrayEnd();
            writer.WriteArrayEnd();
        }

        /// <summary>
        /// Loads the RAS connector type by its assembly-qualified name and calls its
        /// LoadLoginData(HttpContext, string) through reflection. The second parameter is
        /// by-reference, so its value is read back from the argument array after the call. Returns
        /// the user name and the stored password as found, or two empty strings when the connector
        /// finds no user. Every exception is logged with a category and rethrown; a null from
        /// GetMethod surfaces as NullReferenceException, and an exception inside the connector
        /// arrives as TargetInvocationException, handled by the general catch.
        /// </summary>
        private static KeyValuePair<string, string> ReadUserNameAndPasswordFromRas(RequestContext context)
        {
            string foundUserName = string.Empty;
            string foundEncodedPassWord = string.Empty;

            try
            {
                Log.Current.Debug(LogFacilities.Default, $"RASLogon [Version: 2]");

                var instance = ActivatorTools.CreateInstance("update.Ras.WebU8.Services.MobileServiceRasConnector,update.Ras.WebU8");
                MethodInfo methodInfo = instance.GetType().GetMethod("LoadLoginData");

                var reasonMessage = string.Empty;
                var methodParameters = new object[] { context.HttpContext, reasonMessage };
                KeyValuePair<string, string> loginData = (KeyValuePair<string, string>)methodInfo.Invoke(instance, methodParameters);
                reasonMessage = (string)methodParameters[1];

                if (string.IsNullOrEmpty(loginData.Key))
                {
                    Log.Current.Debug(LogFacilities.Default, $"RASLogon [Error: User not found][reason: {reasonMessage}]");
                }
                else
                {
                    foundUserName = loginData.Key;
                    foundEncodedPassWord = loginData.Value;
                }
            }
            catch (FileNotFoundException fileNotFoundException)
            {
                Log.Current.Error(LogFacilities.Default, "RASLogon - Can't load assembly.", fileNotFoundException);
                throw;
            }
            catch (TypeLoadException typeLoadException)
            {
                Log.Current.Error(LogFacilities.Default, "RASLogon - Can't load type of assembly.", typeLoadException);
                throw;
            }
            catch (NullReferenceException nullReferenceException)
            {
                Log.Current.Error(LogFacilities.Default, "RASLogon - Can't load method of assembly.", nullReferenceException);
                throw;
            }
            catch (ArgumentException argumentException)
            {
                Log.Current.Error(LogFacilities.Default, "RASLogon - Wrong argument list used for assembly call.", argumentException);
                throw;
            }
            catch (Exception exception)
            {
                Log.Current.Error(LogFacilities.Default, "RASLogon - Undefined error.", exception);
                throw;
            }

            return new KeyValuePair<string, string>(foundUserName, foundEncodedPassWord);
        }
    }
}
