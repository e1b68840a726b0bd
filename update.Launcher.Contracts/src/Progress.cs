/*
 * Progress messages with display text and separate notification text; ProgressIndexed adds a
 * done/total count and derives a completed fraction from it.
 */
using System;

namespace update.Launcher.Contracts
{
    public class Progress
    {
        public Progress()
        {}

        public Progress(string text)
        {
            Text = text;
        }

        public Progress(string text, string notifyText)
        {
            Text = text;
            NotifyText = notifyText;
        }

        public string Text { get; set; }

        public string NotifyText { get; set; }
    }

    public class ProgressIndexed : Progress
    {
        public int Done { get; set; }

        public int Total { get; set; }

        /// <summary>
        /// Gets the fraction that is complete.
        /// </summary>
        public double Completed
        {
            get
            {
                // A zero or negative Total counts as finished: Done=3, Total=0 gives 1; Done=3,
                // Total=4 gives 0.75.
                if (Total <= 0)
                {
                    return 1;
                }
                return (double) Done / Total;
            }
        }
    }
}
