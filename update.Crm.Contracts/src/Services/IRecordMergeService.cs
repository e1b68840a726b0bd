using System.Collections.Generic;
using update.Crm.Core.Contracts;

namespace update.Crm.Contracts.Services
{
	/// <summary>
	/// Dienst für den Zusammenführungsdatenbestand auf dem Dienstplatz.
	/// </summary>
	public interface IRecordMergeService
	{
		/// <summary>
		/// Versucht ein Zusammenführungsdatenbestand anzulesen.
		/// </summary>
		/// <param name="recordMergeId">Name des Zusammenführungsdatenbestands.</param>
		/// <returns>Instanz vom Typ <see cref="Crm.Services.RecordMerge"/> oder null, falls keiner vorhanden.</returns>
		IRecordMerge TryGetRecordMerge(string recordMergeId);

		/// <summary>
		/// Erstellt ein Zusammenführungsdatenbestand anzulesen.
		/// </summary>
		/// <param name="recordMergeId">Name des Zusammenführungsdatenbestands.</param>
		/// <param name="options">Optionen für Zusammenführung.</param>
		/// <returns>Instanz vom Typ <see cref="Crm.Services.RecordMerge"/>.</returns>
		IRecordMerge CreateRecordMerge(string recordMergeId, RecordMergeOptions options);

		/// <summary>
		/// Entsorgung des Zusammenführungsdatenbestands.
		/// </summary>
		/// <param name="recordMergeId">Name des Zusammenführungsdatenbestands.</param>
		void DisposeRecordMerge(string recordMergeId);

		/// <summary>
		/// Versucht ein Zusammenführungsdatenbestand anzulesen.
		/// </summary>
		/// <param name="recordMerge">Instanz des Record-Merge nachdem wir suchen.</param>
		/// <returns>Liste von Konflikten.</returns>
		ICollection<RecordMergeConflict> GetConflicts(IRecordMerge recordMerge);
	}
}
