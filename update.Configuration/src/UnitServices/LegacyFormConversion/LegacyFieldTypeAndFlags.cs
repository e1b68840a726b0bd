/*
 * Lists legacy form field types and text style flags. Field types are numbered from 0 in the order
 * they are declared, so Label is 0, TabGroup 23 and RepetitiveGroup 24, and adding a member in the
 * middle moves every value after it.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace update.Configuration.UnitServices.LegacyFormConversion {
internal enum LegacyFieldType {
    Label,
    Text,
    Combo,
    Check,
    Radio,
    SubForm,
    File,
    [SuppressMessage("update.FxCop.NamingRules", "NC1010:ConstantsNaming")]
    IFrame,
    Button,
    ListBoxSingle,
    ListBoxMulti,
    Div,
    RepForm,
    Date,
    Query,
    Analysis,
    MenuLink,
    Invisible,
    Generic,
    Rep,
    SubAnalysis,
    AnalysisInput,
    RowGroup,
    TabGroup,
    RepetitiveGroup
}

/// <summary>
/// These values combine as bits, for example Bold plus Underline gives 3; there is no zero member,
/// so no flags at all is an unnamed 0.
/// </summary>
[Flags]
internal enum LegacyFieldFlags {
    Bold = 1,
    Underline = 2,
    NoNOBR = 4
}
}
