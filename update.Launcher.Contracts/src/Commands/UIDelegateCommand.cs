/*
 * Adds the IUICommand name, categories, text id and image to DelegateCommand, so a plain delegate
 * can be offered wherever UI commands are listed. ExecuteAsync runs the delegate synchronously and
 * returns an already completed task.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace update.Launcher.Contracts.Commands
{
    /// <summary>
    /// Implementation of <see cref="IUICommand"/> that simply
    /// forwards to a delegate (like <see cref="DelegateCommand"/>).
    /// </summary>
    public class UIDelegateCommand : DelegateCommand, IUICommand
    {
        /// <summary>
        /// The name-only form executes NoOperation, so the command is always executable and running
        /// it only raises the IsExecuting change events.
        /// </summary>
        public UIDelegateCommand(string name)
            : this(name, NoOperation)
        {
        }

        public UIDelegateCommand(string name, Action<object> execute)
            : base(execute)
        {
            Name = name;
        }

        public UIDelegateCommand(string name, Action<object> execute, Predicate<object> canExecute)
            : base(execute, canExecute)
        {
            Name = name;
        }

        public UIDelegateCommand(string name, Action execute)
            : base(execute)
        {
            Name = name;
        }

        public UIDelegateCommand(string name, Action execute, Func<bool> canExecute)
            : base(execute, canExecute)
        {
            Name = name;
        }

        public string Name
        {
            get;
            private set;
        }

        public IReadOnlyList<string> Categories
        {
            get;
            set;
        }

        public string TextId
        {
            get;
            set;
        }

        public string Image
        {
            get;
            set;
        }

        private static void NoOperation()
        {
        }

        public Task ExecuteAsync(object parameter)
        {
            // Exceptions from the delegate propagate from ExecuteAsync itself rather than through
            // the returned task.
            Execute(parameter);
            return Task.FromResult(true);
        }
    }
}
