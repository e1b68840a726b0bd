/*
 * Handles the mobile home page and the login and logout flow. Both login actions sign the user in
 * through the home service and issue a CSRF cookie when the web application enables it. They then
 * redirect to a return URL that has been limited to local or same-host addresses without login or
 * logout paths. When no such URL exists, they fall back to the referrer or the mobile home.
 */
using System;
using System.Web.Mvc;

using update.Crm.Configuration;
using update.Crm.Contracts;
using update.Lib.Extensions;
using update.Mobile.Configuration;
using update.Mobile.Services;
using update.Mobile.Models;
using update.Mobile.Web.Extensions;
using update.Mobile.Web.Lib;
using update.Lib.Contracts;
using update.Web.Base.Security;
using update.Web.Contracts;

namespace update.Mobile.Web.Controllers
{
	[NoCache]
	public class HomeController : MobileController
	{
		/// <summary>
		/// tab defaults to -1 when the request gives none; the model's title becomes the top header
		/// text.
		/// </summary>
		public ActionResult Index(string name, int tab = -1)
		{
			var model = Services.Get<IHomeService>().CreateHome(name, tab);
			EnableTopHeader(model.Title);
			return View("Index", model);
		}

		/// <summary>
		/// An already authenticated session gets the logged-in-as page. Otherwise a login without
		/// credentials is tried first, and any failure that is not corrupting is ignored. If the
		/// session is then authenticated, the user is redirected; if not, the login form is shown
		/// in the requested language or the settings' current one.
		/// </summary>
		[AllowAnonymous]
		[HttpGet]
		public ActionResult Login(string returnUrl, string language)
		{
			returnUrl = BuildReturnUrl(returnUrl);

			var session = Services.Get<ICrmBaseSession>();
			if (session.IsAuthenticated()) { return LoggedInAs(returnUrl); }

			try { Services.Get<IHomeService>().Login(); }
			catch (Exception ex) { if (ex.IsCorruptingState()) { throw; } }

			if (session.IsAuthenticated())
			{
				if (Services.Get<IWebApplication>().Settings.EnableCsrfProtection) { CsrfProtectionHandler.CreateCsrfProtectionCookie(); }
				return AjaxRedirect(returnUrl ?? Url.MobileHome());
			}

			var model = new Login { ReturnUrl = returnUrl };
			BuildLoginSettings(model, language);
			SetLanguage(model.Language);
			return View("Login", model);
		}

		[AllowAnonymous]
		[HttpPost]
		public ActionResult Login(Login model)
		{
			if (!ModelState.IsValid) { return View("Login", model); }

			var homeService = Services.Get<IHomeService>();
			// A failed login keeps the exception in ViewBag.Error, adds its message as a
			// model-wide error, and re-renders the form with fresh login settings and the posted
			// language.
			try { homeService.Login(model); }
			catch (Exception ex)
			{
				if (ex.IsCorruptingState()) { throw; }

				ViewBag.Error = ex; 
				ModelState.AddModelError(string.Empty, ErrorTools.ToMessage(Services, ex));
				BuildLoginSettings(model, model.Language);
				SetLanguage(model.Language);
				return View("Login", model);
			}

			if (Services.Get<IWebApplication>().Settings.EnableCsrfProtection) { CsrfProtectionHandler.CreateCsrfProtectionCookie(); }

			string returnUrl;
			// The posted ReturnUrl is used only if it passes both checks; otherwise the URL of the
			// index action on the mobile.mvc route is generated.
			if (IsValidReturnUrl(model.ReturnUrl) && IsLocalReturnUrl(model.ReturnUrl)) { returnUrl = model.ReturnUrl; }
			else
			{
				returnUrl = System.Web.Mvc.UrlHelper.GenerateUrl("mobile.mvc", null, null, new System.Web.Routing.RouteValueDictionary { { "action", "index" } }, System.Web.Routing.RouteTable.Routes, HttpContext.Request.RequestContext, false);
			}

			// AJAX posts receive a login client action carrying the return URL and the session
			// startup data, while ordinary posts are redirected.
			if (Request.IsAjaxRequest())
			{
				var clientAction = new ClientAction<update.Mobile.Web.Models.LoginResponse>
				{
					Name = "login", Data=new update.Mobile.Web.Models.LoginResponse { ReturnUrl = returnUrl, StartupData = homeService.CreateSessionStartupData() },
				};
				return CamelCasedJson(clientAction);
			}

			return AjaxRedirect(returnUrl);
		}

