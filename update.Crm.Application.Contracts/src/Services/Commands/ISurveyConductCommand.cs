using System;
using System.Collections.Generic;
using update.Lib.Contracts;

namespace update.Crm.Contracts.Services.Commands
{
    /// <summary>
    /// Walks a survey question by question. Navigation ids and counters reflect the answers held in
    /// this object, so they change after MoveTo, SetAnswer or ClearAnswer. Set ProvideType before
    /// calling Execute, since Execute runs in that mode. Answers stay in memory until Save is
    /// called. CurrentTotalQuestions ignores variable ids and filter expressions while the other
    /// counters apply them, so the totals may not line up. The Save overload taking a bool is
    /// obsolete; use the one taking SurveySaveOptions.
    /// </summary>
    public interface ISurveyConductCommand : ICommand
	{
		/// <summary>
		/// Lädt die Umfrage (und ggf. vorhandene Antworten) zu zur Beantwortung, je nach gesetztem <see cref="ProvideType" />.
		/// </summary>
		Survey Survey { get; set; }

		/// <summary>
		/// Liefert alle Antworten auf die <see cref="Survey" /> oder <c>null</c>, falls noch keine Antwort gesetzt wurde.
		/// </summary>
		SurveyResponse Response { get; set; }

		/// <summary>
		/// Liefert die ID der aktuellen Frage, die Angabe kann sich ändern.
		/// </summary>
		string CurrentQuestionId { get; }

        /// <summary>
        /// Liefert die ID der aktuellen Sektion, die Angabe kann sich ändern.
        /// </summary>
        string CurrentSectionId { get; }

		/// <summary>
		/// Liefert die Anzahl der Fragen mit dem Status Pflicht
		/// 
		/// <para/>
		/// ohne Berücksichtigung von variablen IDs und Filterausdrücken
		/// </summary>
		int CurrentTotalQuestions { get; }

		/// <summary>
		/// Liefert die Anzahl der Fragen mit Antwort
		/// 
		/// <para/>
		/// mit Berücksichtigung von variablen IDs und Filterausdrücken
		/// </summary>
		int CurrentAnsweredQuestions { get; }

		/// <summary>
		/// Liefert die Anzahl der Fragen mit dem Status Pflicht
		/// 
		/// <para/>
		/// mit Berücksichtigung von variablen IDs und Filterausdrücken
		/// </summary>
		int CurrentTotalMandatoryQuestions { get; }

		/// <summary>
		/// Liefert die Anzahl der Fragen mit dem Status Pflicht und mit Antwort
		/// 
		/// <para/>
		/// mit Berücksichtigung von variablen IDs und Filterausdrücken
		/// </summary>
		int CurrentAnsweredMandatoryQuestions { get; }

		/// <summary>
		/// gefilterte DefinitionIDs der auf dieser Seite sichtbaren Fragen
		/// </summary>
		IEnumerable<string> VisibleQuestionIds { get; }

		/// <summary>
		/// gefilterte DefinitionIDs der auf dieser Seite sichtbaren Kapitel
		/// </summary>
		IEnumerable<string> VisibleSectionIds { get; }
		/// <summary>
		/// The questions shown on this page, in survey order.
		/// </summary>
		IEnumerable<SurveyQuestion> GetActualQuestions();

		/// <summary>
		/// Bestimmt, ob eine neue Antwort erstellt (z.B. beim Import von extern) oder ob eine bestehende gesucht werden soll.
		/// </summary>
		/// <remarks>
		/// Standardmässig <see cref="SurveyProvideType.ExistingResponse" />.
		/// </remarks>
		SurveyProvideType ProvideType { get; set; }

		/// <summary>
		/// Liefert die ID der nächsten Frage. Liefert null, falls im Objekt keine Frage gesetzt ist.
		/// </summary>
		string NextQuestionId { get; }

		/// <summary>
		/// Liefert die ID der vorherigen Frage. Liefert null, falls im Objekt keine Frage gesetzt ist.
		/// </summary>
		string PreviousQuestionId { get; }

        /// <summary>
        /// Liefert die ID der nächsten Frage in der nächsten Sektion. Liefert null, falls im Objekt keine Frage gesetzt ist.
        /// </summary>
        string NextSectionQuestionId { get; }

        /// <summary>
        /// Liefert die ID der vorherigen Frage in der vorherigen Sektion. Liefert null, falls im Objekt keine Frage gesetzt ist.
        /// </summary>
        string PreviousSectionQuestionId { get; }

        /// <summary>
        /// Liefert die ID der nächsten Frage mit dem Status Pflicht. Liefert null, falls im Objekt keine Frage gesetzt ist.
        /// </summary>
        string NextMandatoryQuestionId { get; }

        /// <summary>
        /// Liefert die ID der vorherigen Frage mit dem Status Pflicht. Liefert null, falls im Objekt keine Frage gesetzt ist.
        /// </summary>
        string PreviousMandatoryQuestionId { get; }

		/// <summary>
		/// Sets the current question by QuestionId.
		/// Throws a Exception if the cuestion does not exist.
		/// Both Variable QuestionIds and Normal QuestionIds are accepted
		/// </summary>
		void MoveTo(string questionId);

		/// <summary>
		/// Setzt die Antwort für die angebene Frage. Die Antwort wird nicht in der DB gespeichert, sondern ist asl Teil des Objektes gespeichert.
		/// </summary>
		void SetAnswer(string questionId, IEnumerable<SurveyResponseAnswer> answers);

		/// <summary>
		/// Löscht die Antwort von der angegebenen Frage.
		/// </summary>
		void ClearAnswer(string questionId);

		/// <summary>
		/// Setzt die Antwort für alle Fragen, die aktuell aufgrund der gemachten Antworten referenziert werden.
		/// 
		/// <para/>
		/// bei grossen WSIDs und/oder wenn oft aufgerufen, empfiehlt es sich, auf die Werte wsids im Dokument dictionary_internal aus der Managementstation zuzugreifen.
		/// </summary>
		void SetAnswersToActualVisibleQuestions(IEnumerable<SurveyResponseAnswer> answers);

		/// <summary>
		/// Führt die Umfrage im <see cref="ProvideType" />-Modus aus, welche über dessen Katalog-Code identifiziert wird.
		/// </summary>
		void Execute(int surveyCatalogCode);

		/// <summary>
		/// Führt die Umfrage im <see cref="ProvideType" />-Modus aus, welche über die RecordUid identifiziert wird.
		/// </summary>
		void Execute(RecordUid uid);

		/// <summary>
		/// Führt die Umfrage im <see cref="ProvideType" />-Modus aus, welche über die RecordUid und eine LinkUid identifiziert wird.
		/// </summary>
		void Execute(RecordUid uid, RecordUid linkUid);

		/// <summary>
		/// Führt die Umfrage im <see cref="ProvideType" />-Modus aus, welche über den Stammsatz identifiziert wird.
		/// </summary>
		void Execute(string surveyName);

		/// <summary>
		/// Saves the survey answers to the server.
		/// </summary>
		/// <param name="finalize">Set true to mark the survey as finished.</param>
		[Obsolete("Use the overload with argument 'SurveySaveOptions' instead.")]
		void Save(bool finalize);

		/// <summary>
		/// Saves the survey answers to the server using the given <paramref name="options"/>.
		/// </summary>
		void Save(SurveySaveOptions options);

        /// <summary>
        /// Ändert den Modus für das Ausfüllen der Umfrage.
        /// </summary>
        void ChangeMode(string mode);
	}
}
