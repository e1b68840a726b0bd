/*
 * Holds the unit names a CSS dimension may end with, for membership tests such as
 * Names.Contains(unit).
 */
using System;
using System.Collections.Generic;

namespace update.Lib.Web.Css
{
    /// <summary>
    /// The units a CSS dimension may have.
    /// </summary>
    public static class CssUnits
    {
        /// <summary>
        /// Matching ignores case, so "PX" is found.
        /// </summary>
        public static readonly ICollection<string> Names = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "%", "px", "em", "rem", "ex", "ch", "vw", "vh", "vmin", "vmax", "in", "cm", "mm", "pt", "pc",
            "deg", "rad", "grad", "turn", "s", "ms", "hz", "khz", "dpi", "dpcm", "dppx", "fr"
        };
    }
}
