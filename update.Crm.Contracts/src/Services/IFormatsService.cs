using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Catalogs;
using update.Crm.Contracts.Filters;
using update.Crm.Contracts.Formats;
using update.Crm.Core.Contracts;
using update.Lib.Contracts.Services;

namespace update.Crm.Contracts.Services
{
	/// <summary>
	/// Interface für die Operationen auf Formatsätzen.
	/// </summary>
	public interface IFormatsService
	{
		/// <summary>
		/// ServiceLocator für den Zugriff auf Crm-Dienste.
		/// </summary>
		IServiceLocator Services { get; }

		/// <summary>
		/// Liefert ein Business-Objekt mit Formatsatzinformationen.
		/// </summary>
		/// <param name="key">Formatschlüssel</param>
		/// <param name="fieldIds">Feld-ID's die zugegriffen werden sollen</param>
		/// <returns>
		/// Business-Objekt mit Formatsatzinformationen
		/// </returns>
		IBusinessObject Read(FormatKeyByName key, params int[] fieldIds);

		/// <summary>
		/// Liefert ein Business-Objekt mit Formatsatzinformationen
		/// </summary>
		/// <param name="recordId">Record-ID</param>
		/// <param name="fieldIds">Feld-ID's die zugegriffen werden sollen.</param>
		/// <returns>
		/// Business-Objekt mit Formatsatzinformationen
		/// </returns>
		IBusinessObject Read(RecordId recordId, params int[] fieldIds);

		/// <summary>
		/// Löscht einen Format-Satz
		/// </summary>
		/// <param name="recordId">ID des Formatsatzes</param>
		void Delete(RecordId recordId);

		/// <summary>
		/// Liefert eine Liste von Formatsätzen in Abhängigkeit von Suchkriterien
		/// </summary>
		/// <param name="options">Optionen für die Formatssatzsuche.</param>
		/// <returns>Liste von Formatsätzen.</returns>
		ICollection<FormatResultRow> Find(FormatFindOptions options);

		/// <summary>
		/// Liefert eine Liste von IBookmark Objekten in Abhängigkeit von Suchkriterien
		/// </summary>
		/// <param name="options">Optionen für die Formatssatzsuche.</param>
		/// <returns>Liste von Formatsätzen.</returns>
		IEnumerable<IBookmark> FindAsBookmarks(FormatFindOptions options);

		/// <summary>
		/// Erzeugt die Formatsatz-Metadaten passend zum FormatType.
		/// </summary>
		/// <typeparam name="T">Die Art der Format-Definition z.B. IListDefinitionFormatDefinition</typeparam>
		/// <param name="formatType">FormatType des erzeugenden Objektes</param>
		/// <returns>FormatContents die Metadaten sowie den Inhalt eines Formatsatzes enhält.</returns>
		IFormatContents<T> CreateContents<T>(FormatType formatType)
			where T : class, IFormatBody, new();

		/// <summary>
		/// Erzeugt die Formatsatz-Metadaten passend zum FormatType.
		/// </summary>
		/// <param name="formatType">FormatType des erzeugenden Objektes</param>
		/// <returns>XML-Metadaten eines Formatsatzes</returns>
		string CreateContentsAsXml(FormatType formatType);

		/// <summary>
		/// Liesst den Inhalt, der durch die Record-ID identifizierten, Formatsatzes und stellt es in einem FormatContents-Objekt dar.
		/// </summary>
		/// <typeparam name="T">Die Art der Format-Definition z.B. IListDefinitionFormatDefinition</typeparam>
		/// <param name="recordId">Record-ID</param>
		/// <param name="options">Optionen fuer den Formatsatz-Import</param>
		/// <returns>FormatContents das den Inhalt des Formatsatzes anbietet.</returns>
		IFormatContents<T> ReadContents<T>(RecordId recordId, FormatReadOptions options = null)
			where T : class, IFormatBody, new();


		/// <summary>
		/// Liesst den Inhalt, der durch die Record-ID identifizierten, Formatsatzes und stellt es als xml dar.
		/// </summary>
		/// <param name="recordId">Record-ID</param>
		/// <param name="options">Optionen fuer den Formatsatz-Import</param>
		/// <returns>FormatContents das den Inhalt des Formatsatzes anbietet.</returns>
		string ReadContentsAsXml(RecordId recordId, FormatReadOptions options);

		/// <summary>
		/// Erzeugt aus dem FormatContents-Objekt den Xml-Inhalt des Formatsatzes
		/// </summary>
		/// <typeparam name="T">Die Art der Format-Definition z.B. IListDefinitionFormatDefinition</typeparam>
		/// <param name="contents">FormatContents-Objekt</param>
		/// <returns>Xml-Inhalt des Formatsatzes</returns>
		string BuildFormatXml<T>(IFormatContents<T> contents)
			where T : class, IFormatBody, new();

