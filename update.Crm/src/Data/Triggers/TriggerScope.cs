/*
 * A data holder naming a trigger and the info area and optional field it applies to.
 */
namespace update.Crm.Data.Triggers
{
	public class TriggerScope
	{
		public string InfoAreaId { get; set; }

		public int? FieldId { get; set; }

		public string TriggerName { get; set; }
	}
}
