/*
 * Holds a session's theme name and its fallback, and Name resolves to the set name, else the
 * fallback, else "update".
 */
using update.Lib.Contracts;
using update.Web.Base.Css;
using update.Web.Base.Contracts;

namespace update.Web.Base
{
	[Export(typeof (IWebTheme), Scope = "update/Session")]
	internal class WebTheme : IWebTheme
	{
		private string _name;

		public string Name
		{
			get { return _name ?? FallbackName ?? "update"; }
		}

		public string FallbackName { get; private set; }

		public bool TrySet(string name)
		{
			// A non-null name is accepted only if its theme folder exists, while null is always
			// accepted and clears the setting.
			if (name != null && !CssTools.ExistsThemeFolder(name))
				return false;
			_name = name;
			return true;
		}

		public bool TrySetFallback(string name)
		{
			if (name != null && !CssTools.ExistsThemeFolder(name))
				return false;

			FallbackName = name;
			return true;
		}
	}
}
