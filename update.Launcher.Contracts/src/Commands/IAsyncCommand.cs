/*
 * Command contract whose execution runs asynchronously and yields a T result.
 */
namespace update.Launcher.Contracts.Commands
{
    using System.Threading.Tasks;

    public interface IAsyncCommand<T>
    {
        Task<T> ExecuteAsync();
    }
}
