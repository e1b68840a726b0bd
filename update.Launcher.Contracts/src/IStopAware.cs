/*
 * Asks a component asynchronously, with cancellation, whether the launcher may stop.
 */
#region Using Directives

using System.Threading;
using System.Threading.Tasks;

#endregion

namespace update.Launcher.Contracts
{
    public interface IStopAware
    {
        Task<CanStopResult> CanStopAsync(CancellationToken cancellationToken);
    }
}
