/*
 * Base controller for all mobile controllers. Before each action it makes the session a mobile
 * session. During authorization it sends unauthenticated users to the login page unless
 * AllowAnonymous applies. On unhandled exceptions it logs the request and renders an error view or
 * a JSON error action with status 500, and it keeps the page header in ViewBag for views.
 */
using System;
using System.Linq;
using System.Web.Mvc;

using update.Crm.Contracts;
using update.Crm.Contracts.Exceptions;
using update.Crm.Core.Contracts;
using update.Lib.ComponentModel;
using update.Lib.Contracts;
using update.Lib.Contracts.Exceptions;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Lib.Logging;
using update.Mobile.Models;
using update.Mobile.Services;
using update.Mobile.Web.Extensions;
using update.Mobile.Web.Lib;
using update.Web.Contracts;
using update.Web.Mvc.Controllers;
using update.Web.Mvc.Lib;
using LoginRequest = update.Crm.Contracts.LoginRequest;

namespace update.Mobile.Web.Controllers
{
	[NoCache]
	public class MobileController : WebController
	{
		protected override void OnActionExecuting(ActionExecutingContext filterContext)
		{
			AssertApplicationType(update.Lib.ComponentModel.Session.Current, filterContext);
			base.OnActionExecuting(filterContext);
		}

		protected override void OnException(ExceptionContext filterContext)
		{
			// An exception that is already handled is left alone; otherwise the method and path
			// are logged, with "null" as the path when the URL is missing.
			if (filterContext.ExceptionHandled) { return; }

			var path = (filterContext.HttpContext.Request.Url == null) ? "null" : filterContext.HttpContext.Request.Url.LocalPath;
			Log.Current.Error(LogFacilities.Default, $"{filterContext.HttpContext.Request.HttpMethod} <= {path} *FAILED*", filterContext.Exception);

			var error = ErrorTools.ToError(Services, filterContext.Exception);
			if (Request.IsFullView()) { TopHeader = new Header { Text = error.Title }; }

			var response = filterContext.HttpContext.Response;
			if (Request.IsAcceptingJson()) { filterContext.Result = CamelCasedJson(new ClientAction<Error> { Data = error, Name = "error" }); }
			else { filterContext.Result = View(Request.IsPartialView() ? "ErrorBody" : "Error", error); }
			filterContext.ExceptionHandled = true;

			// Clearing drops any output buffered before the error result runs, and
			// TrySkipIisCustomErrors keeps IIS from replacing the 500 body with its own error
			// page.
			response.Clear();
			response.StatusCode = 500;
			response.TrySkipIisCustomErrors = true;

			base.OnException(filterContext);
		}

		protected override void OnAuthorization(AuthorizationContext filterContext)
		{
			if (SkipAuthorization(filterContext)) { return; }

			var container = update.Lib.ComponentModel.Session.Current;
			var context = System.Web.HttpContext.Current;

			try
			{
				container.Get<IWebSession>().AssertAuthenticated(context, new LoginRequest { ApplicationType = ApplicationType.Mobile, Language = LanguageUid.Invalid, UserAgent = "CRM.mobile" });
			}
			catch (System.Exception ex)
			{
				// Only access-denied and invalid-login failures turn into a login redirect; any
				// other exception propagates.
				if (!(ex is AccessDeniedException || ex is InvalidLoginException)) { throw; }

				filterContext.Result = CreateRedirectResult(filterContext);
			}
		}

		/// <summary>
		/// Backed by ViewBag.Header, so views read whatever the actions set here.
		/// </summary>
		protected update.Mobile.Models.Header TopHeader
		{
			get { return (update.Mobile.Models.Header)ViewBag.Header; }
			set { ViewBag.Header = value; }
		}

		protected void EnableTopHeader(bool enable = true)
		{
			TopHeader = enable ? Services.Get<IHeaderService>().CreateHeader("Special:Home.Header") : null;
		}

		/// <summary>
		/// Falls back to an empty header when the home header is missing; a null text keeps the
		/// header's own text.
		/// </summary>
		protected void EnableTopHeader(string text)
		{
			var header = Services.Get<IHeaderService>();
			var model = header.CreateHeader("Special:Home.Header") ?? header.CreateEmptyHeader();
			if (text != null) { model.Text = text; }
			TopHeader = model;
		}

		/// <summary>
		/// True when a popup parameter is present in the query, form, cookies or server variables,
		/// even with an empty value.
		/// </summary>
		public bool IsPopup()
		{
			return Request.Params["popup"] != null;
		}

		public RedirectResult Redirect(UrlAction action)
		{
			return new AjaxAwareRedirectResult(action.ToMobileUrl(Url));
		}

		/// <summary>
		/// A session already marked Mobile passes. An anonymous session is switched to Mobile. A
		/// user logged in under another application type is logged out with the external logtoken
		/// deleted and redirected to the mobile login.
		/// </summary>
		private static void AssertApplicationType(IServiceLocator services, ActionExecutingContext filterContext)
		{
			var session = services.Get<ICrmBaseSession>();
			if (session.ApplicationType == ApplicationType.Mobile) { return; }

			if (session.User == null) { session.ApplicationType = ApplicationType.Mobile; }
			else
			{
				session.Logout(LogoutOptions.DeleteExternalLogtoken);
				var urlHelper = new UrlHelper(filterContext.RequestContext);
				filterContext.Result = new AjaxAwareRedirectResult(urlHelper.MobileLogin());
			}
		}

		private static bool SkipAuthorization(AuthorizationContext context)
		{
			return context.ActionDescriptor.GetCustomAttributes(typeof(AllowAnonymousAttribute), false).Any() || context.Controller.GetType().GetCustomAttributes(typeof(AllowAnonymousAttribute), false).Any();
		}

		/// <summary>
		/// Only full-view requests pass their own URL as returnUrl, so a partial request is never
		/// used as the return target; no-store keeps this redirect out of caches.
		/// </summary>
		private static ActionResult CreateRedirectResult(ControllerContext filterContext)
		{
			var urlHelper = new UrlHelper(filterContext.RequestContext);
			var returnUrl = filterContext.HttpContext.Request.IsFullView() ? filterContext.HttpContext.Request.Url : null;
			filterContext.HttpContext.Response.Cache.SetNoStore();
			return new AjaxAwareRedirectResult(urlHelper.RouteUrl("mobile.mvc", new { controller = "home", action = "login", returnUrl }));
		}
	}
}
