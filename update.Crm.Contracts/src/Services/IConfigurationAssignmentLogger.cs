namespace update.Crm.Contracts.Services
{
	/// <summary>
	/// Stellt ein vereinfachtes API, in dem mittels Methoden für verschiedene
	/// Severities geloggt werden kann.
	/// </summary>
	public interface IConfigurationAssignmentLogger
	{
		/// <summary>
		/// Loggt eine Warnung mit der angegebenen Exception.
		/// </summary>
		/// <param name="message">Meldung</param>
		/// <param name="exception">Exception</param>
		void ExceptionWarning(string message, System.Exception exception);

		/// <summary>
		/// Loggt eine Warnung mit der angegebenen Meldung.
		/// </summary>
		/// <param name="message">Meldung</param>
		void Warning(string message);

		/// <summary>
		/// Loggt eine Information mit der angegebenen Meldung.
		/// </summary>
		/// <param name="message">Meldung</param>
		void Info(string message);

		/// <summary>
		/// Loggt eine Debug-Ausgabe mit der angegebenen Meldung.
		/// </summary>
		/// <param name="message">Meldung</param>
		void Debug(string message);
	}
}
