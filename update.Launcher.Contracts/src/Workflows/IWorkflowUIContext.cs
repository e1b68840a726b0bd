/*
 * Workflow UI context exposing the Cancel command to controllers.
 */
#region Using Directives

using System.Windows.Input;

#endregion

namespace update.Launcher.Contracts.Workflows
{
    public interface IWorkflowUIContext
    {
        ICommand Cancel { get; }
    }
}
