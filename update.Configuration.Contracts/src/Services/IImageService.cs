namespace update.Configuration.Contracts.Services
{
	/// <summary>
	/// Unit service of the Image units.
	/// </summary>
	public interface IImageService : IUnitService<Image>
	{
	}
}
