/*
 * Declares the contracts for reading the current user's rights and for managing their roles and
 * processes, with the plain classes those calls return. Processes form a tree through ParentId and
 * ChildIds, and a lookup can follow that tree when FindProcessesOptions.Recursive is set.
 */
namespace update.Crm.Core.Contracts
{
    /// <summary>The rights of the current user.</summary>
    public interface ISecurity
    {
        IRight[] GetCurrentRights();

        bool IsAllowedToUse(ApplicationType applicationType);
    }

    public interface IRight
    {
        string Name { get; }
    }

    /// <summary>The processes (feature switches) and roles of the current user.</summary>
    public interface IProcessesAndRoles
    {
        Role GetRole(string roleId);

        Role[] GetCurrentRoles();

        /// <summary>
        /// Unlike Role, RepRole reports whether the role is Active and Default for the user, not
        /// whether it is Inactive.
        /// </summary>
        RepRole[] GetCurrentRepRoles();

        void SetCurrentRoles(string[] roleIds);

        bool IsCurrentRole(string roleId);

        Role[] FindRoles(FindRolesOptions options);

        Process GetProcess(string id);

        Process[] GetCurrentProcesses();

        ProcessAndState[] GetCurrentProcessesAndStates();

        Process[] FindProcesses(FindProcessesOptions options);

        /// <summary>
        /// Returns one ProcessState for a whole set of process ids, where
        /// GetCurrentProcessesAndStates pairs each process with its own state.
        /// </summary>
        ProcessState GetAggregatedProcessState(string[] processIds);
    }

    public class Role
    {
        public string RoleId { get; set; }

        public string Label { get; set; }

        public bool Inactive { get; set; }
    }

    public class RepRole
    {
        public string RoleId { get; set; }

        public string Label { get; set; }

        public bool Active { get; set; }

        public bool Default { get; set; }
    }

    public class Process
    {
        public string Id { get; set; }

        public string ProcessId { get; set; }

        /// <summary>
        /// ParentId and ChildIds link processes into a tree, and they sit next to both Id and
        /// ProcessId.
        /// </summary>
        public string ParentId { get; set; }

        public string Label { get; set; }

        public string[] ChildIds { get; set; }

        public VerticalTypes Verticals { get; set; }
    }

    public class ProcessAndState
    {
        public Process Process { get; set; }

        public ProcessState State { get; set; }
    }

    public class FindRolesOptions
    {
    }

    public class FindProcessesOptions
    {
        /// <summary>
        /// A bool, so a new FindProcessesOptions defaults to false.
        /// </summary>
        public bool Recursive { get; set; }
    }
}
