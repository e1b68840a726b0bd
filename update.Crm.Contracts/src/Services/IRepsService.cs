using System;
using System.Collections.Generic;
using update.Crm.Core.Contracts;
using update.Lib.Collections;
using update.Lib.Contracts.Annotations;

namespace update.Crm.Contracts.Services
{
	/// <summary>
	/// Reads and searches sales rep (Statistikrolle) descriptors, groups, hierarchies and working
	/// times.
	/// </summary>
	public interface IRepsService
	{
		/// <summary>
		/// Erstellt ein neues Statistikrollenverzeichnis
		/// </summary>
		IReps CreateDictionary();

		/// <summary>
		/// Liest die Daten zu einer Statistikrolle ein.
		/// </summary>
		/// <param name="repId">ID der Statistikrolle</param>
		IRepDescriptorBase Read(int repId, ReadRepsOptions options = null);

		/// <summary>
		/// Ermittelt die Rollenidentifikatoren zu einer Statistikrolle.
		/// </summary>
		IDictionary<int, IRepDescriptorBase> Find(FindRepsOptions options);

		/// <summary>
		/// Ermittelt die Rollenidentifikatoren zu einer Statistikrolle.
		/// </summary>
		/// <param name="name">Nach diesem Wert wird gesucht.</param>
		IDictionary<int, IRepDescriptorBase> FindByName(string name, FindRepsOptions options);

		/// <summary>
		/// Eine Repräsentantenliste im Format einer FindSkipResult-Liste.
		/// </summary>
		/// <param name="name">Suche nach diesem Namen.</param>
		/// <returns>Repräsentantenliste</returns>
		IFindSkipResult<IRepDescriptorBase> ListByName(string name, FindRepsOptions options);

		/// <summary>
		/// Ermittelt die Mitglieder einer Repräsentantengruppeninstanz
		/// </summary>
		/// <param name="repGroupId">ID der Repräsentantengruppe</param>
		IDictionary<int, IRepDescriptorBase> FindGroupMembers(int repGroupId, FindRepGroupMembersOptions options);

		/// <summary>
		/// Teilmenge der Repräsentanten, die maximal Untergebene der angegebenen Entitäten sind.
		/// </summary>
		/// <param name="repIds">Referenzsatz für die Entitäten, für die Untergebene gesucht werden</param>
		/// <returns>alle IDs der Statistikrollen, die Untergebene einer der Entiäten sind</returns>
		IDictionary<int, IRepDescriptorBase> FindSubordinatesOf(IEnumerable<int> repIds, FindRepsSubordinateOptions options);

		/// <summary>
		/// Teilmenge der Repräsentanten, die maximal Vorgesetzte sind.
		/// </summary>
		/// <returns>alle IDs der Statistikrollen, Vorgesetzter sind</returns>
		IDictionary<int, IRepDescriptorBase> FindSuperiors(FindRepsSuperiorOptions options);

		/// <summary>
		/// Liefert die Liste der Repräsentantengruppen-IDs, zu der die angegebene Repräsentantendeskriptor-ID gehört.
		/// </summary>
		/// <param name="repId">Repräsentantendeskriptor-ID</param>
		/// <returns>Liste der Repräsentantengruppen-IDs</returns>
		IList<int> GetGroupIdsOf(int repId);

		/// <summary>
		/// Repräsentantendeskriptor-IDs zu einer Datei
		/// </summary>
		/// <param name="recordUid">Record-Uid</param>
		/// <returns>IList für die Repräsentanten-IDs zur Datei</returns>
		IList<int> GetRepIds(RecordUid recordUid);

		/// <summary>
		/// Zu welcher Person/en ist dieser Repräsentant Vertretung
		/// </summary>
		/// <param name="deputyRepId">ID der Vertretungsrepräsentantdeskriptor</param>
		/// <returns>ids der Personen</returns>
		IList<int> WhoseDeputyIs(int deputyRepId);

		/// <summary>
		/// Liefert die hinterlegten Sprechzeiten für den Repräsentanten.
		/// </summary>
		/// <param name="repId">Id des Repräsentanten.</param>
		/// <returns>Die eventuell hinterlegten Sprechzeiten.</returns>
		[CanBeNull]
		RepWorkingTimes GetWorkingTimes(int repId);

		/// <summary>
		/// Erstellt aus den WorkingTimes-Details aus der Rep-Definition ein WorkingTimes-Objekt.
		/// </summary>
		/// <param name="workingTimes">Eingabe-WorkingTimes aus der Definition.</param>
		/// <param name="defaultStart">Standardbeginn</param>
		/// <param name="defaultEnd">Standardende</param>
		/// <returns>WorkingTimes gemäß Definition.</returns>
		[NotNull]
		WorkingTimes ValidateWorkingTimes([NotNull] WorkingTimes workingTimes, TimeSpan defaultStart, TimeSpan defaultEnd);
	}
}
