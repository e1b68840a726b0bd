#region Using Directives

using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;

#endregion

// ReSharper disable once CheckNamespace
namespace update.Launcher.Contracts.Workflows
{
    /// <summary>
    /// Controller for a dialog that produces a TOutput.
    /// </summary>
    [SuppressMessage("update.FxCop.NamingRules", "NC1007:InterfaceNaming")]
    public interface IWorkflowUIController<TInput, TOutput>
    {
        TInput Model { get; set; }

        /// <summary>
        /// The controller completes this to return the value awaited by IWorkflowUI.ShowAsync.
        /// </summary>
        TaskCompletionSource<TOutput> CompletionSource { get; set; }

        IWorkflowUIContext Context { get; set; }

        /// <summary>
        /// Este método es invocado por la infraestructura para obtener el View.
        /// </summary>
        // ReSharper disable once ReturnTypeCanBeNotNullable
        object CreateView();
    }
}
