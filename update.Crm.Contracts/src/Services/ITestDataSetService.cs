using System.Diagnostics.CodeAnalysis;
using System.IO;
using update.Crm.Contracts.Data;
using update.Crm.Contracts.Data.Tests;

namespace update.Crm.Contracts.Services
{
	/// <summary>
	/// Interface für den Dienst, welcher für die Testfallunterstützung und Unterstützung der Testdatengenerierung zuständig ist.
	/// </summary>
	public interface ITestDataSetService
	{
		/// <summary>
		/// Erzeugt die Daten eines Testdatensatzes in die Kernbestände von Dorrovia-CRM.
		/// </summary>
		/// <param name="dataSet">Der anzulegende Testdatensatz</param>
		/// <returns>Identifikator für einen "UndoCreateRecords" Aufruf.</returns>
		string CreateRecords(TestDataSet dataSet);

		/// <summary>
		/// Erzeugt die Daten eines Testdatensatzes in die Kernbestände von Dorrovia-CRM.
		/// </summary>
		/// <param name="dataSet">Der anzulegende Testdatensatz</param>
		/// <param name="options">Optionen zum Löschen von Daten in den Rekordgruppen.</param>
		/// <returns>Identifikator für einen "UndoCreateRecords" Aufruf.</returns>
		string CreateRecords(TestDataSet dataSet, TestDataSetCreateRecordOptions options);

		/// <summary>
		/// Löscht alle zu einem bestimmten Identifikator runtergeladenen Datensätze wieder.
		/// </summary>
		/// <param name="token">Token zum "UndoCreateRecords".</param>
		void UndoCreateRecords(string token);

		/// <summary>
		/// Lädt die Daten im angegebenen Testdatensatz in diesen neu.
		/// </summary>
		/// <param name="dataSet">Der neu zu ladende Testdatensatz.</param>
		void ReloadRecords(TestDataSet dataSet);

		/// <summary>
		/// Lädt einen Testdatensatz aus einem darstellenden Leser.
		/// </summary>
		/// <param name="reader">Ein Leser, welcher Daten im XML Format zum Testdatensatz anbietet.</param>
		/// <param name="pathResolver">Ein optionale Ersatzroutine für die Treibersuche.</param>
		/// <returns>Den geladenen Testdatensatz.</returns>
		[SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
		TestDataSet LoadDataSet(TextReader reader, TestDataSetPathResolver pathResolver = null);

		/// <summary>
		/// Lädt einen Testdatensatz aus einem Abfrageergebnis, wobei als Binding-Alias ein Feldname aus dem Obj_Testdaten-Infobereich übergeben wird.
		/// </summary>
		/// <param name="queryResultSet">Ein Abfrageergebnis, welchem der Inhalt eines Testdatensatzes entnommen werden kann.</param>
		/// <returns>Den geladenen Testdatensatz.</returns>
		TestDataSet LoadDataSet(IQueryResultSet queryResultSet);
	}
}
