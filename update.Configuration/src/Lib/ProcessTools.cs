/*
 * Combines process states for configuration units. Or, And and Not are pure combinators over
 * ProcessState, and GetEffectiveState uses Or to merge a unit's own state with its outer state
 * unless a modifier string overrides that. The modifier can force a state, pick one side (Inherit,
 * NoInherit), ignore both (Ignore) or demand a result (Require...). The out parameter explains the
 * result whenever it differs from the unit's own state.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using update.Configuration.Contracts;
using update.Lib;
using update.Lib.Logging;

namespace update.Configuration.Lib
{
    /// <summary>
    /// Implements access to the process-stuff of the configuration.
    /// </summary>
    public static class ProcessTools
    {
        /// <summary>
        /// Picks by precedence Void, then ReadOnly, then Enabled, else Disabled: Or(Enabled,
        /// ReadOnly) gives ReadOnly and Or(Disabled, Void) gives Void.
        /// </summary>
        public static ProcessState Or(this ProcessState state1, ProcessState state2)
        {
            if (state1 == ProcessState.Void || state2 == ProcessState.Void)
                return ProcessState.Void;
            if (state1 == ProcessState.ReadOnly || state2 == ProcessState.ReadOnly)
                return ProcessState.ReadOnly;
            if (state1 == ProcessState.Enabled || state2 == ProcessState.Enabled)
                return ProcessState.Enabled;
            return ProcessState.Disabled;
        }

        /// <summary>
        /// Yields a state only when both arguments are that same state among Void, ReadOnly and
        /// Enabled; any mismatch, such as And(Enabled, ReadOnly), gives Disabled.
        /// </summary>
        public static ProcessState And(ProcessState state1, ProcessState state2)
        {
            if (state1 == ProcessState.Void && state2 == ProcessState.Void)
                return ProcessState.Void;
            if (state1 == ProcessState.ReadOnly && state2 == ProcessState.ReadOnly)
                return ProcessState.ReadOnly;
            if (state1 == ProcessState.Enabled && state2 == ProcessState.Enabled)
                return ProcessState.Enabled;
            return ProcessState.Disabled;
        }

        /// <summary>
        /// Disabled stays Disabled, ReadOnly and Void map to Enabled, and anything else, such as
        /// Enabled, maps to Void.
        /// </summary>
        public static ProcessState Not(ProcessState state)
        {
            if (state == ProcessState.Disabled) return state;
            if (state == ProcessState.ReadOnly) return ProcessState.Enabled;
            return state == ProcessState.Void ? ProcessState.Enabled : ProcessState.Void;
        }

        /// <summary>
        /// Trace without a modifier: state Enabled and outer ReadOnly give Or = ReadOnly, which
        /// differs from Enabled, so why names the combination. With RequireEnabled and outer Void,
        /// the Or result Void fails the requirement, so the result is Void with the RequireEnabled
        /// reason.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId = "3#")]
        public static ProcessState GetEffectiveState(ProcessState state, ProcessState outerState, string modifier, out string why)
        {
            ProcessState effectiveState;
            // Disabled marks both 'no requirement' and 'no state passed in' for the checks below.
            var requiredState = ProcessState.Disabled;
            var passedInState = ProcessState.Disabled;
            why = null;
            bool? inherit = null;
            bool ignore = false;

            if (string.IsNullOrEmpty(modifier))
            {
                // Nothing passed in
            }
            else if (string.Compare(modifier, "Ignore", StringComparison.OrdinalIgnoreCase) == 0)
            {
                // Special value
                ignore = true;
            }
            else if (string.Compare(modifier, "NoInherit", StringComparison.OrdinalIgnoreCase) == 0)
            {
                // Special value
                inherit = false;
            }
            else if (string.Compare(modifier, "Inherit", StringComparison.OrdinalIgnoreCase) == 0)
            {
                // Special value
                inherit = true;
            }
            else if (modifier.StartsWith("Require", StringComparison.OrdinalIgnoreCase))
            {
                // Special value
                if (!Enum<ProcessState>.TryParse(modifier.Substring("Require".Length), true, out requiredState))
                {
                    // Only a warning is logged here; execution continues with the combination
                    // rules below.
                    Log.Current.Warning(LogFacilities.Processes,
                        string.Format(CultureInfo.InvariantCulture, "GetEffectiveState: Ignoring invalid value '{0}' in argument 'processState'.", modifier));
                }
            }
            else if (!Enum<ProcessState>.TryParse(modifier, true, out passedInState))
            {
                Log.Current.Warning(LogFacilities.Processes,
                    string.Format(CultureInfo.InvariantCulture, "GetEffectiveState: Ignoring invalid value '{0}' in argument 'processState'.", modifier));
            }
            else
            {
                // User passed in a valid value - we will be forced to use this
                why = "because it was passed in using argument 'processState'";
            }

            // Unless a plain state name was parsed, the state comes from the modifier: Ignore
            // gives Disabled, Inherit the outer state, NoInherit the own state, and otherwise the
            // Or of both.
            if (passedInState == ProcessState.Disabled)
            {
                // No value passed in: use the inheritance setting
                if (ignore)
                {
                    // Special value "Ignore"
                    passedInState = ProcessState.Disabled;
                }
                else if (inherit.HasValue)
                {
                    // Special value "Inherit" or "NoInherit"
                    passedInState = inherit.Value ? outerState : state;
                }
                else
                {
                    passedInState = Or(state, outerState);
                }
            }

            // A met requirement passes passedInState through and an unmet one turns the result
            // into Void; RequireVoid always yields Void, and RequireDisabled or no requirement
            // falls to the default.
            switch (requiredState)
            {
                case ProcessState.Enabled:
                    // Claim to: RequireEnabled
                    if (passedInState != ProcessState.Enabled)
                    {
                        // We cannot deliver what we promised to:
                        effectiveState = ProcessState.Void;
                        // Setting why here keeps the fallback explanations below from replacing
                        // the requirement reason.
                        why = "because it's 'processState' argument has value 'RequireEnabled'.";
                    }
                    else
                    {
                        effectiveState = passedInState;
                    }
                    break;
                case ProcessState.ReadOnly:
                    // Claim to: RequireReadOnly
                    if (passedInState != ProcessState.ReadOnly)
                    {
                        // We cannot deliver what we promised to:
                        effectiveState = ProcessState.Void;
                        why = "because it's 'processState' argument has value 'RequireReadOnly'.";
                    }
                    else
                    {
                        effectiveState = passedInState;
                    }
                    break;
                case ProcessState.Void:
                    effectiveState = ProcessState.Void;
                    break;
                default:
                    effectiveState = passedInState;
                    break;
            }

            // A reason is added only when the result differs from the own state and none was set
            // yet, so why can be null only when the result equals the own state.
            if (effectiveState != state && why == null)
            {
                if (ignore)
                {
                    why = "because it's 'processState' argument has value 'Ignore'.";
                }
                else if (inherit.HasValue && inherit.Value)
                {
                    why = "because it's 'processState' argument has value 'Inherit'.";
                }
                else if (inherit.HasValue)
                {
                    why = "because it's 'processState' argument has value 'NoInherit'.";
                }
                else
                {
                    // Also reached for an unparsable modifier, a met requirement and RequireVoid,
                    // which all get this combination wording.
                    why = "because this is the combination of it's own state with it's outer state.";
                }
            }

            return effectiveState;
        }
    }
}
