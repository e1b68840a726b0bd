using System;
using System.Data;

namespace update.Configuration.Events
{
    /// <summary>
    /// Provides event-data for event on after a command have been executed successfully
    /// </summary>
    public class CommandExecutedEventArgs : EventArgs
    {
        /// <summary>
        /// Gets or sets the command that was executed
        /// </summary>
        public IDbCommand Command { get; set; }

        /// <summary>
        /// Gets or sets the result (if any) of the command execution
        /// </summary>
        /// <remarks>
        /// The result is the return object from ExecuteScalar or the DataReader should the command
        /// return a command.
        /// </remarks>
        public object Result { get; set; }
    }
}
