namespace update.Configuration.Contracts.Services
{
	/// <summary>
	/// Unit service of the WizardStep units.
	/// </summary>
	public interface IWizardStepService : IUnitService<WizardStep>
	{
	}
}
