/*
 * Combinable bit flags for IReadCommand.Flags, where each value owns a single bit. For example,
 * IgnoreRights|ReadDeletedRecords is 0x5.
 */
using System;

namespace update.Crm.Contracts.InfoAreaServices
{
    [Flags]
    public enum ReadFlags
    {
        None = 0x00000000,
        IgnoreRights = 0x00000001,
        CatalogValuesAreInBaseLanguage = 0x00000002,
        ReadDeletedRecords = 0x00000004,
        ReadLastWriteTimes = 0x00000008,
        IncludeCommunications = 0x10,
        IncludeDeletedConfigurableRecords = 0x20,
        IsNewReplicationRead = 0x40,
        RetainInlineAttachments = 0x80,
    }
}
