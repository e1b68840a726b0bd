/*
 * Bit flags that combine by OR, so Reps|Groups is 3; the Rep-prefixed names alias the same bits.
 */
using System;

namespace update.Crm.Contracts.Services
{
    [Flags]
    public enum FindRepTypes
    {
        Reps = 1,
        Groups = 2,
        Resources = 4,
        Rep = Reps,
        RepUser = Reps,
        RepGroup = Groups,
        RepResource = Resources,
    }
}
