/*
 * Input for creating or updating a child post. LinkRecordId is sent only on create, and
 * InfoAreaScope selects the siteId header.
 */
namespace update.Crm.Social.Communities
{
	public class SocialResponseRequest
	{
		public string RecordId
		{
			get;
			set;
		}

		public string LinkRecordId
		{
			get;
			set;
		}

		public string PostType
		{
			get;
			set;
		}

		public string Title
		{
			get; set;
		}

		public string Text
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
