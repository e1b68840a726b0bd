namespace update.Configuration.Contracts.Services
{
	/// <summary>
	/// Unit service of the FieldLabel units.
	/// </summary>
	public interface IFieldLabelService : IUnitService<FieldLabel>
	{
	}
}
