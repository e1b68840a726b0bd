/*
 * Settings for building a search view: the search name and name postfix, target info area,
 * optional link and relation, fixed and default field values as strings, and process state.
 */
using update.Configuration.Contracts;

namespace update.Crm.Contracts.Views
{
	public class BuildSearchViewOptions
	{
		public string Name { get; set; }

		public string AlternateNamePostfix { get; set; }

		public string InfoAreaId { get; set; }

		public LinkRecordUid Link { get; set; }

		public string Flavor { get; set; }

		public string RelationName { get; set; }

		public string FixedFieldValues { get; set; }

		public string DefaultFieldValues { get; set; }

		public RecordUid DefaultsUid { get; set; }

		public ProcessState ProcessState { get; set; }
	}
}
