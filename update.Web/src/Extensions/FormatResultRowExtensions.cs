/*
 * Writes a format row as a "Format" element with its record id, name, type and a "values" array of
 * field values.
 */
using update.Crm.Contracts;
using update.Crm.Core.Contracts;
using update.Web.Base.Contracts.Channels;

namespace update.Web.Extensions
{
	internal static class FormatResultRowExtensions
	{
		public static void Feed(this FormatResultRow formatRow, IChannelWriter writer)
		{
			writer.WriteElementStart("Format");
			// The numeric record id is sent as the string form of RecordId.FromInt64, not as the
			// raw number.
			writer.Write("recordId", RecordId.FromInt64(formatRow.RecordId).ToString());
			writer.Write("name", formatRow.FormatName);
			writer.Write("formatType", formatRow.FormatType);
			var fieldValues = formatRow.FieldValues;
			writer.WriteArrayStart("values");
			foreach (var value in fieldValues)
				writer.Write("value", value);
			writer.WriteArrayEnd();
			writer.WriteElementEnd();
		}
	}
}
