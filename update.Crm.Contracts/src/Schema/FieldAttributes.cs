/*
 * Declares a long-backed flag set of field attributes so that bits above the 32-bit range can be
 * used; most names take one bit of their own, while several later names are aliases that reuse
 * another member's value.
 */
using System;

namespace update.Crm.Contracts.Schema
{
    /// <summary>
    /// Combinable field flags, one bit each.
    /// </summary>
    [Flags]
    public enum FieldAttributes : long
    {
        None = 0x00000000,
        InputFunction = 0x00000001,
        OutputFunction = 0x00000002,
        FilterFunction = 0x00000004,
        Hidden = 0x00000008,
        Locked = 0x00000010,
        CannotBeAggregated = 0x00000020,
        HtmlField = 0x00000040,
        /// <summary>
        /// Bit 0x80 is skipped in this run and is used by Calculated further down.
        /// </summary>
        AutoLoad = 0x00000100,
        DependsOnCurrency = 0x00000200,
        /// <summary>
        /// DefaultListField and Configuration share the value 0x400, so testing for one also
        /// matches the other.
        /// </summary>
        DefaultListField = 0x00000400,
        NotForLists = 0x00000800,
        NotForForms = 0x00001000,
        NotEditable = 0x00002000,
        Logical = 0x00004000,
        NotCommunicated = 0x00008000,
        DoesNotChangeLastWriteTime = 0x00010000,
        DocumentKey = 0x00020000,
        Mandatory = 0x00040000,
        SelectionLock = 0x00080000,
        ActivityLock = 0x00100000,
        Email = 0x00200000,
        Obsolete = 0x00400000,
        TenantNumber = 0x00800000,
        Free = 0x01000000,
        SalesRep = 0x02000000,
        SalesRepGroup = 0x04000000,
        SalesRepResource = 0x08000000,
        Hyperlink = 0x10000000,
        StatNo = 0x20000000,
        SeqNo = 0x40000000,
        /// <summary>
        /// 0x80000000 does not fit in a positive int, hence the unchecked cast.
        /// </summary>
        HierarchyCode = 0x80000000,

        Configuration = 0x00000400,
        /// <summary>
        /// This alias and the ones after it up to Calculated add no new bits, so testing any of
        /// them is identical to testing the member it names.
        /// </summary>
        Html = HtmlField,
        IsEMailField = Email,
        StatFieldNo = StatNo,
        SeqFieldNo = SeqNo,
        IsDocumentField = DocumentKey,
        _Document = DocumentKey,
        NoUserUpdate = NotEditable,
        /// <summary>
        /// Takes the 0x80 bit that lies between HtmlField and AutoLoad.
        /// </summary>
        Calculated = 0x80,
        /// <summary>
        /// This is the first value above 32 bits (2^32); from here each member doubles, up to
        /// NoWriteDb at 0x200000000000, which is bit 45.
        /// </summary>
        Encoded = 0x100000000,
        GroupV2 = 0x200000000,
        NoDmsField = 0x400000000,
        NoLogging = 0x800000000,
        Private = 0x1000000000,
        AssignedPersons = 0x2000000000,
        UnAssignedPersons = 0x4000000000,
        AutomaticallySetToSessionRep = 0x8000000000,
        Base64 = 0x10000000000,
        Disabled = 0x20000000000,
        Externalpath = 0x40000000000,
        MaskSingleLine = 0x80000000000,
        NoEditSuperuser = 0x100000000000,
        /// <summary>
        /// The highest bit used is 45, so the long still has free bits above it.
        /// </summary>
        NoWriteDb = 0x200000000000,
    }
}
