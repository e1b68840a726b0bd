using System;
using System.Diagnostics.CodeAnalysis;
using update.Lib.Contracts.Annotations;

namespace update.Crm.Contracts.Services
{
	/// <summary>
	/// Abbrechbarer Verarbeitungsanleitungsdienst.
	/// </summary>
	[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Abortable")]
	public interface IWorkflowAbortable
	{
		/// <summary>
		/// Startet die Ausführung einer Verarbeitungsanleitung
		/// </summary>
		/// <param name="request">Parameter der Verarbeitungsanleitung</param>
		/// <param name="isAbortedPredicate">Prüft, ob die Ausführung vom Benutzer abgebrochen wurde.</param>
		/// <returns>Result Container</returns>
		[NotNull]
		ExecuteWorkflowResponse Execute([NotNull] ExecuteWorkflowRequest request, [NotNull] Func<bool> isAbortedPredicate);
	}
}
