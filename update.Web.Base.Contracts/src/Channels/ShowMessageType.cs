/*
 * Message display modes; Auto, ShowAutomatically and All alias existing values.
 */
namespace update.Web.Base.Contracts.Channels
{
	public enum ShowMessageType
	{
		Default,
		Always,
		Never,
		Temporary,
		Auto = Default,
		ShowAutomatically = Always,
		All = Always
	}
}
