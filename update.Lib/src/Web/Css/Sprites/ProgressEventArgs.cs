using System;

namespace update.Lib.Web.Css.Sprites
{
    /// <summary>
    /// ProgressEventArgs
    /// </summary>
    public class ProgressEventArgs : EventArgs
    {
        /// <summary>
        /// Description of current progress.
        /// </summary>
        public string Tipp { get; set; }

        /// <summary>
        /// Percent finished
        /// </summary>
        public double Percent { get; set; }
    }
}
