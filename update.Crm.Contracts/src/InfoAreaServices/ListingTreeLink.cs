/*
 * Pairs a child value of any type with a link catalog id and a link name.
 */
namespace update.Crm.Contracts.InfoAreaServices
{
	public class ListingTreeLink<T>
	{
		public T Child { get; set; }
		public int LinkCatalogId { get; set; }
		public string LinkName { get; set; }
	}
}
