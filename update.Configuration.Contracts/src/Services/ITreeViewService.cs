namespace update.Configuration.Contracts.Services
{
	/// <summary>
	/// Unit service of the TreeView units.
	/// </summary>
	public interface ITreeViewService : IUnitService<TreeView>
	{
	}
}
