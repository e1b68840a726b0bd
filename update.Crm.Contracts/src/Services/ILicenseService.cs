namespace update.Crm.Contracts.Services
{
	/// <summary>
	/// Einfacher Lizenzservice
	/// </summary>
	public interface ILicenseService : update.Lib.Contracts.Services.IInitAndDisposableService
	{
		/// <summary>
		/// Zeigt an, ob die Anwendung als Demoversion läuft oder nicht.
		/// </summary>
		bool IsDemoVersion { get; }

		/// <summary>
		/// Zeigt an, ob eine Enterprise-Version des Dienstes gesetzt ist oder nicht.
		/// Enterprise Version definiert hier, dass der Dienst ohne Anzeige
		/// des Splashscreens genutzt wird.
		/// </summary>
		bool IsEnterpriseVersion { get; }
	}
}
