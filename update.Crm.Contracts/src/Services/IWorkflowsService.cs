using System;
using update.Lib.Contracts.Annotations;

namespace update.Crm.Contracts.Services
{
	/// <summary>
	/// Dienst zur Durchführung von Verarbeitungsanleitungen.
	/// </summary>
	public interface IWorkflowsService
	{
		/// <summary>
		/// Startet die Ausführung einer Verarbeitungsanleitung
		/// </summary>
		/// <param name="request">Parameter der Verarbeitungsanleitung</param>
		/// <param name="isAbortedPredicate">Prüft, ob die Ausführung vom Benutzer abgebrochen wurde, wenn null, wird die Verarbeitung nicht abortable angelegt.</param>
		/// <returns>Result Container</returns>
		[NotNull]
		ExecuteWorkflowResponse Execute([NotNull] ExecuteWorkflowRequest request, [CanBeNull] Func<bool> isAbortedPredicate);
	}
}
