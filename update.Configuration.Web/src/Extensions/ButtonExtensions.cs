/*
 * Writes a button as an element named by the caller. It carries the image name, an optional
 * action, label, name, flags, hot key, description, query-state action and help text.
 * FeedWithCommand writes the action only for command buttons, because it passes IsCommand as the
 * includeAction switch.
 */
namespace update.Configuration.Web.Extensions
{
	using update.Configuration.Contracts;
	using update.Configuration.Extensions;
	using update.Web.Base.Contracts.Channels;
	using update.Web.Base.Extensions;

	public static class ButtonExtensions
	{
		public static void Feed(this Button button, IChannelWriter writer, string @namespace = "button", bool includeAction = true)
		{
			writer.WriteElementStart(@namespace);
			// Only the image's name is written, and nothing is written when the image or its name
			// is null.
			ChannelWriterExtensions.WriteNameIfNotNull(writer, "image", button.Image);
			if (includeAction)
			{
				// The unqualified ChannelWriterExtensions is this namespace's class, whose
				// WriteIfNotNull overloads skip a null value instead of writing null.
				ChannelWriterExtensions.WriteIfNotNull(writer, "action", button.GetAction());
			}
			update.Web.Base.Extensions.ChannelWriterExtensions.WriteIfNotNull(writer, "label", button.Label.GetText());
			writer.Write("name", button.Name);
			// Flags go out as their integer value through WriteIfNotZero.
			update.Web.Base.Extensions.ChannelWriterExtensions.WriteIfNotZero(writer, "flags", (int)button.Flags);
			update.Web.Base.Extensions.ChannelWriterExtensions.WriteIfNotNull(writer, "hotKey", button.HotKey);
			update.Web.Base.Extensions.ChannelWriterExtensions.WriteIfNotNull(writer, "description", button.Description);
			// The query-state action is fed as a nested "queryStateAction" element, and only when
			// it is present.
			if (button.QueryStateAction != null)
			{
				button.QueryStateAction.Feed(writer, "queryStateAction");
			}
			update.Web.Base.Extensions.ChannelWriterExtensions.WriteIfNotNull(writer, "helpText", button.HelpText.GetText());
			writer.WriteElementEnd();
		}

		public static void FeedWithCommand(this Button button, IChannelWriter writer, string @namespace = "button")
		{
			button.Feed(writer, @namespace, button.IsCommand());
		}
	}
}
