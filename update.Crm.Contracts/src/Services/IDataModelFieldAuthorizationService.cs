using update.Crm.Core.Contracts;

namespace update.Crm.Contracts.Services
{
	/// <summary>
	/// Prüft, ob der Zugriff auf Daten erlaubt ist.
	/// </summary>
	public interface IDataModelFieldAuthorizationService
	{
		/// <summary>
		/// Gibt an, ob ein bestimmtes Feldrecht vorliegt.
		/// </summary>
		/// <param name="fieldDetails">Feldrecht</param>
		/// <returns>True bei positiver Rückmeldung, sonst false</returns>
		bool FieldIsAllowed(DataModelFieldDetails fieldDetails);
	}
}
