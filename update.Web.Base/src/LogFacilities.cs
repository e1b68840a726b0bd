using update.Lib.Logging;

namespace update.Web.Base
{
	/// <summary>
	/// Log facilities of the web base components; each name is the category its messages are
	/// written under.
	/// </summary>
	public static class LogFacilities
	{
		public static readonly LogFacility Default = new LogFacility("update.Web.Base");
		public static readonly LogFacility Channels = new LogFacility("update.Web.Base.Channels");
		public static readonly LogFacility Requests = new LogFacility("update.Web.Base.Requests");
		public static readonly LogFacility Css = new LogFacility("update.Web.Base.Css");
		public static readonly LogFacility Coverage = new LogFacility("update.Web.Base.Coverage");
		public static readonly LogFacility Client = new LogFacility("update.Web.Base.Client");
	}
}
