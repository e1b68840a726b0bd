namespace update.Configuration.Contracts.Services
{
	/// <summary>
	/// Unit service of the WizardProcess units.
	/// </summary>
	public interface IWizardProcessService : IUnitService<WizardProcess>
	{
	}
}
