/*
 * Combinable write-option bits, one distinct bit per named value from 0x1 up to 0x20, so values
 * can be ORed together and tested independently.
 */
using System;

namespace update.Crm.Contracts.InfoAreaServices
{
    /// <summary>
    /// Combinable; None applies mapping and calculations.
    /// </summary>
    [Flags]
    public enum WriteFlags
    {
        None = 0x00000000,
        CatalogValuesAreInBaseLanguage = 0x00000001,
        NoMapping = 0x00000002,
        NoCalculations = 0x00000004,
        AllowPasswordFieldAccess = 0x8,
        DisableAllowFirstCreatedByBackwardCompatibility = 0x10,
        IgnoreInactiveCardexId = 0x20,
    }
}
