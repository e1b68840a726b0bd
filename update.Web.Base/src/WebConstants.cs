/*
 * Central web paths and route names; application-relative "~/" URIs are composed from folder
 * names, so StylesUri becomes "~/styles/current/u8.css".
 */
namespace update.Web.Base
{
	public static class WebConstants
	{
		public const string ScriptsFolderUri = "~/scripts/";

		public const string ImagesFolderName = "images";
		public const string ImagesFolderUri = "~/" + ImagesFolderName + "/current/";

		public const string DefaultTheme = "update";

		public const string StylesFolderName = "styles";
		public const string StylesDefaultName = "u8";
		public const string StylesDefaultFileName = "u8.css";
		public const string StylesFolderUri = "~/" + StylesFolderName + "/current/";
		public const string StylesUri = StylesFolderUri + StylesDefaultFileName;
		public const string ShortcutIconUri = "~/favicon.ico?v=2";

		/// <summary>
		/// Route names reuse the folder names, so renaming a folder constant renames its route too.
		/// </summary>
		public const string StylesRouteName = StylesFolderName;
		public const string ImagesRouteName = ImagesFolderName;
		public const string ScriptsRouteName = "scripts";

		public const string LogRouteName = "log";
	}
}
