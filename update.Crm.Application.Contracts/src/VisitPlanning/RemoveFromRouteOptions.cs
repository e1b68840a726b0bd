namespace update.Crm.Contracts.VisitPlanning
{
	public class RemoveFromRouteOptions
	{
		public RecordUid Uid { get; set; }
	}
}
