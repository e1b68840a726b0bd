/*
 * Bit flags that combine with bitwise OR; each named member has its own bit.
 */
namespace update.Configuration.Designer
{
    using System;

    [Flags]
    public enum SupportedFlags
    {
        None = 0,
        AdminLevelGod = 1,
        Value2 = 2,
        Confirm = 4
    }
}
