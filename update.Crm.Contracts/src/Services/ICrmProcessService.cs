using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using update.Crm.Core.Contracts;
using update.Lib.Contracts.Annotations;

namespace update.Crm.Contracts.Services
{
	/// <summary>
	/// Metheoen um Operationen mit den Prozessen auszuführen.
	/// </summary>
	public interface ICrmProcessService
	{
		/// <summary>
		/// Raised when the current role set changes, for example through SetCurrentRoles.
		/// </summary>
		event System.EventHandler CurrentRolesChanged;

		/// <summary>
		/// Liefert eine bestimmte Rolle.
		/// </summary>
		/// <param name="roleId">ID der Rolle</param>
		[CanBeNull]
		Role GetRole(string roleId);

		/// <summary>
		/// Liefert die Liste der aktuellen Rollen.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate", Justification = "This operation may be expensive and therefore is not a property!")]
		[NotNull]
		IList<Role> GetCurrentRoles();

		/// <summary>
		/// Gibt die IDs der aktuellen Rollen zurück.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate", Justification = "This operation may be expensive and therefore is not a property!")]
		[NotNull]
		IList<string> GetCurrentRoleIds();

		/// <summary>
		/// Liefert die Liste der aktuellen Statistikrollen.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate", Justification = "This operation may be expensive and therefore is not a property!")]
		[NotNull]
		IList<RepRole> GetCurrentRepRoles();

		/// <summary>
		/// Setzt die Liste der aktuellen Rollen.
		/// </summary>
		/// <param name="roleIds"></param>
		void SetCurrentRoles(string[] roleIds);

		/// <summary>
		/// Prüft, ob die angegebene Rolle eine der aktuellen Rollen ist.
		/// </summary>
		/// <param name="roleId">ID der zu überprüfenden Rolle</param>
		bool IsCurrentRole(string roleId);

		/// <summary>
		/// Never returns null; an empty list means no role matched.
		/// </summary>
		[NotNull]
		IList<Role> FindRoles(FindRolesOptions options);

		/// <summary>
		/// Liefert einen bestimmten Prozess.
		/// </summary>
		/// <param name="processId">ID des Prozesses</param>
		[CanBeNull]
		Process GetProcess(string processId);

		/// <summary>
		/// Liefert den aggregierten Prozesszustand der angegebenen Prozesse.
		/// </summary>
		/// <param name="processIds"></param>
		ProcessState GetAggregatedProcessState(string[] processIds);

		/// <summary>
		/// Liefert ein Prozesszustand.
		/// </summary>
		/// <param name="processId">ID des Prozesses</param>
		ProcessState GetProcessState(string processId);

		/// <summary>
		/// Yields one state per given process id, matching GetProcessState.
		/// </summary>
		IEnumerable<ProcessState> GetProcessStates(IEnumerable<string> processIds);

		/// <summary>
		/// Liefert die Liste der aktuellen Prozesse.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate", Justification = "This operation may be expensive and therefore is not a property!")]
		[NotNull]
		IList<Process> GetCurrentProcesses();

		/// <summary>
		/// Liefert die Liste der aktuellen Prozesse.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate", Justification = "This operation may be expensive and therefore is not a property!")]
		IList<ProcessAndState> GetCurrentProcessesAndStates();

		/// <summary>
		/// Eine Liste aller Prozesse - optional aller Ableitungen von einem Standardpro-
		/// zess - die der Benutzer aufrufen darf.
		/// </summary>
		/// <param name="options"></param>
		[NotNull]
		IList<Process> FindProcesses(FindProcessesOptions options);
	}
}
