using System;
using System.Collections.Generic;

namespace update.Lib.Contracts.Export {
    /// <summary>
    /// Describes the pre-export event arguments.
    /// </summary>
    public class PreExportEventArgs : EventArgs {
        /// <summary>
        /// Gets or sets the current property values.
        /// </summary>
        public IDictionary<string, string> Properties { get; set; }
    }
}