		/// <summary>
		/// Überschreibt den Inhalt eines Formatsatzes.
		/// </summary>
		/// <param name="contents">FormatContents-Objekt</param>
		/// <param name="bypassPrivateCheck">Gibt an, ob die Berechtigungsprüfung umgangen werden soll</param>
		/// <returns>Formatsatz</returns>
		/// <remarks>
		/// <para>
		/// Gibt das FormatContents-Objekt mit seinen Metadaten aktualisert zurück.
		/// </para>
		/// </remarks>
		[SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters", Justification = "We really want to force users not to pass in any IXmlSerializable but our format API instead.")]
		FormatWriteResult WriteContents<T>(IFormatContents<T> contents, bool bypassPrivateCheck = false)
			where T : class, IFormatBody, new();

		/// <summary>
		/// Überschreibt den Inhalt eines Formatsatzes.
		/// </summary>
		/// <param name="xml">Xml-Inhalt des Formatsatzes</param>
		/// <returns>Formatsatz</returns>
		/// <remarks>
		/// <para>
		/// Gibt das FormatContents-Objekt mit seinen Metadaten aktualisert zurück.
		/// </para>
		/// </remarks>
		FormatWriteResult WriteContents(string xml);

		/// <summary>
		/// Ein Formatsatz wird überschrieben oder angelegt, wenn die Record-ID des Formatsatzes nicht belegt ist.
		/// Wird keine Record-ID übergeben, wird immer eine neue Record-ID für den neuen Formatsatz erzeugt.
		/// Die Record-ID wird mit dem Wert überschrieben den der Dienst zurückliefert.
		/// </summary>
		/// <param name="recordId">ID des Formatsatzes</param>
		/// <param name="xml">Inhalt des Formatsatzes</param>
		/// <param name="bypassPrivateCheck">Gibt an, ob die Berechtigungsprüfung umgangen werden soll</param>
		/// <returns>Formatsatz.</returns>
		/// <remarks>
		/// <para>
		/// Der erweiterte Teil des FormatContents-Objektes wird in der Datenbank aktualisiert.
		/// </para>
		/// </remarks>
		FormatWriteResult WriteContents(RecordId recordId, string xml, bool bypassPrivateCheck = false);

		/// <summary>
		/// Erzeugt aus dem Katalogformat, das Identifiziert wird durch die übergebenen Key,
		/// alle erforderlichen Daten für eine Bookmark-Klasse.
		/// </summary>
		/// <param name="key">Der eindeutiger Identifikation des zu erzeugenden BO</param>
		/// <returns>Ein Bookmark-fähiges Object aus den vorhandenen Daten des angeforderten Formatsatzes.</returns>
		IBookmark ReadAsBookmark(FormatKeyByName key);

		/// <summary>
		/// Erzeugt aus dem Katalogformat, das Identifiziert wird durch die übergebene Record-ID,
		/// alle erforderlichen Daten für eine Bookmark-Klasse.
		/// </summary>
		/// <param name="recordId">Die eindeutiger Identifikation des zu erzeugenden BO</param>
		/// <returns>Ein Bookmark-fähiges Object aus den vorhandenen Daten des angeforderten Formatsatzes.</returns>
		[SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters", Justification = "False positive!")]
		IBookmark ReadAsBookmark(RecordId recordId);

		/// <summary>
		/// Erzeugt einen Filter auf Basis eines Formatsatz
		/// </summary>
		/// <param name="key">FormatKeyByName</param>
		/// <returns>Gefüllte IFilterNode</returns>
		IFilterNode CreateFilterFor(FormatKeyByName key);

		/// <summary>
		/// Erzeugt eine Kopie eines vorhandenen Formates
		/// </summary>
		/// <param name="recordId">Record-ID</param>
		/// <returns>Record-ID der Kopie</returns>
		RecordId CreateCopy(RecordId recordId);

		/// <summary>
		/// Prüft ob ein Format-Satz mit RecordID gefunden und nicht gelöscht ist
		/// </summary>
		/// <param name="recordId">Record-ID</param>
		/// <returns>true falls das Format gefunden, sonst false</returns>
		bool IsCopyingAllowed(RecordId recordId);

		/// <summary>
		/// ermittelt die Record-ID des zugehörigen Originals bzw. der ggf. existierenden Kopie
		/// </summary>
		/// <param name="recordId">Record-ID</param>
		/// <returns>Record-ID des zugehörigen Originals bzw. der ggf. existierenden Kopie</returns>
		RecordId GetCopy(RecordId recordId);

		/// <summary>
		/// prüft, ob das angebene Format eine Kopie ist
		/// </summary>
		/// <param name="recordId">Record-ID</param>
		/// <returns>true, falls das Format eine Kopie ist, sonst false</returns>
		bool IsCopy(RecordId recordId);

		/// <summary>
		/// prüft, ob das angebene Format ein Original ist
		/// </summary>
		/// <param name="recordId">Record-ID</param>
		/// <returns>true, falls das Format ein Original ist, sonst false</returns>
		bool IsOriginal(RecordId recordId);

		/// <summary>
		/// löst die vorhandene Kopie des angegebenen Formats auf
		/// </summary>
		/// <param name="recordId">Record-ID</param>
		/// <exception cref="KeyNotFoundException">falls kein Format mit der angegebenen ID bzw. keine Kopie des angegebenen Formats gefunden wird</exception>
		void DeleteCopy(RecordId recordId);
	}
}
