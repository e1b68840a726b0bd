/*
 * Defines analysis access rights as combinable bit flags, where Disabled sets no bits and each
 * mask groups several right bits.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace update.Configuration
{
    [SuppressMessage("Microsoft.Design", "CA1008:EnumsShouldHaveZeroValue")]
    [Flags]
    public enum AnalysisRights
    {
        Disabled = 0,
        Read = 0x01,
        Write = 0x02,
        WriteGlobal = 0x04,
        ReadWriteMask = AnalysisRights.Read | AnalysisRights.Write,
        WriteMask = AnalysisRights.Write | AnalysisRights.WriteGlobal,
        /// <summary>
        /// Evaluates to 0x07, every defined right bit at once.
        /// </summary>
        AllMask = AnalysisRights.Read | AnalysisRights.WriteMask
    }
}
