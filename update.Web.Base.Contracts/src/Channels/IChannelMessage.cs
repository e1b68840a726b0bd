/*
 * Read-only view of a message: severity, target, subject, text, display mode and tag.
 */
using update.Lib.Contracts;

namespace update.Web.Base.Contracts.Channels
{
	public interface IChannelMessage
	{
		Severity Severity { get; }
		string Target { get; }
		string Subject { get; }
		string Text { get; }
		ShowMessageType Show { get; }
		object Tag { get; }
	}
}
