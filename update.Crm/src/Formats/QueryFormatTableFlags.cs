/*
 * Defines bit flags that are combined into one integer to describe options for a table in a query
 * format. Each named member holds its own single bit, from 0x1 up to 0x10000000, so options can be
 * joined with | and tested with & or HasFlag.
 */
namespace update.Crm.Formats
{
    using System;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// With Flags, ToString of a combined value lists the member names; for example 0x5 prints as
    /// "IgnoreRights, Descending".
    /// </summary>
    [Flags]
    [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId="FormatTable", Justification="This name really means Format-Table and not formattable!")]
    enum QueryFormatTableFlags
    {
        /// <summary>
        /// Zero means no option is set; HasFlag(None) returns true for every value, so test other
        /// flags rather than None.
        /// </summary>
        None = 0x0,
        IgnoreRights				= 0x00001,
        IncludeDeleted				= 0x00002,
        Descending					= 0x00004,
        [SuppressMessage("Microsoft.Naming","CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Rec")]
        SumRec						= 0x00008,
        Must						= 0x00010,
        SelectExists				= 0x00020,
        SelectNotExists				= 0x00040,
        SelectOptional				= 0x00080,
        NoBlob						= 0x00100,
        [SuppressMessage("Microsoft.Naming","CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId="Rec", Justification="Matches value in emitted XML.")]
        [SuppressMessage("Microsoft.Naming","CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId="Buf", Justification="Matches value in emitted XML.")]
        BufRec						= 0x00200,
        OnlyForward					= 0x00400,
        SumLine						= 0x00800,
        SumTotal					= 0x01000,
        PrimarySort					= 0x02000,
        PickMsg						= 0x04000,
        AllVar						= 0x08000,
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Rel", Justification = "Matches value in emitted XML.")]
        LinkRel						= 0x10000,
        Ignore						= 0x20000,
        Distinct					= 0x40000,
        Root						= 0x80000,
        Top							= 0x100000,
        /// <summary>
        /// The two join options are separate bits, so the enum alone does not stop both being set
        /// on one value.
        /// </summary>
        LeftOuterJoin				= 0x200000,
        InnerJoin					= 0x400000,
        OnlyCompanyRelated			= 0x800000,
        CompanyRelated				= 0x1000000,
        [SuppressMessage("Microsoft.Naming","CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId="Rel", Justification="Matches value in emitted XML.")]
        RelOneToOne					= 0x2000000,
        [SuppressMessage("Microsoft.Naming","CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId="Rel", Justification="Matches value in emitted XML.")]
        RelOneToMany				= 0x4000000,
        [SuppressMessage("Microsoft.Naming","CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId="Rel", Justification="Matches value in emitted XML.")]
        RelManyToOne				= 0x8000000,
        [SuppressMessage("Microsoft.Naming","CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId="Rel", Justification="Matches value in emitted XML.")]
        RelManyToMany				= 0x10000000,
    }
}
