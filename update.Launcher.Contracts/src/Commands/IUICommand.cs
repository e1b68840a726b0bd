/*
 * Extends the WPF ICommand with a name, categories, a text identifier and an image, plus an
 * awaitable ExecuteAsync alongside ICommand's synchronous Execute.
 */
namespace update.Launcher.Contracts.Commands
{
    #region Using Directives

    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Threading.Tasks;
    using System.Windows.Input;

    #endregion

    [SuppressMessage("update.FxCop.NamingRules", "NC1007:InterfaceNaming")]
    public interface IUICommand : ICommand
    {
        string Name { get; }

        IReadOnlyList<string> Categories { get; }

        string TextId { get; }

        string Image { get; }

        Task ExecuteAsync(object parameter);
    }
}
