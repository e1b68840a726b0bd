namespace update.Web.Base.Channels
{
	/// <summary>
	/// Collects named values that are written into the channel response after the result.
	/// </summary>
	public interface IOutOfBandResponseDataService
	{
		void Add(string key, object value);
	}
}
