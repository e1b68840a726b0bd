using update.Crm.Contracts.BusinessObjects;

namespace update.Crm.Contracts.Services
{
	/// <summary>
	/// Observer auf Infobereiche
	/// </summary>
	public interface ILyrisInfoAreaObserver
	{
		/// <summary>
		/// Gibt an, ob der gelieferte Infobereich beobachtet wird.
		/// </summary>
		/// <param name="infoAreaId">Infobereichsname.</param>
		/// <returns>True für Beobachtung.</returns>
		/// <remarks>
		/// <para>Beobachtete Infobereiche werden von <see cref="Crm.Services.LyrisService"/> in Formatcontent gehalten.</para>
		/// <para>Wird eine Änderung bekannt, kann der Processwizzard auf andere Änderung reagieren.</para>
		/// <para>Eine Änderung auf einem Datensatz eines nicht beobachteten Infobereichs hat keinen Einfluss.</para>
		/// </remarks>
		bool BelongsToObservedInfoAreasForDeleteCommand(string infoAreaId);

		/// <summary>
		/// Gibt an, ob der gelieferte Infobereich beobachtet wird.
		/// </summary>
		/// <param name="infoAreaId">Infobereichsname.</param>
		/// <returns>True für Beobachtung.</returns>
		/// <remarks>
		/// <para>Beobachtete Infobereiche werden von <see cref="Crm.Services.LyrisService"/> in Formatcontent gehalten.</para>
		/// <para>Wird eine Änderung bekannt, kann der Processwizzard auf andere Änderung reagieren.</para>
		/// <para>Eine Änderung auf einem Datensatz eines nicht beobachteten Infobereichs hat keinen Einfluss.</para>
		/// </remarks>
		bool BelongsToObservedInfoAreasForUpdateCommand(string infoAreaId);

		/// <summary>
		/// Gibt an, ob der gelieferte Infobereich beobachtet wird.
		/// </summary>
		/// <param name="infoAreaId">Infobereichsname.</param>
		/// <returns>True für Beobachtung.</returns>
		/// <remarks>
		/// <para>Beobachtete Infobereiche werden von <see cref="Crm.Services.LyrisService"/> in Formatcontent gehalten.</para>
		/// <para>Wird eine Änderung bekannt, kann der Processwizzard auf andere Änderung reagieren.</para>
		/// <para>Eine Änderung auf einem Datensatz eines nicht beobachteten Infobereichs hat keinen Einfluss.</para>
		/// </remarks>
		bool BelongsToObservedInfoAreasForNewCommand(string infoAreaId);

		/// <summary>
		/// Liefert die Info über einen aktualisierten Datensatz.
		/// </summary>
		/// <param name="businessObject">Business-Objekt.</param>
		void InfoAreaItemUpdated(IBusinessObject businessObject);

		/// <summary>
		/// Liefert die Info über einen gelöschten Datensatz.
		/// </summary>
		/// <param name="recordUid">RecordUid des Business-Objektes.</param>
		void InfoAreaItemDeleted(RecordUid recordUid);

		/// <summary>
		/// Liefert die Info über einen gespeicherten Datensatz.
		/// </summary>
		/// <param name="businessObject">Business-Objekt.</param>
		void InfoAreaItemAdded(IBusinessObject businessObject);

		/// <summary>
		/// Liefert die Info über ein aktualisiertes oder hinzugefügtes Format.
		/// </summary>
		/// <param name="formatId">Formatsatz Record Id.</param>
		void OnFormatAddedOrUpdated(RecordId formatId);

		/// <summary>
		/// Liefert die Info, dass änderungen auf dem angegebenen Datensatz nicht beachtet wird.
		/// </summary>
		/// <param name="uid">Der Identifikator des Datensatzes.</param>
		/// <remarks>
		/// <para>Dies ist notwendig um Rekursionen z.B. in ProcessWizzard zu vermeiden.</para>
		/// </remarks>
		void IgnoreUpdateForUid(RecordUid uid);

		/// <summary>
		/// Liefert die Info, dass alle änderungen wieder beachtet werden sollen.
		/// </summary>
		/// <param name="uid">Der Identifikator des Datensatzes.</param>
		void StopIgnoringUpdatesForUid(RecordUid uid);

		/// <summary>
		/// Beschreibt allgemein ob die Handler für Änderungen an Daten laufen sollen
		/// </summary>
		bool IsAllEventHandlersDisabled { get; set; }
	}
}
