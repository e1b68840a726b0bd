namespace update.Web.Services
{
	using update.Lib;

	/// <summary>
	/// Provides system info paths.
	/// </summary>
	public class SystemInfoPaths
	{
		public string ServerPath { get; set; }

		public string UrlPath { get; set; }

		public string ApplicationPath { get; set; }

		public string UploadPath { get; set; }
	}
}
