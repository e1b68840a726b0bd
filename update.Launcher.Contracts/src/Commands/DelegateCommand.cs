/*
 * Wraps caller-supplied delegates as an ICommand: a null execute delegate makes Execute do
 * nothing, and a null predicate makes the command always executable. While Execute runs,
 * IsExecuting is true, and with IsMutualExclusive set (true after every constructor) each change
 * of that flag raises CanExecuteChanged, once before and once after the call.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Input;

namespace update.Launcher.Contracts.Commands
{
    /// <summary>
    /// Simple <see cref="ICommand"/> that forwards all calls as delegates.
    /// </summary>
    public class DelegateCommand : ICommand
    {
        private bool _isExecuting;

        public DelegateCommand()
        {
            IsMutualExclusive = true;
        }

        public DelegateCommand(Action<object> execute, Predicate<object> canExecute)
        {
            OnExecute = execute;
            OnCanExecute = canExecute;
            IsMutualExclusive = true;
        }

        public DelegateCommand(Action<object> execute)
            : this(execute, null)
        {
        }

        /// <summary>
        /// Parameterless actions are adapted by ignoring the command parameter.
        /// </summary>
        public DelegateCommand(Action execute)
            : this(_ => execute(), null)
        {
        }

        public DelegateCommand(Action execute, Func<bool> canExecute)
            : this(_ => execute(), _ => canExecute())
        {
        }

        public Predicate<object> OnCanExecute { get; set; }

        public Action<object> OnExecute { get; set; }

        public bool IsMutualExclusive { get; set; }

        public bool IsExecuting
        {
            get { return _isExecuting; }
            private set
            {
                _isExecuting = value;
                if (IsMutualExclusive)
                {
                    RaiseCanExecuteChanged();
                }
            }
        }

        #region ICommand

        public bool CanExecute(object parameter)
        {
            // The result depends only on OnCanExecute; IsExecuting is not consulted here, so
            // raising CanExecuteChanged merely prompts listeners to query again.
            return OnCanExecute == null || OnCanExecute(parameter);
        }

        public void Execute(object parameter)
        {
            IsExecuting = true;
            // The finally block resets IsExecuting even when OnExecute throws, so the flag does
            // not stay true after a failure.
            try
            {
                if (OnExecute != null)
                {
                    OnExecute(parameter);
                }
            }
            finally
            {
                IsExecuting = false;
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1030:UseEventsWhereAppropriate")]
        public void RaiseCanExecuteChanged()
        {
            if (CanExecuteChanged != null)
            {
                CanExecuteChanged(this, EventArgs.Empty);
            }
        }

        public event EventHandler CanExecuteChanged;

        #endregion
    }
}
