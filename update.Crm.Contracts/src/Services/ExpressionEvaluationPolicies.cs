/*
 * Declares combinable evaluation-policy bits: the three low bits name when evaluation applies, and
 * each later value from 0x8 to 0x4000000 takes a further bit of its own.
 */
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

        Always = Display | Execution | Save,
        /// <summary>
        /// Default and Never are both 0, so HasFlag with either one returns true for every value,
        /// and testing them needs an equality check.
        /// </summary>
        Default = None,
        Never = None,
        All = Always,
        /// <summary>
        /// Has the same value, 7, as Always and All, so it sets all three low bits.
        /// </summary>
        EvalutateAll = Always,
        ContainedInText = 0x8,
        Dynamic = 0x10,
        EvaluateAndOrReplaceExpressions = 0x20,
        EvaluateOnReload = 0x40,
        ExactMatch = 0x80,
        ForceScript = 0x100,
        HandleIncompleteExpression = 0x200,
        ParseExpressions = 0x400,
        ReadonlyRow = 0x800,
        RemoveFilterNodesWithMissingParameterValues = 0x1000,
        Replace = 0x2000,
        SkipVariables = 0x4000,
        ThrowEvaluationException = 0x8000,
        ThrowParseException = 0x10000,
        SkipDynamics = 0x20000,
        AllowUsers = 0x40000,
        Api = 0x80000,
        ContainsRecursively = 0x100000,
        Description = 0x200000,
        DisplayValue = 0x400000,
        ExecuteSideEffects = 0x800000,
        IgnoreNamedFilters = 0x1000000,
        IncludeVariables = 0x2000000,
        Value = 0x4000000,
    }
}
