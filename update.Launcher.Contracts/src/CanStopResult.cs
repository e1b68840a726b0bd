using JetBrains.Annotations;

namespace update.Launcher.Contracts
{
    /// <summary>
    /// Result object containing information if the process can be stopped.
    /// </summary>
    public class CanStopResult
    {
        /// <summary>
        /// Gets or sets the type of the result.
        /// </summary>
        [PublicAPI]
        public CanStopResultType ResultType { get; set; }

        /// <summary>
        /// Gets or sets the message to display.
        /// </summary>
        public string Message { get; set; }
    }
}
