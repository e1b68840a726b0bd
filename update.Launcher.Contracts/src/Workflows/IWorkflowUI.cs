#region Using Directives

using System.Threading;
using System.Threading.Tasks;

#endregion

namespace update.Launcher.Contracts.Workflows
{
    /// <summary>
    /// Shows named workflow views.
    /// </summary>
    public interface IWorkflowUI
    {
        /// <summary>
        /// Muestra la vista indicada.
        /// </summary>
        /// <returns>
        /// Una tarea con su correspondiente valor de salida.
        /// </returns>
        Task<TOutput> ShowAsync<TInput, TOutput>(string name, TInput input, CancellationToken cancellationToken);

        /// <summary>
        /// Returns a disposable progress channel; dispose it to end progress display for the view.
        /// </summary>
        IProgressDisposable<TProgress> ShowProgress<TInput, TProgress>(string name, TInput args);
    }
}
