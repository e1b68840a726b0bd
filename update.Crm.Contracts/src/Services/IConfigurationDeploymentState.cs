namespace update.Crm.Contracts.Services
{
	/// <summary>
	/// Megthoden, um den Deployment-State der Konfiguration abfragen zu können.
	/// </summary>
	public interface IConfigurationDeploymentState
	{
		/// <summary>
		/// Zeigt an ob die Konfiguration von der Datenbank geladen wurde oder aus dem Konfigurations-Dateien.
		/// </summary>
		bool ConfigurationFromDatabase { get; }
	}
}
