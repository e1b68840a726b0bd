/*
 * Writes a field uid as an element holding its info area id and field id, named "field" unless the
 * caller supplies another element name.
 */
using update.Crm.Contracts;
using update.Web.Base.Contracts.Channels;

namespace update.Web.Extensions
{
	public static class FieldUidExtensions
	{
		public static void Feed(this FieldUid uid, IChannelWriter writer)
		{
			uid.Feed(writer, "field");
		}

		public static void Feed(this FieldUid uid, IChannelWriter writer, string elementName)
		{
			writer.WriteElementStart(elementName);
			writer.Write("infoAreaId", uid.InfoAreaId);
			writer.Write("fieldId", uid.FieldId);
			writer.WriteElementEnd();
		}
	}
}
