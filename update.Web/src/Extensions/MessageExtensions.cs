/*
 * Writes CRM messages to a channel writer. A single message becomes a 'message' element, and a
 * sequence becomes a 'messages' array whose entries are written one by one through the
 * single-message overload.
 */
using System.Collections.Generic;
using update.Crm.Contracts.Data;
using update.Web.Base.Contracts.Channels;
using update.Web.Base.Extensions;

namespace update.Web.Extensions
{
	internal static class MessageExtensions
	{
		public static void Feed(this Message message, IChannelWriter writer)
		{
			// A null message is written as an explicit null under 'message' instead of being
			// skipped.
			if (message == null)
			{
				writer.WriteNull("message");
				return;
			}
			writer.WriteElementStart("message");
			writer.WriteIfNotNull("text", message.Text);
			writer.WriteIfNotNull("source", message.Source);
			// The message type enum goes out as its name through ToString, not as its numeric
			// value.
			writer.Write("messageType", message.MessageType.ToString());
			writer.WriteIfNotNull("infoAreaId", message.InfoAreaId);
			writer.Write("fieldId", message.FieldId);
			writer.WriteElementEnd();
		}

		public static void Feed(this IEnumerable<Message> messages, IChannelWriter writer)
		{
			if (messages == null)
			{
				writer.WriteNull("messages");
				return;
			}
			writer.WriteArrayStart("messages");
			foreach (var message in messages)
				message.Feed(writer);
			writer.WriteArrayEnd();
		}
	}
}
