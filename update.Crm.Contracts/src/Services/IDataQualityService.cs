using System.Collections.Generic;

namespace update.Crm.Contracts.Services
{
	/// <summary>
	/// Bietet ein API für die Datenqualitätsdienste.
	/// </summary>
	public interface IDataQualityService
	{
		/// <summary>
		/// Führt die Adressvalidierung bis zu fünf Adresszeilen durch.
		/// </summary>
		/// <param name="uid">UID der Bo-Datei</param>
		/// <param name="fields">Feld-Liste</param>
		FindAddressResult FindAddress(RecordUid uid, IList<FieldAndValue> fields);

		/// <summary>
		/// Gibt eine Aufzählung mit IDs von Adressvalidierungsfeldern zurück.
		/// </summary>
		/// <param name="infoAreaId">Infobereich-ID</param>
		IEnumerable<int> GetAddressCheckFields(string infoAreaId);
	}
}
