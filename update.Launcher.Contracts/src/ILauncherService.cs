/*
 * Launcher service contract: start and stop events, a command list grown by AddCommand,
 * message-box notifications, a Hello exchange mapping greetings to a non-null client reply, and
 * busy and recovery-mode state with change events.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;

using update.Launcher.Contracts.Commands;
using update.Lib.Contracts.Annotations;

#endregion

namespace update.Launcher.Contracts
{
    public interface ILauncherService
    {
        event EventHandler Started;

        event EventHandler Stopped;

        IReadOnlyList<IUICommand> Commands { get; }

        bool IsStarted { get; }

        void AddCommand(IUICommand command);

        MessageBoxResult Notify(string message, MessageBoxButton buttons, MessageBoxImage image);

        [NotNull]
        HelloClient Hello([NotNull] HelloLauncher greetings);

        event EventHandler IsBusyWithChanged;

        /// <summary>
        /// Both filters are optional and default to null; BusyWithAsync supplies the busy label and
        /// the async action to run.
        /// </summary>
        bool IsBusyWith(string what = null, string ignore = null);

        Task BusyWithAsync(string busyWith, Func<Task> action);

        event EventHandler IsInRecoveryModeChanged;

        bool IsInRecoveryMode { get; }
    }
}
