/*
 * Adds IChannelWriter helpers for configuration types. Text entries, actions and images are
 * written only when present; the exception is Write for an action, which writes an explicit null
 * under the given name. Other files in this namespace reach these overloads through the
 * unqualified ChannelWriterExtensions name.
 */
namespace update.Configuration.Web.Extensions
{
	using update.Configuration.Contracts;
	using update.Web.Base.Contracts.Channels;
	using Action = update.Configuration.Contracts.Action;
	using update.Web.Base.Extensions;

	public static class ChannelWriterExtensions
	{
		public static void WriteIfNotNull(this IChannelWriter writer, string name, TextEntry value)
		{
			if (value == null)
			{
				return;
			}

			// An entry whose Text is null is skipped like a null entry, so the key is missing
			// rather than null.
			string text = value.Text;
			if (text == null)
			{
				return;
			}
			writer.Write(name, text);
		}

		public static void Write(this IChannelWriter writer, string name, Action action)
		{
			if (action != null)
			{
				action.Feed(writer, name);
			}
			else
			{
				// Write marks a missing action with an explicit null, whereas WriteIfNotNull below
				// leaves the key out.
				writer.WriteNull(name);
			}
		}

		public static void WriteIfNotNull(this IChannelWriter writer, string name, Action action)
		{
			if (action != null)
			{
				action.Feed(writer, name);
			}
		}

		public static void WriteNameIfNotNull(this IChannelWriter writer, string name, Image image)
		{
			if (image != null && image.Name != null)
			{
				writer.Write(name, image.Name);
			}
		}
	}
}
