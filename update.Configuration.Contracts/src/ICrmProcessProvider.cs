using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace update.Configuration.Contracts
{
    /// <summary>
    /// An interface to get access to Update process states.
    /// </summary>
	public interface ICrmProcessProvider
	{
		/// <summary>
		/// Gets the process state.
		/// </summary>
		/// <param name="processes">The processes to check.</param>
		/// <param name="unitInfo">The info of the unit contained calls StartProcess.</param>
		ProcessState GetProcessState(IEnumerable<string> processes, string unitInfo);

		/// <summary>
		/// Gets the the IDs of the current roles. 
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate", Justification = "This operation may be expensive and therefore is not a property!")]
		IList<string> GetCurrentRoleIds();

		/// <summary>
		/// Enumerates all processes.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate", Justification = "This is an expensive operation.")]
		IEnumerable<ICrmProcess> GetProcesses();

		/// <summary>
		/// Enumerates all roles.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate", Justification = "This is an expensive operation.")]
		IEnumerable<ICrmRole> GetRoles();
	}
}
