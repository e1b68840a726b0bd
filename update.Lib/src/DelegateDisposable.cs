/*
 * Runs the supplied action when disposed, so a using block can call cleanup code. A null action
 * makes Dispose do nothing, and every Dispose call runs the action again.
 */
namespace update.Lib
{
    using System;

    public sealed class DelegateDisposable : IDisposable
    {
        private readonly Action _disposeAction;

        public DelegateDisposable(Action disposeAction)
        {
            _disposeAction = disposeAction;
        }
        public void Dispose()
        {
            GC.SuppressFinalize(this);
            if (_disposeAction != null)
            {
                _disposeAction();
            }
        }
    }
}
