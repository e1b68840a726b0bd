/*
 * Writes string key/value pairs as fields of one element, named "options" unless the caller passes
 * another name; each key becomes a field name.
 */
using System.Collections.Generic;
using update.Web.Base.Contracts.Channels;

namespace update.Web.Extensions
{
	internal static class DictionaryExtensions
	{
		public static void Feed(this IEnumerable<KeyValuePair<string, string>> customData, IChannelWriter writer, string elementName = "options")
		{
			writer.WriteElementStart(elementName);
			foreach (var item in customData)
				writer.Write(item.Key, item.Value);
			writer.WriteElementEnd();
		}
	}
}
