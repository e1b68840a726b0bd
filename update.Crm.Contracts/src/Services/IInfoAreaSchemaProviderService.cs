using update.Crm.Contracts.Schema;

namespace update.Crm.Contracts.Services
{
	/// <summary>
	/// Dienst zur Bereitstellung von Infobereichsschemata.
	/// </summary>
	public interface IInfoAreaSchemaProviderService
	{
		/// <summary>
		/// Liefert für ein DataModelField das zugehörige AlternativeFieldSchema.
		/// </summary>
		/// <param name="infoAreaId">Infobereich-ID</param>
		/// <param name="fieldId">Feld-ID</param>
		/// <returns>IAlternativeFieldSchema-Definition</returns>
		IAlternativeFieldSchema GetFieldSchema(string infoAreaId, int fieldId);
	}
}
