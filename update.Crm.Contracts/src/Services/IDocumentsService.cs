using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using update.Crm.Core.Contracts;
using update.Lib.Contracts.Services;

namespace update.Crm.Contracts.Services
{
	/// <summary>
	/// Interface für die Methoden eines Dokumentendienstes wie Lesen eines Dokuments, Lesen von Dokumentinformationen, Sperren etc.
	/// </summary>
	public interface IDocumentsService
	{
		/// <summary>
		/// Prüft einen Dokumenten-Schlüssel.
		/// </summary>
		/// <param name="documentKey">Dokumenten-Schlüssel (RecordUid als String)</param>
		/// <returns>true wenn der Schlüssel gültig ist, sonst false</returns>
		bool IsValidDocumentKey(string documentKey);

		/// <summary>
		/// Konvertiert einen Dokumenten-Schlüssel in den dazugehörigen RecordUid.
		/// </summary>
		/// <param name="documentKey">Dokumenten-Schlüssel (RecordUid als String)</param>
		/// <returns>Konvertierter RecordUid</returns>
		RecordUid ToRecordUid(string documentKey);

		/// <summary>
		/// Gibt den dazugehörigen Dokumenten-Schlüssel zu UID des BO-Satzes zurück.
		/// </summary>
		/// <param name="uid">UID des BO-Satzes</param>
		/// <returns>Dokumenten-Schlüssel (RecordUid als String)</returns>
		string ToDocumentKey(RecordUid uid);

		/// <summary>
		/// Gibt Dokumenteninformationen zurück.
		/// </summary>
		/// <param name="options"></param>
		/// <returns>Dokumenteninformationen</returns>
		DocumentInfo GetDocumentInfo(GetDocumentInfoOptions options);

		/// <summary>
		/// Läd ein Dokument.
		/// </summary>
		/// <param name="documentKey">Dokumenten-Schlüssel (RecordUid als String)</param>
		/// <param name="destination">Ziel-Stream (z.B. FileStream)</param>
		/// <param name="options"></param>
		/// <returns>Dokumenteninformationen des geladenen Dokumentes</returns>
		DocumentInfoBase LoadDocument(string documentKey, Stream destination, ReadDocumentOptions options);

		/// <summary>
		/// Speichert ein Dokument.
		/// </summary>
		/// <param name="documentKey">Dokumenten-Schlüssel (RecordUid als String)</param>
		/// <param name="source">Quell-Stream (z.B. FileStream)</param>
		/// <param name="options"></param>
		/// <returns>Dokumenteninformationen des eben geschriebenen Dokumentes</returns>
		DocumentInfoBase SaveDocument(string documentKey, Stream source, StoreDocumentOptions options);

		/// <summary>
		/// Löscht ein Dokument.
		/// </summary>
		/// <param name="recordUid">RecordUid des vorhanden BO-Satzes</param>
		void DeleteDocument(RecordUid recordUid);

		/// <summary>
		/// Sperrt ein Dokument.
		/// </summary>
		/// <param name="recordUid">RecordUid des vorhanden BO-Satzes</param>
		void LockDocument(RecordUid recordUid);

		/// <summary>
		/// Entsperrt ein Dokument.
		/// </summary>
		/// <param name="recordUid">RecordUid des vorhanden BO-Satzes</param>
		/// <returns>DocumentSyncUid wenn das Dokument geändert wurde</returns>
		RecordUid? UnlockDocument(RecordUid recordUid);

		/// <summary>
		/// Entsperrt gesperrte Dokumente.
		/// </summary>
		/// <param name="recordUids">Liste von RecordUids der vorhanden BO-Sätze</param>
		/// <returns>Liste von DocumentSyncUids wenn ein Dokument gefunden wurde bei dem ein Entsperren nötig war.</returns>
		IEnumerable<RecordUid> UnlockDocuments(IEnumerable<RecordUid> recordUids);

		/// <summary>
		/// Entsperrt alle gesperrten Dokumente.
		/// </summary>
		/// <returns>Liste von DocumentSyncUids wenn ein Dokument gefunden wurde bei dem ein Entsperren nötig war.</returns>
		IEnumerable<RecordUid> UnlockDocuments();

		/// <summary>
		/// Gibt Informationen zur Sperrung eines Dokuments zurück.
		/// </summary>
		/// <param name="recordUid">RecordUid des vorhanden BO-Satzes</param>
		ProcessTrackingEntry GetDocumentLock(RecordUid recordUid);

		/// <summary>
		/// Liste der gesperrten Dokumente
		/// </summary>
		/// <returns>Liste der gesperrten Dokumente</returns>
		[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
		IList<DocumentInfoBase> GetLockedDocuments();
	}
}
