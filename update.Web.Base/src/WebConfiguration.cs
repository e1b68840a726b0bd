using System.Web;
using System.Web.Configuration;

namespace update.Web.Base
{
	/// <summary>
	/// Reads the ASP.NET settings of the web application.
	/// </summary>
	public static class WebConfiguration
	{
		/// <summary>
		/// The "debug" flag of system.web/compilation, taken from the current request when there is
		/// one.
		/// </summary>
		public static bool IsDebuggingEnabled
		{
			get
			{
				var context = HttpContext.Current;
				if (context != null)
					return context.IsDebuggingEnabled;
				var compilation = WebConfigurationManager.GetSection("system.web/compilation") as CompilationSection;
				return compilation != null && compilation.Debug;
			}
		}
	}
}
