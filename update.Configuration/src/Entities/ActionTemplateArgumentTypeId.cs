/*
 * Lists the argument kinds an action template can take, each with a fixed numeric code.
 */
using System.Diagnostics.CodeAnalysis;

namespace update.Configuration.Entities {
/// <summary>
/// The codes are plain values rather than combinable bits, and 6 has no name, so a cast from 6
/// gives an unnamed value.
/// </summary>
[SuppressMessage("Microsoft.Design", "CA1008:EnumsShouldHaveZeroValue")]
[SuppressMessage("Microsoft.Design", "CA1027:MarkEnumsWithFlags")]
internal enum ActionTemplateArgumentTypeId {
    NormalOptional = 0,
    RecordOptional = 1, 
    NormalMandatory = 2,
    RecordMandatory = 3,
    FixedValue = 4,
    RecordOptionalFixed = 5,
    RecordMandatoryFixed = 7,
    Special = 8,
    FormParameter = 16,
    RecordSetOptional = 32,
    RecordSetMandatory = 34,
    Callback = 35
}
}
