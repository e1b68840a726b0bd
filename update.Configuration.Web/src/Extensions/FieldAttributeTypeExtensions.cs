/*
 * Writes a field attribute type as a "fieldAttributeType" element with its id, name, label and
 * additional label, all written unconditionally.
 */
namespace update.Configuration.Web.Extensions
{
	using update.Configuration.Contracts;
	using update.Web.Base.Contracts.Channels;

	public static class FieldAttributeTypeExtensions
	{
		public static void WriteConfigurationFieldAttributes(this FieldAttributeType unit, IChannelWriter writer)
		{
			writer.WriteElementStart("fieldAttributeType");
			writer.Write("id", unit.Id);
			writer.Write("name", unit.Name);
			writer.Write("label", unit.Label);
			writer.Write("additionalLabel", unit.AdditionalLabel);
			writer.WriteElementEnd();
		}
	}
}
