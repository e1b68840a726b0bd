/*
 * Mutable IChannelMessage whose Severity starts as Information; Show starts at the enum's Default
 * value.
 */
using update.Lib.Contracts;

namespace update.Web.Base.Contracts.Channels
{
	public class ChannelMessage : IChannelMessage
	{
		public ChannelMessage()
		{
			Severity = Severity.Information;
		}

		public Severity Severity { get; set; }
		public string Target { get; set; }
		public string Subject { get; set; }
		public string Text { get; set; }
		public ShowMessageType Show { get; set; }
		public object Tag { get; set; }
	}
}
