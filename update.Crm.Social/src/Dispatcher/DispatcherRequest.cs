using System.Linq;

namespace update.Crm.Social.Dispatcher
{
	public class DispatcherRequest : DispatcherMessage
	{
		/// <summary>
		/// This holds the guid of the social message being answered or invited from.
		/// </summary>
		public string ReplyToId { get; set; }
	}

	/// <summary>
	/// Represents a reply from a dialog partner.
	/// </summary>
	public class DispatcherReplyRequest : DispatcherRequest
	{
		/// <summary>
		/// This asks the dispatcher to send the reply privately instead of publicly.
		/// </summary>
		public bool SendPrivate { get; set; }
	}

	/// <summary>
	/// Represens an invitation initiated by a coworker.
	/// </summary>
	public class DispatcherInviteRequest : DispatcherRequest
	{
	}

}
