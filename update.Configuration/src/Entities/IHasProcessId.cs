/*
 * Gives access to the id of the process an object belongs to.
 */
namespace update.Configuration.Entities {
internal interface IHasProcessId {
    int ProcessId { get; }
}
}
