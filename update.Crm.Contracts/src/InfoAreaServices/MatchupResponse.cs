/*
 * Holds one matched record uid together with its float score and two texts.
 */
namespace update.Crm.Contracts.InfoAreaServices
{
	public class MatchupResponse
	{
		public RecordUid Uid { get; set; }
		public float Score { get; set; }
		public string Text1 { get; set; }
		public string Text2 { get; set; }
	}
}
