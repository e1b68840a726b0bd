/*
 * Writes trigger fields as a "triggers" array of field id and trigger name pairs; a null
 * TriggerFields writes nothing, while a null Fields list writes an empty array.
 */
using update.Crm.Contracts.Schema;
using update.Web.Base.Contracts.Channels;

namespace update.Web.Extensions
{
	internal static class TriggerFieldsExtensions
	{
		public static void Feed(this TriggerFields triggers, IChannelWriter writer)
		{
			if (triggers == null)
				return;

			writer.WriteArrayStart("triggers");
			if (triggers.Fields != null)
				foreach (var field in triggers.Fields)
				{
					writer.WriteElementStart("field");
					writer.Write("fieldId", field.FieldId);
					writer.Write("trigger", field.TriggerName);
					writer.WriteElementEnd();
				}
			writer.WriteArrayEnd();
		}
	}
}
