/*
 * Serves one script type's scripts as a single JavaScript response, looking the type up by exact
 * name in the uncompiled script types of the exported IScriptManager. Each "~/" path is read from
 * disk under the application folder and written out in turn, with ";\n" after each file so
 * adjacent files cannot run together as one statement.
 */
using System;
using System.IO;
using System.Linq;
using System.Web;
using update.Lib.ComponentModel;
using update.Lib.Extensions;
using update.Web.Base.Contracts.Services;
using update.Web.Base.Extensions;

namespace update.Web.Base
{
	/// <summary>
	/// Serves "scripts/.compiler?type=name": the scripts of that script type joined into one
	/// JavaScript file, in declaration order.
	/// </summary>
	public sealed class ScriptsHttpHandler : IHttpHandler
	{
		public bool IsReusable
		{
			get { return true; }
		}

		public void ProcessRequest(HttpContext context)
		{
			var typeName = context.Request.QueryString["type"];
			// Uncompiled types are requested so the scripts are still file paths rather than
			// compiler URIs. An absent "type" query value matches no type and gives a 404.
			var type = Application.Current.Get<IScriptManager>().GetTypes(false).FirstOrDefault(t => string.Equals(t.Name, typeName, StringComparison.Ordinal));
			var response = context.Response;
			if (type == null)
			{
				response.StatusCode = 404;
				return;
			}

			response.ContentType = "application/javascript";
			foreach (var script in new[] { type }.AllScripts())
			{
				// Only application-relative "~/" paths can be mapped to a file here; any other
				// path is skipped and contributes nothing to the output.
				if (!script.StartsWith("~/", StringComparison.Ordinal))
					continue;
				var fileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, script.Substring(2));
				response.Write(File.ReadAllText(fileName));
				response.Write(";\n");
			}
		}
	}
}
