/*
 * Bit flags that choose which schema parts a Refresh reloads. FieldSchemata, Texts and
 * PlausibilityTrigger are aliases for the bits listed above them.
 */
using System;

namespace update.Crm.Contracts.Schema
{
    [Flags]
    public enum DatabaseSchemaRefreshOptions
    {
        None = 0x0,
        Rights = 0x1,
        Labels = 0x2,
        Triggers = 0x4,
        Keys = 0x8,
        Fields = 0x10,
        AlternateLabels = 0x20,

        /// <summary>
        /// All is 0xffff, so it already covers Db through View (0x40 to 0x1000); Full has the same
        /// value.
        /// </summary>
        All = 0xffff,
        FieldSchemata = Fields,
        Texts = Labels,
        PlausibilityTrigger = Triggers,
        Full = All,
        Db = 0x40,
        InfoAreas = 0x80,
        Mapping = 0x100,
        Metadata = 0x200,
        Name = 0x400,
        Globals = 0x800,
        View = 0x1000,
    }
}
