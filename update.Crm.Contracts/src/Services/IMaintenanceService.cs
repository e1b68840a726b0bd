using update.Crm.Core.Contracts;

namespace update.Crm.Contracts.Services
{
	/// <summary>
	/// Operationen zur Verwaltung des Dorrovia-CRM Systems.
	/// </summary>
	public interface IMaintenanceService
	{
		/// <summary>
		/// Aktiviert/Deaktiviert die Anweisungs-Protokollierung
		/// </summary>
		bool IsStatementLogEnabled { get; set; }

		/// <summary>
		/// Aktualisiert bestimmte Details des CRM Systems.
		/// </summary>
		/// <param name="options">Art der zu aktualisierenden Daten</param>
		void Refresh(RefreshOptions options);

		/// <summary>
		/// Refreshes only the station configuration, unlike Refresh, whose scope is chosen through
		/// RefreshOptions.
		/// </summary>
		void RefreshStationConfiguration();
	}
}
