/*
 * Input for moving one community post to an external stage, scoped by info area.
 */
namespace update.Crm.Social.Communities
{
	public class MoveToStageRequest
	{
		public string ExternalStageId
		{
			get;
			set;
		}

		public string RecordId
		{
			get;
			set;
		}

		public string InfoAreaScope
		{
			get;
			set;
		}
	}
}
