using System.Web.Mvc;
using update.Lib.Contracts.Services;
using update.Web.Mvc.Lib;

namespace update.Web.Mvc.Controllers
{
	/// <summary>
	/// Base controller: the session's services and the JSON and redirect replies the client understands.
	/// </summary>
	public abstract class WebController : Controller
	{
		public IServiceLocator Services
		{
			get { return update.Lib.ComponentModel.Session.Current; }
		}

		protected ActionResult CamelCasedJson(object data)
		{
			return new CamelCasedJsonResult { Data = data, JsonRequestBehavior = JsonRequestBehavior.AllowGet };
		}

		protected ActionResult AjaxRedirect(string url)
		{
			return new AjaxAwareRedirectResult(url);
		}
	}
}
