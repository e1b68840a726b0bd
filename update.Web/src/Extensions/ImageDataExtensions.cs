/*
 * Writes an image's name, format, Base64 content, width and height, in that order, as one
 * 'imageData' element on a channel writer.
 */
using update.Crm.Contracts;
using update.Web.Base.Contracts.Channels;

namespace update.Web.Extensions
{
	internal static class ImageDataExtensions
	{
		public static void Feed(this IImageData imageData, IChannelWriter writer)
		{
			writer.WriteElementStart("imageData");
			writer.Write("name", imageData.Name);
			writer.Write("format", imageData.Format);
			writer.Write("base64", imageData.Base64);
			writer.Write("width", imageData.Width);
			writer.Write("height", imageData.Height);
			writer.WriteElementEnd();
		}
	}
}
