/*
 * Combinable bit flags for a format; MailMerge is another name for the UsedByMailMerge bit 0x0004.
 */
using System;

namespace update.Crm.Contracts.Formats
{
    [Flags]
    public enum FormatFlags
    {
        None = 0,
        StandardQuery = 0x0001,
        QuickQuery = 0x0002,
        UsedByMailMerge= 0x0004,
        MigratedToQ5 = 0x0008,
        MailMerge = UsedByMailMerge,
    }
}
