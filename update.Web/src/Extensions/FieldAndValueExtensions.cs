/*
 * Writes one field id and its value as a "fieldAndValue" element on a channel writer.
 */
using update.Crm.Core.Contracts;
using update.Web.Base.Contracts.Channels;

namespace update.Web.Extensions
{
	internal static class FieldAndValueExtensions
	{
		public static void Feed(this FieldAndValue fieldAndValue, IChannelWriter writer)
		{
			writer.WriteElementStart("fieldAndValue");
			writer.Write("fieldId", fieldAndValue.FieldId);
			writer.Write("value", fieldAndValue.Value);
			writer.WriteElementEnd();
		}
	}
}
