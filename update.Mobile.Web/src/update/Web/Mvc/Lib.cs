using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using update.Crm.Contracts.Services;
using update.Lib.Extensions;
using update.Lib.Web.Json;
using update.Lib.Web.Json.Serialization;

namespace update.Web.Mvc.Lib
{
	/// <summary>
	/// A redirect that an XHR can follow: AJAX requests get {name:"redirect",data:{url}} as JSON
	/// instead of a 302, which the browser would follow silently.
	/// </summary>
	public class AjaxAwareRedirectResult : RedirectResult
	{
		public AjaxAwareRedirectResult(string url) : base(url)
		{
		}

		public override void ExecuteResult(ControllerContext context)
		{
			if (!context.HttpContext.Request.IsAjaxRequest())
			{
				base.ExecuteResult(context);
				return;
			}
			var url = UrlHelper.GenerateContentUrl(Url, context.HttpContext);
			new CamelCasedJsonResult { Data = new { name = "redirect", data = new { url } } }.ExecuteResult(context);
		}
	}

	/// <summary>
	/// JSON with camelCase property names.
	/// </summary>
	public class CamelCasedJsonResult : JsonResult
	{
		public override void ExecuteResult(ControllerContext context)
		{
			var request = context.HttpContext.Request;
			if (JsonRequestBehavior == JsonRequestBehavior.DenyGet && string.Equals(request.HttpMethod, "GET", StringComparison.OrdinalIgnoreCase))
				throw new InvalidOperationException("JSON replies to GET requests are not allowed.");
			var response = context.HttpContext.Response;
			response.ContentType = string.IsNullOrEmpty(ContentType) ? "application/json" : ContentType;
			if (ContentEncoding != null) { response.ContentEncoding = ContentEncoding; }
			if (Data == null) { return; }
			// Camel casing is asked of the writer, not of the serializer.
			new JsonSerializer().Serialize(new JsonWriter(response.Output) { CamelCasePropertiesNames = true }, Data);
		}
	}

	/// <summary>
	/// Lets only users holding one of the CRM roles in <see cref="AuthorizeAttribute.Roles"/> (comma separated) pass.
	/// </summary>
	public class CrmAuthorizeAttribute : AuthorizeAttribute
	{
		protected override bool AuthorizeCore(HttpContextBase httpContext)
		{
			var processes = update.Lib.ComponentModel.Session.Current?.TryGet<ICrmProcessService>();
			if (processes == null) { return false; }
			return string.IsNullOrEmpty(Roles) || Roles.Split(',').Any(role => processes.IsCurrentRole(role.Trim()));
		}
	}
}
