#region Using Directives

using System;
using System.Threading.Tasks;

#endregion

namespace update.Launcher.Contracts.Tools
{
    /// <summary>
    /// Provee acceso al hilo de la UI, para evitar errores del tipo: System.InvalidOperationException:
    /// Cross-thread operation not valid: Control 'FileProgressBar' accessed from a thread other than
    /// the thread it was created on.
    /// </summary>
    public interface IUIThread
    {
        /// <summary>
        /// Runs action on the UI thread and waits for it to finish.
        /// </summary>
        void Invoke(Action action);

        T Invoke<T>(Func<T> action);

        /// <summary>
        /// Queues the action on the UI thread and returns a task that completes once it has run.
        /// </summary>
        Task InvokeAsync(Action action);

        Task<T> InvokeAsync<T>(Func<T> action);
    }
}