		public ActionResult Logout(string returnUrl)
		{
			// After the service logs out, the user is redirected to the checked return URL or to
			// the mobile home.
			returnUrl = BuildReturnUrl(returnUrl);

			Services.Get<IHomeService>().Logout();
			return base.Redirect(returnUrl ?? Url.MobileHome());
		}

		#region Operations
		private ActionResult LoggedInAs(string returnUrl)
		{
			returnUrl = BuildReturnUrl(returnUrl);

			var session = Services.Get<ICrmBaseSession>();
			var model = new LoggedInAs { UserName = session.User.UserName, ContinueAction = new UrlAction(returnUrl ?? Url.MobileHome()) };
			return View("LoggedInAs", model);
		}
		#endregion

		#region Utility
		/// <summary>
		/// Keeps returnUrl only when it is valid and local; otherwise it tries the referrer if that
		/// contains /mobile, and returns null when the result still fails the checks. For example,
		/// /mobile/home/logout is rejected and replaced by a referrer such as /mobile/expand on the
		/// same host.
		/// </summary>
		private string BuildReturnUrl(string returnUrl)
		{

			if (!IsValidReturnUrl(returnUrl) || !IsLocalReturnUrl(returnUrl))
			{
				var referrer = Request.UrlReferrer;
				if (referrer != null)
				{
					var referrerUrl = referrer.ToString();
					if (IsMobileUrl(referrerUrl)) { returnUrl = referrerUrl; }
				}
			}

			if (!IsValidReturnUrl(returnUrl) || !IsLocalReturnUrl(returnUrl)) { return null; }
			return returnUrl;
		}

		/// <summary>
		/// Accepts relative local URLs, or absolute http and https URLs whose authority (host and
		/// port) matches the current request, compared case-insensitively.
		/// </summary>
		private bool IsLocalReturnUrl(string returnUrl)
		{
			if (Url.IsLocalUrl(returnUrl)) { return true; }

			Uri uri;
			if (!Uri.TryCreate(returnUrl, UriKind.Absolute, out uri)) { return false; }
			if (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps) { return false; }
			return Request.Url != null && string.Equals(uri.Authority, Request.Url.Authority, StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// Without a language argument, the model takes the login settings' current language as
		/// text.
		/// </summary>
		private void BuildLoginSettings(Login model, string language = null)
		{
			var loginSettings = Services.Get<IHomeService>().CreateLoginSettings();
			model.LoginSettings = loginSettings;
			model.Language = language ?? model.LoginSettings.CurrentLanguage.ToString();
		}

		private void SetLanguage(string language)
		{
			if (!string.IsNullOrEmpty(language)) { Services.Get<ICrmBaseSession>().Language = LanguageUid.Parse(language); }
		}

		/// <summary>
		/// Blank URLs fail. Logout and login are matched as substrings anywhere in the URL, so
		/// /mobile/loginhelp is rejected as well.
		/// </summary>
		private static bool IsValidReturnUrl(string returnUrl)
		{
			if (string.IsNullOrWhiteSpace(returnUrl)) { return false; }
			if (returnUrl.IndexOf("/logout", StringComparison.OrdinalIgnoreCase) >= 0) { return false; }
			if (returnUrl.IndexOf("/login", StringComparison.OrdinalIgnoreCase) >= 0) { return false; }
			return true;
		}

		private static bool IsMobileUrl(string returnUrl)
		{
			if (string.IsNullOrWhiteSpace(returnUrl)) { return false; }
			if (returnUrl.IndexOf("/mobile", StringComparison.OrdinalIgnoreCase) >= 0) { return true; }
			return false;
		}
		#endregion
	}
}
