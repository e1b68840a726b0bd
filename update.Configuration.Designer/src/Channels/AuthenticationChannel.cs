using update.Configuration.Designer.Lib;
using update.Configuration.Designer.Security;
using update.Lib.ComponentModel;
using update.Lib.Contracts.Annotations;
using update.Lib.Extensions;
using update.Web.Base.Contracts;
using update.Web.Base.Contracts.Channels;
using update.Configuration.Contracts;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Web;

namespace update.Configuration.Designer.Channels
{
    [Channel]
    public class AuthenticationChannel : Channel, IAllowAnonymousAccess
    {
        [System.CodeDom.Compiler.GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
        public class LoginRequest
        {
            public string UserName { get; set; }
            public string Password { get; set; }
        }

        [System.CodeDom.Compiler.GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
        public class LoginResponse
        {
            public bool AlreadyLoggedIn { get; set; }
            public string StartPage { get; set; } 
        }

        [ChannelMethod]
        public void Connect([NotNull] ConnectOptions options)
        {
            if (options == null)
                throw new ArgumentNullException("options");

            try
            {
                WebConnector.Connect(Services, options.Ticket);
            }
            catch (Exception ex)
            {
                if (ex.IsCorruptingState())
                    throw;
                HttpContext.Current.Response.Redirect("~/designer/error.aspx?message=" + Uri.EscapeDataString(ex.Message));
                return;
            }

            var startPageLink = "~/designer/start";

            if (options.UnitType != 0 && !string.IsNullOrEmpty(options.UnitName)) 
            {
                startPageLink += "?unitType=" + options.UnitType + "&unitName=" + Uri.EscapeUriString(options.UnitName);
                if (!string.IsNullOrEmpty(options.UnitSubName))
                    startPageLink += "&unitSubName=" + Uri.EscapeUriString(options.UnitSubName);
            }

            if (options.Debug >= 0)
                startPageLink += (startPageLink.Contains("?") ? "&" : "?") + "debug=" + options.Debug;

            HttpContext.Current.Response.Redirect(startPageLink);
        }

        [ChannelMethod]
        public LoginResponse Login(LoginRequest request)
        {
            if (request == null)
                throw new ArgumentNullException("request");

            var session = Session;

            if (session == null)
                throw new InvalidOperationException("Logging in requires a valid session.");

            bool alreadyLoggedIn = false;
            LoginResponse response = null;

            if (request.UserName == null && session.User != null) // first try to auto-login the current user
                alreadyLoggedIn = true;

            if (!alreadyLoggedIn)
                session.Login(request.UserName, request.Password);

            if (session.User != null)
                response = new LoginResponse { AlreadyLoggedIn = alreadyLoggedIn, StartPage = Settings.StartPage };

            return response;
        }


        [ChannelMethod]
        public void Logout()
        {
            Session.Logout();
        }

        public IDictionary<string, bool> AreAllowed(string[] roles)
        {
            return Permission.AreAllowed(roles).ToDictionary();
        }

        [System.CodeDom.Compiler.GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
        public class ConnectOptions
        {
            public string Ticket { get; set; }
            public UnitType UnitType { get; set; }
            public string UnitName { get; set; }
            public string UnitSubName { get; set; }
            public int Debug { get; set; }
        }
    }
}
