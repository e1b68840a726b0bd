/*
 * Base page that resolves per-session services on first use and runs a fixed request lifecycle.
 * Each session property is fetched once from the locator in Services and then cached on the page
 * instance. OnInit checks that the web application is loaded, applies an optional theme from the
 * query string, starts debug timing and binds page parameters. OnLoad runs the login check and
 * then calls the overridable handler for the HTTP method. OnUnload calls OnLogout and logs the
 * elapsed time. The helpers emit JSON script blocks for errors and feeds, and OnError logs
 * unhandled exceptions and shows them.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.Security;
using update.Configuration.Contracts;
using update.Crm.Contracts;
using update.Lib;
using update.Lib.ComponentModel;
using update.Lib.Extensions;
using update.Lib.Logging;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Services;
using update.Web.Base;
using update.Web.Base.Channels.FeedWriters;
using update.Web.Base.Contracts;
using update.Web.Base.Contracts.Channels;
using update.Web.Contracts;
using update.Web.Lib;
using update.Configuration.Extensions;
using update.Crm.Extensions;
using update.Web.Base.Channels;

namespace update.Web.Pages
{
	/// <summary>
	/// Base for all pages.
	/// </summary>
	public abstract class BasePage : Page
	{
		/// <summary>
		/// Every session property below resolves through Services, so all of them come from the
		/// locator captured on first access.
		/// </summary>
		private IServiceLocator _services;
		private IConfiguration _config;
		private IConfigurationSession _configSession;
		private ICrmBaseSession _crmBaseSession;
		private ICrmSession _crmSession;
		private IWebSession _webSession;
		/// <summary>
		/// Set only when debug request logging is enabled during OnInit; OnUnload subtracts it to
		/// get milliseconds.
		/// </summary>
		private int _startTicks;

		public IConfiguration Configuration
		{
			get
			{
				if(_config == null)
					_config = ConfigurationSession.Configuration;

				return _config;
			}
		}

		[NotNull]
		public IConfigurationSession ConfigurationSession
		{
			get
			{
				if(_configSession == null)
					_configSession = Services.Get<IConfigurationSession>();

				return _configSession;
			}
		}

		[NotNull]
		public ICrmSession CrmSession
		{
			get
			{
				if(_crmSession == null)
					_crmSession = Services.Get<ICrmSession>();

				return _crmSession;
			}
		}

		[NotNull]
		public ICrmBaseSession CrmBaseSession
		{
			get
			{
				if(_crmBaseSession == null)
					_crmBaseSession = Services.Get<ICrmBaseSession>();

				return _crmBaseSession;
			}
		}

		[NotNull]
		public IWebSession WebSession
		{
			get
			{
				if(_webSession == null)
					_webSession = Services.Get<IWebSession>();

				return _webSession;
			}
		}

		public IServiceLocator Services
		{
			get
			{
				if(_services == null)
					_services = update.Lib.ComponentModel.Session.Current;

				return _services;
			}
		}

		/// <summary>
		/// These properties assume an authenticated user, because they read the person and company
		/// from the current CRM user.
		/// </summary>
		protected RecordId MyPersonRecordId => CrmBaseSession.User.Person.Uid.RecordId;

		protected string MyPersonCaption => ((ICrmPrincipal)CrmBaseSession.User).PersonTableCaption;

		protected RecordId MyCompanyRecordId => CrmBaseSession.User.Company.Uid.RecordId;
		
		protected string MyCompanyCaption => ((ICrmPrincipal)CrmBaseSession.User).CompanyTableCaption;

		[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
		public string GetLoginUrl()
		{
			// The login target is taken from the configured "Login" action template and appended
			// to the application URI.
			var loginTemplate = ConfigurationSession.GetUnit<ActionTemplate>("Login");

			return UriTools.Combine(WebRequest.Current.ApplicationUri, loginTemplate.Target);
		}

		protected virtual void OnGet()
		{ }

		/// <summary>
		/// A POST that is not a postback runs nothing here, so derived pages that accept
		/// non-postback POSTs must override this method.
		/// </summary>
		protected virtual void OnPost()
		{
			if(IsPostBack)
				OnPostBack();
		}

		protected virtual void OnDelete()
		{ }

		protected virtual void OnPut()
		{ }

		protected virtual void OnPostBack()
		{ }

		/// <summary>
		/// An existing hidden input with this id in the form is reused, so repeated calls only
		/// overwrite its value; a null value is stored as an empty string.
		/// </summary>
		protected void AddHiddenField(string id, string value)
		{
			if(id == null)
				throw new ArgumentNullException(nameof(id));

			var form = Form;

			if(form == null)
				throw new NotSupportedException(string.Format(CultureInfo.InvariantCulture, "Failed to add hidden field '{0}' because the page contains no form element.", id));

			var input = form.FindControl(id) as HtmlInputHidden;

			if(input == null)
			{
				input = new HtmlInputHidden
						{
								ID = id,
						};

				form.Controls.Add(input);
			}

			input.Value = value ?? string.Empty;
		}

		protected override void OnInit(EventArgs e)
		{
			base.OnInit(e);

			// Runs before any service lookup, so a request that arrives before the application is
			// loaded fails with a clear message.
			AssertApplication();

			var theme = Request.QueryString.Get("theme");

			if(!string.IsNullOrEmpty(theme))
				Services.Get<IWebTheme>().TrySet(theme);

			if(Log.Current.IsLogged(LogFacilities.Requests, LogLevel.Debug))
			{
				_startTicks = Environment.TickCount;
				Log.Current.Debug(LogFacilities.Requests, string.Format("Page.Load({0},{1},'{2}')", GetType().Name, Request.RequestType, Request.Url.Query));
			}

			// The inherit flag is true, so subclasses of a marked page also get their properties
			// bound from the request.
			if(GetType().IsDefined(typeof(PageParametersAttribute), true))
				PageParameterAttribute.ParseParameters(this);
		}

		protected override void OnUnload(EventArgs e)
		{
			base.OnUnload(e);

			// The return value of OnLogout is ignored here.
			OnLogout();

			if(Log.Current.IsLogged(LogFacilities.Requests, LogLevel.Debug))
			{
				// TickCount is in milliseconds. For example, a start of 1000 and an end of 1250
				// logs 250ms.
				var elapsedTicks = (Environment.TickCount - _startTicks);

				Log.Current.Debug(LogFacilities.Requests, string.Format("Page.Unload({0},{1}ms)", GetType().Name, elapsedTicks));
			}
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			// A false result means access was denied and handled, so no method handler runs.
			var result = OnLogin();

			if(!result)
			{
				return;
			}


			var requestMethod = Request.HttpMethod;

			// The comparison is exact and case-sensitive, and any other method, such as HEAD, runs
			// no handler.
			if(requestMethod == "GET")
				OnGet();
			else if(requestMethod == "POST")
				OnPost();
			else if(requestMethod == "PUT")
				OnPut();
			else if(requestMethod == "DELETE")
				OnDelete();
		}

		protected virtual void OnAccessDenied()
		{
			// With endResponse set to true, Redirect ends the response, so the false return in
			// OnLogin is reached only if an override does not end the request.
			Response.Redirect(GetLoginUrl(), true);
		}

		protected virtual bool OnLogout() { return true; }

		protected virtual bool OnLogin()
		{
			// Pages that implement the marker interface skip authentication entirely.
			if(this is IAllowAnonymousAccess)
				return true;

			try
			{
				WebSession.AssertAuthenticated(Context);
				return true;
			}
			catch (Exception e) when (!e.IsCorruptingState())
			{
				OnAccessDenied();
				return false;
			}
		}

		/// <summary>
		/// Searches depth-first in pre-order and returns the first control whose full type name
		/// equals the given string, or null if none matches.
		/// </summary>
		protected static Control GetControl(ControlCollection controls, string type)
		{
			foreach (Control control in controls)
			{
				if (control.GetType().ToString() == type)
					return control;

				if (control.Controls.Count > 0)
				{
					var childControl = GetControl(control.Controls, type);

					if (childControl != null)
						return childControl;
				}
			}

			return null;
		}

		private static void AssertApplication()
		{
			var app = update.Lib.ComponentModel.Application.Current;

			if (app == null)
				throw new InvalidOperationException("Failed to process a page request. update.CRM's application has not been created.");

			var webApp = app.TryGet<IWebApplication>();

			if (webApp == null)
				throw new InvalidOperationException("Failed to process a page request. update.CRM web's application has not been created.");

			if (webApp.State != ComponentState.Loaded)
				throw new InvalidOperationException(
						string.Format(CultureInfo.InvariantCulture,
						              "Failed to process a page request. update.CRM web's application is not in state 'Loaded' but rather in state '{0}'.",
						              webApp.State));
		}

		protected void WritePageError(string errorText, string errorType, string errorStackTrace)
		{
			if(errorText == null)
				throw new ArgumentNullException(nameof(errorText));

			var js = new StringBuilder();

			js.Append("<script type=\"text/javascript\">");

			js.Append("$.extend(window.page, ");

			// Records where the JSON starts, so an empty writer output can be replaced by "null"
			// and the script call stays valid.
			int jsonStart = js.Length;

			var writer = new JsonWriter(new StringWriter(js));

			writer.Open();
			writer.WriteElementStart("error");
			writer.Write("message", errorText);

			if(!string.IsNullOrEmpty(errorType))
				writer.Write("type", errorType);

			if(!string.IsNullOrEmpty(errorStackTrace))
				writer.Write("stackTrace", errorStackTrace);

			writer.WriteElementEnd();
			writer.Close();

			if(js.Length == jsonStart)
				js.Append("null");

			js.Append(");");
			js.Append("</script>");

			// The fixed key "PageError" means only the first error registered for a page type in a
			// request is emitted.
			ClientScript.RegisterClientScriptBlock(GetType(), "PageError", js.ToString());
		}

		protected void WritePageError(Exception ex)
		{
			string errorText = null;

			// The error message service is optional. If it is absent or returns null, the
			// exception's own message is used.
			var errorMessages = Services.TryGet<IErrorMessagesService>();

			if(errorMessages != null)
				errorText = errorMessages.Get(ex);

			if(errorText == null)
				errorText = ex.Message;

			WritePageError(errorText, ex.GetType().Name, ex.StackTrace);
		}

		protected void WriteFeed(Action<IChannelWriter> action)
		{
			var js = new StringBuilder();
			js.Append("<script type='text/javascript'>\n");

			var writer = new JsonWriter(new StringWriter(js))
						{
								EmitRootAsVar = true,
						};

			writer.Open();

			try
			{
				action(writer);
			}
			finally
			{
				writer.Close();
			}

			js.Append("</script>");

			// A new Guid key makes each call register its own script block instead of being
			// dropped as a duplicate.
			ClientScript.RegisterClientScriptBlock(GetType(), Guid.NewGuid().ToString(), js.ToString());
		}

		protected override void OnError(EventArgs e)
		{
			var ex = Server.GetLastError();

			// ASP.NET wraps page exceptions, so the inner exception is logged and shown instead.
			if(ex is HttpUnhandledException && ex.InnerException != null)
				ex = ex.InnerException;

			Log.Current.Error(LogFacilities.Default, string.Format(CultureInfo.InvariantCulture, "An unhandled exception occurred on page '{0}'.", GetType().Name), ex);

			ErrorTools.Show(ex);

			// Clearing the error stops ASP.NET's default error handling after ErrorTools has shown
			// the exception.
			Server.ClearError();
		}

		protected string ResolveImageUrl(string url)
			=> ResolveClientUrl(UriTools.Combine("~/images/current/", url));

		protected string ResolveStylesUrl(string url)
			=> ResolveClientUrl(UriTools.Combine("~/styles/current/", url));
	}
}
