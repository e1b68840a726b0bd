namespace update.Mobile.Models.Expand
{
	/// <summary>
	/// A panel of a record view (fields, tiles, children or link participants).
	/// </summary>
	public interface IExpandPanel
	{
	}
}
