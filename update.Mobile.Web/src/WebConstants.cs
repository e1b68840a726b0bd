/*
 * Holds shared constants for mobile styles, routing and CSS sprites.
 */
namespace update.Mobile.Web
{
	public static class WebConstants
	{
		public const string MobileStylesFileName = "u8.mobile.css";
		/// <summary>
		/// The app-relative stylesheet URI ends in MobileStylesFileName.
		/// </summary>
		public const string MobileStylesUri = "~/styles/current/" + MobileStylesFileName;

		public const string MobileRouteName = "mobile.mvc";
		public const string MobileRootFolder = "mobile";

		public const string CssSpriteClassPrefix = "u8-img-";
	}
}
