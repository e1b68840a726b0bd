/*
 * Two script versioning modes; the other names alias values 0 and 1.
 */
namespace update.Web.Base.Contracts
{
	public enum JavaScriptVersionControl
	{
		ApplicationVersion = 0,
		ApplicationStartTime,
		ByPatchVersion = ApplicationVersion,
		ByApplicationStartup = ApplicationStartTime,
		AssemblyAndStartupTime = ApplicationStartTime
	}
}
