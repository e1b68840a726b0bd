namespace update.Crm.Contracts.Services
{
	/// <summary>
	/// Bietet ein API für das Terminehandling
	/// </summary>
	public interface IEventManagement
	{
		/// <summary>
		/// Erzeugt die Termine auf Basis einer Rhythmusart
		/// </summary>
		/// <param name="scheduleCode">Rhythmusart der Termine zum Aktualisieren</param>
		void ScheduleEvaluation(string scheduleCode);
	}
}
