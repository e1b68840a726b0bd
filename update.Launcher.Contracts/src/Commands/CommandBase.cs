/*
 * Gives UI commands a base whose enabled state follows the launcher: every IsBusyWithChanged event
 * re-checks CanExecute on the UI thread, and CanExecuteChanged fires only when the result differs
 * from the cached one. Subclasses supply the work in ExecuteAsync.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using System.Windows.Input;
using update.Launcher.Contracts.Tools;

namespace update.Launcher.Contracts.Commands
{
    /// <summary>
    /// Base implementation of <see cref="IUICommand"/>.
    /// </summary>
    public abstract class CommandBase : IUICommand
    {
        private readonly ILauncherService _launcher;
        private readonly IUIThread _uiThread;
        /// <summary>
        /// Last value seen by UpdateCanExecute; it starts false, so the first true result raises
        /// CanExecuteChanged.
        /// </summary>
        private bool _canExecute;

        protected CommandBase(ILauncherService launcher, IUIThread uiThread, string name)
        {
            _launcher = launcher;
            _uiThread = uiThread;
            Name = name;

            _launcher.IsBusyWithChanged += (s, a) => UpdateCanExecute();
        }

        protected ILauncherService Launcher
        {
            get { return _launcher; }
        }

        #region ICommand

        public virtual bool CanExecute(object parameter)
        {
            // Enabled only when the launcher is started and IsBusyWith(null, null) returns false.
            return _launcher.IsStarted && !_launcher.IsBusyWith(null, null);
        }

        public void Execute(object parameter)
        {
            // The returned task is not awaited, so Execute returns before any asynchronous work
            // finishes.
            ExecuteAsync(parameter);
        }

        public event EventHandler CanExecuteChanged;

        #endregion

        #region IUICommand

        public string Name { get; private set; }

        public IReadOnlyList<string> Categories { get; protected set; }

        public virtual string TextId { get; protected set; }

        public string Image { get; protected set; }

        public abstract Task ExecuteAsync(object parameter);

        #endregion

        protected virtual void ExecuteInternal(object parameter)
        {}

        protected void UpdateCanExecute()
        {
            // The check and the event both run through the UI thread; if two busy changes both
            // leave CanExecute false, the second one raises nothing.
            _uiThread.InvokeAsync(() =>
            {
                var canExecute = CanExecute(null);
                var raise = canExecute != _canExecute;
                _canExecute = canExecute;

                if (raise && CanExecuteChanged != null)
                {
                    CanExecuteChanged(this, EventArgs.Empty);
                }
            });
        }
    }
}
