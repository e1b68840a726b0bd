/*
 * Contract for components that need a callback when closing happens.
 */
namespace update.Launcher.Contracts
{
    public interface IHandlesClosing
    {
        void OnClose();
    }
}
