using System;

namespace update.Launcher.Contracts
{
    /// <summary>
    /// Progress with a percentage; 0 to 100 is stated, not checked.
    /// </summary>
    public class ProgressWithPercent : Progress
    {
        /// <summary>
        /// The percent complete metric ranges from 0 to 100
        /// </summary>
        public int PercentComplete { get; set; }
    }
}
