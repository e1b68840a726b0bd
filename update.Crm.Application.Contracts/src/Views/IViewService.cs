using update.Lib.Contracts;

namespace update.Crm.Contracts.Views
{
    /// <summary>
    /// Creates the commands that build list, expand, search, tree and timeline views.
    /// </summary>
    public interface IViewService
    {
        T CreateCommand<T>() where T : ICommand;
    }
}
