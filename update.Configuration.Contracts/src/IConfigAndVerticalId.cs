namespace update.Configuration.Contracts
{
	/// <summary>
	/// A configuration id together with its vertical id; implementers often give both members
	/// explicitly through IConfigId and IVerticalId.
	/// </summary>
	public interface IConfigAndVerticalId : IConfigId, IVerticalId
	{
	}
}
