using update.Crm.Core.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Lib.Contracts.Services;

namespace update.Crm.Contracts.Services
{
	/// <summary>
	/// Erstellt eine Record-URL auf Basis der angegebenen Record-UID über die Einstellung im Benutzerprofil.
	/// </summary>
	public interface IUrlBuilderService
	{
		/// <summary>
		/// Erstellt eine Record-URL entsprechend des gewählten Werts in den Nutzereinstellungen
		/// </summary>
		/// <param name="services">ServiceLocator zur Anbindung an den PlatformService über den aktuellen Kontext.</param>
		/// <param name="uid">Record-UID.</param>
		/// <param name="tableCaptionName">Der lokalisierte Tabellentitel.</param>
		/// <returns>Die erstellte Record-URL, die auf den Datensatz anhand der Record-UID verweist</returns>
		IRecordUrl BuildUrl(IServiceLocator services, RecordUid uid, string tableCaptionName = null);
	}
}
