using System;

namespace update.Crm.Contracts.Services
{
    /// <summary>
    /// Combinable; Always is Display, Execution and Save together.
    /// </summary>
    [Flags]
    public enum ExpressionEvaluationPolicies
    {
        None = 0,
        Display = 1,
        Execution = 2,
        Save = 4,

        Always = Display | Execution | Save
    }
}
