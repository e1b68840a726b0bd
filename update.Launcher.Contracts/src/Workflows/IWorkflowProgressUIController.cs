#region Using Directives

using System.Diagnostics.CodeAnalysis;

#endregion

// ReSharper disable once CheckNamespace
namespace update.Launcher.Contracts.Workflows
{
    /// <summary>
    /// Controller for a progress view. TProgress is contravariant, so a controller for a base
    /// progress type accepts derived ones.
    /// </summary>
    [SuppressMessage("update.FxCop.NamingRules", "NC1007:InterfaceNaming")]
    public interface IWorkflowProgressUIController<TInput, in TProgress>
    {
        /// <summary>
        /// Set by the infrastructure before CreateView is called.
        /// </summary>
        TInput Model { get; set; }

        IWorkflowUIContext Context { get; set; }

        /// <summary>
        /// Este método es invocado por la infraestructura para obtener el View.
        /// </summary>
        // ReSharper disable once ReturnTypeCanBeNotNullable
        object CreateView();

        /// <summary>
        /// Called for each progress report; may come from a thread other than the UI thread.
        /// </summary>
        void Update(TProgress progress);
    }
}
