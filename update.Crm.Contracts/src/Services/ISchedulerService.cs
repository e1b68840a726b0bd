using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Data;
using update.Lib.Contracts.Annotations;

namespace update.Crm.Contracts.Services
{
	/// <summary>
	/// Liefert das Interface eines CrmScheduler-Service
	/// </summary>
	public interface ISchedulerService
	{
		/// <summary>
		/// Liefert der ToDo-Eintrag der gescheduled wurde.
		/// </summary>
		/// <param name="request">Informationen des zu schedulenden Dienstes. Siehe <see cref="Crm.Services.SchedulerInfo"/>.</param>
		/// <returns>ToDo-Business-Objekt</returns>
		[NotNull]
		IBusinessObject Schedule([NotNull] ScheduleRequest request);

		/// <summary>
		/// Scheduled eine Löschabfrage
		/// </summary>
		/// <param name="query">Die zu schedulende Löschabfrage</param>
		/// <param name="deletionType">Löschmethode.</param>
		/// <returns>Das Customize-ToDo-Objekt für die erstellte geschedulte Aufgabe.</returns>
		[NotNull]
		IBusinessObject ScheduleBulkDelete(IQueryCommand query, BulkDeletionType deletionType);

		/// <summary>
		/// Scheduled einen Massenupdate
		/// </summary>
		/// <param name="query">Die zu schedulende Löschabfrage</param>
		/// <param name="changes">Änderungen an den Daten</param>
		/// <returns>Das Customize-ToDo-Objekt für die erstellte geschedulte Aufgabe.</returns>
		[NotNull]
		IBusinessObject ScheduleBulkUpdate(IQueryCommand query, string changes);
	}
}
