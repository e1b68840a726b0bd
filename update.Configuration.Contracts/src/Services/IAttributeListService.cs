namespace update.Configuration.Contracts.Services
{
	/// <summary>
	/// Unit service of the AttributeList units.
	/// </summary>
	public interface IAttributeListService : IUnitService<AttributeList>
	{
	}
}
