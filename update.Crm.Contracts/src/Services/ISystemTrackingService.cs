using System.Diagnostics.CodeAnalysis;
using update.Crm.Core.Contracts;

namespace update.Crm.Contracts.Services
{
	/// <summary>
	/// Dienst zur Verwaltung von aktiven Sperren.
	/// </summary>
	public interface ISystemTrackingService
	{
		/// <summary>
		/// Liefert Informationen zur Datei der anstehenden Sperre.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate", Justification = "This method might take a while to complete, therefore it is NOT a property.")]
		SystemLock GetPendingLock();

		/// <summary>
		/// Liefert Informationen zur Datei der aktuellen Sperre.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate", Justification = "This method might take a while to complete, therefore it is NOT a property.")]
		SystemLock GetCurrentLock();

		/// <summary>
		/// System-Tracking-Informationen
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate", Justification = "This method might take a while to complete, therefore it is NOT a property.")]
		TrackingInfo GetTrackingInfo();

		/// <summary>
		/// Aktiviert für die Datei des angegebenen Identifikators eine Sperre.
		/// </summary>
		/// <param name="options"></param>
		/// <returns>Identifikator der Datei, für die eine anstehende Sperre aktiviert wurde.</returns>
		RecordUid SetLock(NewSystemLock options);

		/// <summary>
		/// Aktiviert für die Datei des angegebenen Identifikators eine Sperre.
		/// </summary>
		/// <param name="uid">Identifikator der Datei, für die eine anstehende Sperre aktiviert werden soll.</param>
		void SetLock(RecordUid uid);

		/// <summary>
		/// Prüft, ob es eine aktuelle Datei-Sperre gibt.
		/// </summary>
		bool IsLocked { get; }

		/// <summary>
		/// Prüft, ob es eine aktuelle generelle Sperre gibt.
		/// </summary>
		bool IsGeneralLocked { get; }

		/// <summary>
		/// Hebt die aktuell aktive Sperre auf.
		/// </summary>
		void ReleaseLock();

		/// <summary>
		/// Hebt die aktuell aktive Sperre der Datei mit dem angegebenen Identifikator auf.
		/// </summary>
		/// <param name="uid">Identifikator der Datei, deren Sperre aufgehoben werden soll.</param>
		void ReleaseLock(RecordUid uid);

		/// <summary>
		/// Removes locks that are no longer needed and returns how many were removed.
		/// </summary>
		int Cleanup();
	}
}
