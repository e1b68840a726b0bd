/*
 * Decorates another ICommand with optional hooks around each call. CanExecute lets
 * BeforeCanExecute short-circuit with a non-null answer, otherwise asks the inner command and lets
 * AfterCanExecute rewrite the result; Execute skips the inner command when BeforeExecute returns
 * false. The inner command's CanExecuteChanged is forwarded with this wrapper as sender, bracketed
 * by the before and after hooks.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Input;

namespace update.Launcher.Contracts.Commands
{
    public class InterceptorCommand : ICommand
    {
        private readonly ICommand _command;

        public event EventHandler CanExecuteChanged;

        public InterceptorCommand(ICommand command)
        {
            _command = command;
            // Hooks are read when the event fires, so they can be assigned after construction.
            _command.CanExecuteChanged += RaiseCanExecuteChanged;
        }

        public Func<object, bool> BeforeExecute { get; set; }

        public Action<object> AfterExecute { get; set; }

        public Func<object, bool?> BeforeCanExecute { get; set; }

        public Func<object, bool, bool> AfterCanExecute { get; set; }

        public Action<object, EventArgs> BeforeCanExecuteChanged { get; set; }

        public Action<object, EventArgs> AfterCanExecuteChanged { get; set; }

        public bool CanExecute(object parameter)
        {
            if (BeforeCanExecute != null)
            {
                var canExecute = BeforeCanExecute(parameter);
                // Example: BeforeCanExecute returning false yields false without calling the inner
                // command or AfterCanExecute; returning null falls through to them.
                if (canExecute != null)
                {
                    return (bool) canExecute;
                }
            }

            var result = _command.CanExecute(parameter);

            if (AfterCanExecute != null)
            {
                result = AfterCanExecute(parameter, result);
            }
            return result;
        }

        public void Execute(object parameter)
        {
            if (BeforeExecute != null && !BeforeExecute(parameter))
            {
                // A veto here also skips AfterExecute.
                return;
            }

            _command.Execute(parameter);

            if (AfterExecute != null)
            {
                AfterExecute(parameter);
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1030:UseEventsWhereAppropriate")]
        public void RaiseCanExecuteChanged(object sender, EventArgs args)
        {
            if (BeforeCanExecuteChanged != null)
            {
                BeforeCanExecuteChanged(sender, args);
            }

            if (CanExecuteChanged != null)
            {
                // Listeners see this wrapper as sender, while the hooks receive the inner
                // command's original sender.
                CanExecuteChanged(this, args);
            }

            if (AfterCanExecuteChanged != null)
            {
                AfterCanExecuteChanged(sender, args);
            }
        }
    }
}
