/*
 * Name/value telemetry store at a non-null Location; values may be null on set and get.
 */
using update.Lib.Contracts.Annotations;

namespace update.Launcher.Contracts
{
    public interface ITelemetryStorage
    {
        [NotNull]
        string Location { get; }
        
        void Set([NotNull] string name, [CanBeNull] string value);
        
        [CanBeNull]
        string Get([NotNull] string name);
    }
}
