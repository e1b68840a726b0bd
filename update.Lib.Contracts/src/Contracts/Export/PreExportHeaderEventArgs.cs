using System;
using System.Collections;

namespace update.Lib.Contracts.Export {
    /// <summary>
    /// Describes the pre-export header event arguments.
    /// </summary>
    public class PreExportHeaderEventArgs : EventArgs {
        /// <summary>
        /// Gets or sets the headers being exported.
        /// </summary>
        public IDictionary Headers { get; set; }
    }
}
