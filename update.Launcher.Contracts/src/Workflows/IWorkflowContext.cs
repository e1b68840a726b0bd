#region Using Directives

using System.Threading;

using update.Lib.Contracts.Services;

#endregion

namespace update.Launcher.Contracts.Workflows
{
    /// <summary>
    /// Shared state passed to workflow steps.
    /// </summary>
    public interface IWorkflowContext
    {
        /// <summary>
        /// Obtiene una referencia a los servicios actualmente disponibles.
        /// </summary>
        IServiceContainer Services { get; }

        /// <summary>
        /// Use this to show workflow dialogs and progress.
        /// </summary>
        IWorkflowUI UI { get; }

        /// <summary>
        /// Workflow steps should stop when this token is cancelled.
        /// </summary>
        CancellationToken CancellationToken { get; }
    }
}
