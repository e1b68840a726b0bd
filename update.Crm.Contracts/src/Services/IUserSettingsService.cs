using System.Collections.Generic;
using update.Lib.Contracts.Annotations;

namespace update.Crm.Contracts.Services
{
	/// <summary>
	/// Service für Zugriff auf Benutzereinstellungen
	/// </summary>
	public interface IUserSettingsService
	{
		/// <summary>
		/// Lesen einer Benutzer StringEinstellung abhängig vom übergebenen Pfad
		/// </summary>
		/// <param name="path">Pfad zur gewünschten Benutzer Einstellung</param>
		/// <returns>Die gewünschte Benutzereinstellung</returns>
		string Load(string path);

		/// <summary>
		/// Schreiben einer Benutzer StringEinstellung abhängig vom übergebenen Pfad
		/// </summary>
		/// <param name="path">Pfad zur gewünschten Benutzer Einstellung</param>
		/// <param name="value">Der gewünschte Wert</param>
		void Save([NotNull] string path, string value);

		/// <summary>
		/// Löschen einer Benutzer Einstellung abhängig vom übergebenen Pfad
		/// </summary>
		/// <param name="path">Pfad zur gewünschten Benutzer Einstellung</param>
		void Delete([NotNull] string path);

		/// <summary>
		/// Suchen der Benutzer Einstellungen abhängig vom übergebenen Pfad
		/// </summary>
		/// <param name="path">Pfad zur gewünschten Benutzer Einstellung</param>
		[NotNull]
		IEnumerable<KeyValuePair<string, string>> Find(string path);
	}
}
