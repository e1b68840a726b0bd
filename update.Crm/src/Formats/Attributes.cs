using System;
using System.Diagnostics.CodeAnalysis;

namespace update.Crm.Formats
{
    /// <summary>
    /// Specifies the system flags of a cbis query format.
    /// </summary>
    [Flags]
    [SuppressMessage(
        "Microsoft.Naming",
        "CA1711:IdentifiersShouldNotHaveIncorrectSuffix",
        Justification = "The term 'Attribute' is imposed by the XML schema of the format header. We do not want to invent another name for it!")]
    public enum FormatAttributes
    {
        /// <summary>
        /// No format attribute is set.
        /// </summary>
        None = 0,

        /// <summary>
        /// Specifies that the cbis user must be a business consultant in order to open this format.
        /// </summary>
        Lock = 1,

        /// <summary>
        /// Specifies that the format description is stored as ANSI instead of UTF-8.
        /// </summary>
        AnsiHeader = 2,

        /// <summary>
        /// Specifies that ANSI output to clipboard or external files must be used. (Not used anymore!).
        /// </summary>
        Ansi = 4,

        /// <summary>
        /// Specifies that the format is only available to the author. (read by "read private" formats, but edited only by author).
        /// </summary>
        Private = 8,

        /// <summary>
        /// Used for XML import of external data (e.g. SuperOffice import).
        /// </summary>
        XmlImport = 16,

        /// <summary>
        /// Specifies that the format is used by a quick query, see <see cref="P:update.Crm.Contracts.Queries.IQuickQuerySettings.Format"/>.
        /// </summary>
        FormatQuickQueries = 32,

        /// <summary>
        /// Specifies that the format is used by mail merge.
        /// </summary>
        FormatUsedByMailMerge = 64,
    }

    /// <summary>
    /// Specifies special access and behavior flags of a cbis query format relation element.
    /// </summary>
    [Flags]
    internal enum QueryFormatRelationFlags
    {
        /// <summary>
        /// The member read right
        /// </summary>
        MM_READ_SUMREC = 128,

        /// <summary>
        /// The member read right
        /// </summary>
        MM_READ_MUST = 256,

        /// <summary>
        /// The member read right
        /// </summary>
        MM_READ_SELECT_EXISTS = 512,

        /// <summary>
        /// The member read right
        /// </summary>
        MM_READ_SELECT_NOTEXISTS = 1024,

        /// <summary>
        /// The member read right
        /// </summary>
        MM_READ_SELECT_OPTIONAL = 2048,

        /// <summary>
        /// The member read right
        /// </summary>
        MM_READ_SELECT_ONLY = (MM_READ_SELECT_EXISTS | MM_READ_SELECT_NOTEXISTS),
    }

    /// <summary>
    /// Specifies special flags used to sort data in a cbis query viewing context.
    /// </summary>
    [Flags]
    internal enum QueryFormatSortFlags
    {
        /// <summary>
        /// No special sorting flags is specified.
        /// </summary>
        None = 0,

        /// <summary>
        /// The member SORT_ATTR_AB
        /// </summary>
        SORT_ATTR_AB = 1,

        /// <summary>
        /// The member SORT_ATTR_GK
        /// </summary>
        SORT_ATTR_GK = 2,

        /// <summary>
        /// The member SORT_ATTR_BIN
        /// </summary>
        SORT_ATTR_BIN = 4,
    }
}
