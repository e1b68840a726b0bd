/*
 * Turns configured action entities into Action units. An action is found by id in this or a parent
 * configuration, and its template is looked up by name. Template and action arguments are then
 * merged by name, with legacy ReadOnly arguments rewritten, and a process state is resolved from
 * them and re-added as an argument. Each merged argument is finally mapped to an output argument
 * according to its template type. ApplyProcessState must run before BuildArgumentUnits because it
 * edits the merged list in place, and IsSupported separately checks a built action against the
 * current session's user agent.
 */
namespace update.Configuration.Lib
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Linq;
    using update.Configuration.Contracts;
    using update.Configuration.Entities;
    using update.Lib.Contracts.Services;
    using update.Lib.Extensions;
    using update.Lib.Logging;
    using Action = update.Configuration.Contracts.Action;
    using ActionArgument = update.Configuration.Entities.ActionArgument;
    using ActionTemplate = update.Configuration.Entities.ActionTemplate;

    #endregion

    internal static class ActionTools
    {
        /// <summary>
        /// Looks the action up by id with ThisOrParentConfiguration scope, so an id defined only in
        /// a parent configuration still resolves; a negative id or a failed lookup yields null
        /// rather than throwing. state and outerState are handed to the builder, which later
        /// combines them with the action's own processState argument.
        /// </summary>
        public static Action BuildActionUnit(this IConfiguration config, int actionId, ProcessState state = ProcessState.Enabled, ProcessState outerState = ProcessState.Enabled)
        {
            if (actionId < 0)
            {
                return null;
            }

            update.Configuration.Entities.Action entity;

            if (EntityHierarchy.TryGetById(config, actionId, ActionTools._defaultActionLookupOptions, out entity))
            {
                return new ActionUnitBuilder { State = state, OuterState = outerState }.Build(config, entity);
            }

            return null;
        }

        /// <summary>
        /// Same as the id overload but for an entity already in hand; a null entity gives null.
        /// </summary>
        public static Action BuildActionUnit(this IConfiguration config, update.Configuration.Entities.Action action, ProcessState state = ProcessState.Enabled, ProcessState outerState = ProcessState.Enabled)
        {
            if (action == null)
            {
                return null;
            }

            return new ActionUnitBuilder { State = state, OuterState = outerState }.Build(config, action);
        }

        /// <summary>
        /// Returns false only when the action carries OnlyMobileClient or OnlyPadClient and the
        /// session's user agent maps to a flag the action also carries: flags OnlyPadClient with a
        /// user agent containing "CRM.pad" give false, with "CRM.mobile" give true. Every missing
        /// piece (null action, no client flag, no session, empty user agent) counts as supported.
        /// </summary>
        public static bool IsSupported(IServiceLocator services, Action action)
        {
            if (action == null)
            {
                return true;
            }

            if ((action.Flags & (ActionFlags.OnlyMobileClient | ActionFlags.OnlyPadClient)) == ActionFlags.None)
            {
                return true;
            }

            // DoNotCreate means only an already existing session is consulted; without one the
            // action is treated as supported.
            var session = services.TryGet<IConfigurationSession>(ServiceCreationPolicy.DoNotCreate);

            if (session == null)
            {
                return true;
            }

            var userAgent = session.UserAgent;

            if (string.IsNullOrEmpty(userAgent))
            {
                return true;
            }

            if ((action.Flags & ActionTools.UserAgentToActionFlags(userAgent)) != ActionFlags.None)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Shared by every id lookup; searches this configuration and then its parents.
        /// </summary>
        private static readonly EntityLookupOptions<update.Configuration.Entities.Action> _defaultActionLookupOptions = new EntityLookupOptions<update.Configuration.Entities.Action>(EntityLookupScope.ThisOrParentConfiguration);

        /// <summary>
        /// Matching is a case-insensitive substring search and the mobile marker is tested first,
        /// so a user agent containing both markers maps to OnlyMobileClient only; anything else,
        /// including null, maps to None.
        /// </summary>
        private static ActionFlags UserAgentToActionFlags(string userAgent)
        {
            if (string.IsNullOrEmpty(userAgent))
            {
                return ActionFlags.None;
            }

            if (userAgent.IndexOf("CRM.mobile", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                return ActionFlags.OnlyMobileClient;
            }

            if (userAgent.IndexOf("CRM.pad", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                return ActionFlags.OnlyPadClient;
            }

            return ActionFlags.None;
        }

        #region ArgumentWithType

        /// <summary>
        /// Mutable working form of one argument while template and action arguments are merged;
        /// every constructor routes its value through BuildArgumentValue, so an empty value is
        /// stored as null.
        /// </summary>
        [DebuggerDisplay("{ArgumentName}({ArgumentType})")]
        private class ArgumentWithType
        {

            /// <summary>
            /// From a template argument: the template default becomes the value, and an empty
            /// additional name is normalised to null.
            /// </summary>
            public ArgumentWithType(ActionTemplateArgument argument)
            {
                this.ArgumentName = argument.ArgumentName;
                this.AdditionalArgumentName = string.IsNullOrEmpty(argument.AdditionalArgumentName) ? null : argument.AdditionalArgumentName;
                this.ArgumentType = (ActionTemplateArgumentTypeId)argument.ArgumentTypeId;
                this.ArgumentDirection = argument.ArgumentDirection;
                this.Value = ActionTools.BuildArgumentValue(argument.DefaultValue);
            }

            /// <summary>
            /// Used for the processState argument that ApplyProcessState adds; direction and data
            /// provider stay at their defaults unless set through an initializer.
            /// </summary>
            public ArgumentWithType(string argumentName, ActionTemplateArgumentTypeId argumentType, string value)
            {
                this.ArgumentName = argumentName;
                this.ArgumentType = argumentType;
                this.Value = ActionTools.BuildArgumentValue(value);
            }

            /// <summary>
            /// For an action argument that no template argument matched; the caller supplies the
            /// type, NormalOptional.
            /// </summary>
            public ArgumentWithType(ActionArgument actionArgument, ActionTemplateArgumentTypeId argumentTypeId)
            {
                this.ArgumentName = actionArgument.ArgumentName;
                this.ArgumentType = argumentTypeId;
                this.ArgumentDirection = actionArgument.ArgumentDirection;
                this.DataProvider = actionArgument.DataProvider;
                this.Value = ActionTools.BuildArgumentValue(actionArgument.ArgumentValue);
            }

            public string ArgumentName { get; private set; }

            public string AdditionalArgumentName { get; private set; }

            public string Value { get; set; }

            public ActionTemplateArgumentTypeId ArgumentType { get; private set; }

            public int ArgumentDirection { get; set; }

            public string DataProvider { get; set; }
        }

        /// <summary>
        /// Null or empty becomes null, anything else is passed through
        /// LegacyTools.ConvertPlaceholders; because of this, later checks for a missing value can
        /// test for null.
        /// </summary>
        private static string BuildArgumentValue(string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                return LegacyTools.ConvertPlaceholders(value);
            }

            return null;
        }

        /// <summary>
        /// Lazily yields the action's arguments, swapping any named exactly "ReadOnly" (ordinal,
        /// case-sensitive) for its processState form; a null sequence yields nothing.
        /// </summary>
        private static IEnumerable<ActionArgument> ConvertLegacyArguments(IEnumerable<ActionArgument> arguments)
        {
            if (arguments == null)
            {
                yield break;
            }

            foreach (var argument in arguments)
            {
                if (string.CompareOrdinal(argument.ArgumentName, "ReadOnly") == 0)
                {
                    yield return ConvertLegacyReadOnlyArgument(argument);
                }
                else
                {
                    yield return argument;
                }
            }
        }

        /// <summary>
        /// Template-argument twin of the overload above, with the same ReadOnly rule.
        /// </summary>
        private static IEnumerable<ActionTemplateArgument> ConvertLegacyArguments(IEnumerable<ActionTemplateArgument> arguments)
        {
            if (arguments == null)
            {
                yield break;
            }

            foreach (var argument in arguments)
            {
                if (string.CompareOrdinal(argument.ArgumentName, "ReadOnly") == 0)
                {
                    yield return ConvertLegacyReadOnlyArgument(argument);
                }
                else
                {
                    yield return argument;
                }
            }
        }

        /// <summary>
        /// Renames the result of Clone to processState and maps its value; the input argument's own
        /// fields are not assigned here.
        /// </summary>
        private static ActionArgument ConvertLegacyReadOnlyArgument(ActionArgument argument)
        {
            var clone = (ActionArgument)argument.Clone();

            clone.ArgumentName = "processState";
            clone.ArgumentValue = ConvertLegacyReadOnlyValue(argument.ArgumentValue);

            return clone;
        }

        /// <summary>
        /// Same as above for a template argument, where the mapped value is the default value.
        /// </summary>
        private static ActionTemplateArgument ConvertLegacyReadOnlyArgument(ActionTemplateArgument argument)
        {
            var clone = (ActionTemplateArgument)argument.Clone();

            clone.ArgumentName = "processState";
            clone.DefaultValue = ConvertLegacyReadOnlyValue(argument.DefaultValue);

            return clone;
        }

        /// <summary>
        /// Case-insensitive map from legacy ReadOnly values to process-state names: "false" or
        /// "Enabled" become "RequireEnabled", "Ignore" stays "Ignore", "IgnoreFalse" becomes
        /// "NoInherit"; any other value, such as "true" or null, is returned unchanged.
        /// </summary>
        private static string ConvertLegacyReadOnlyValue(string value)
        {
            if (string.Compare(value, "false", StringComparison.OrdinalIgnoreCase) == 0 ||
                string.Compare(value, "Enabled", StringComparison.OrdinalIgnoreCase) == 0)
            {
                return "RequireEnabled";
            }

            if (string.Compare(value, "Ignore", StringComparison.OrdinalIgnoreCase) == 0)
            {
                return "Ignore";
            }

            if (string.Compare(value, "IgnoreFalse", StringComparison.OrdinalIgnoreCase) == 0)
            {
                return "NoInherit";
            }

            return value;
        }

        #endregion

        #region ActionBuilder

        /// <summary>
        /// Holds the two caller states for one Build call; ApplyProcessState reads them.
        /// </summary>
        private sealed class ActionUnitBuilder
        {
            public ProcessState OuterState { get; set; }

            public ProcessState State { get; set; }

            /// <summary>
            /// Builds in a fixed order: template lookup, flags, merged arguments, process state,
            /// then argument units. Flags start from the entity's own flags and only gain bits from
            /// the template, never lose them.
            /// </summary>
            public Action Build(IConfiguration config, update.Configuration.Entities.Action entity)
            {
                ActionTemplate actionTemplate = null;

                // A null template name skips the lookup and a name that does not resolve leaves
                // the template null; both fall back to an empty template so Target and Flags read
                // defaults.
                if (entity.TemplateName != null)
                {
                    EntityHierarchy.TryGetByName(config, entity.TemplateName, ActionUnitBuilder._defaultPageEntityLookupOptions, out actionTemplate);
                }

                if (actionTemplate == null)
                {
                    actionTemplate = new ActionTemplate();
                }

                var actionUnit = new Action
                {
                    Flags = (ActionFlags)entity.Flags,
                    TemplateName = entity.TemplateName,
                    Target = actionTemplate.Target,
                    Id = entity.Id
                };

                // Template flag bits are translated one by one: bit value 131072 adds
                // Unpromotable, 512 adds OnlyMobileClient, 256 adds OnlyPadClient.
                if ((actionTemplate.Flags & 131072) != 0)
                {
                    actionUnit.Flags |= ActionFlags.Unpromotable;
                }

                if ((actionTemplate.Flags & 512) != 0)
                {
                    actionUnit.Flags |= ActionFlags.OnlyMobileClient;
                }

                if ((actionTemplate.Flags & 256) != 0)
                {
                    actionUnit.Flags |= ActionFlags.OnlyPadClient;
                }

                // Materialised with ToList because ApplyProcessState removes and adds entries; the
                // lazy sequence could not be edited.
                var arguments = ActionUnitBuilder.BuildArgumentsWithTypes(entity, actionTemplate).ToList();

                this.ApplyProcessState(actionUnit, entity, arguments);

                bool includeArgumentsWithoutValue = ActionUnitBuilder.GetIncludeArgumentsWithoutValue(actionTemplate);

                actionUnit.Arguments = BuildArgumentUnits(entity, arguments, includeArgumentsWithoutValue).ToArray();

                return actionUnit;
            }

            /// <summary>
            /// Decides whether arguments without a value are still emitted: false for a template
            /// with no name, for names starting with JScriptCall or JavaScript, and for the exact
            /// names fireevent, sendmessage, custom, command and named (all case-insensitive); true
            /// for any other name.
            /// </summary>
            [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
            private static bool GetIncludeArgumentsWithoutValue(IEntity actionTemplate)
            {
                string name = actionTemplate.Name;

                if (string.IsNullOrEmpty(name))
                {
                    return false;
                }

                if (name.StartsWith("JScriptCall", StringComparison.OrdinalIgnoreCase) ||
                    name.StartsWith("JavaScript", StringComparison.OrdinalIgnoreCase))
                {
                    return false;
                }

                if (string.Compare(name, "fireevent", StringComparison.OrdinalIgnoreCase) == 0 ||
                    string.Compare(name, "sendmessage", StringComparison.OrdinalIgnoreCase) == 0 ||
                    string.Compare(name, "custom", StringComparison.OrdinalIgnoreCase) == 0 ||
                    string.Compare(name, "command", StringComparison.OrdinalIgnoreCase) == 0 ||
                    string.Compare(name, "named", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    return false;
                }
                return true;
            }

            /// <summary>
            /// Maps each merged argument to an output argument by its template type. FixedValue and
            /// NormalMandatory are tested as bits of the type, while the switch matches whole
            /// values. When includeArgumentsWithoutValue is false, arguments lacking a value are
            /// dropped case by case as noted below; Name, Direction and DataProvider are always
            /// copied by ComplementActionArgumentUnit.
            /// </summary>
            private static IEnumerable<update.Configuration.Contracts.ActionArgument> BuildArgumentUnits(update.Configuration.Entities.Action entity, IEnumerable<ArgumentWithType> arguments, bool includeArgumentsWithoutValue)
            {
                foreach (var argument in arguments)
                {
                    bool isFixed = ((argument.ArgumentType & ActionTemplateArgumentTypeId.FixedValue) != 0);
                    bool isMandatory = ((argument.ArgumentType & ActionTemplateArgumentTypeId.NormalMandatory) != 0);

                    switch (argument.ArgumentType)
                    {
                        case ActionTemplateArgumentTypeId.RecordSetOptional:
                        case ActionTemplateArgumentTypeId.RecordSetMandatory:
                            {
                                string value = ActionUnitBuilder.FormatFixedValue(argument);

                                // Record sets with no value are dropped unless arguments without
                                // value are included.
                                if (!includeArgumentsWithoutValue && string.IsNullOrEmpty(argument.Value))
                                {
                                    break;
                                }

                                yield return ComplementActionArgumentUnit(argument, new update.Configuration.Contracts.ActionArgument
                                {
                                    Value = value,
                                    Type = ActionArgumentType.RecordSet,
                                    IsFixed = isFixed,
                                    IsMandatory = isMandatory
                                });
                                break;
                            }

                        case ActionTemplateArgumentTypeId.RecordOptional:
                        case ActionTemplateArgumentTypeId.RecordMandatory:
                        case ActionTemplateArgumentTypeId.RecordOptionalFixed:
                            {
                                if (!includeArgumentsWithoutValue && string.IsNullOrEmpty(argument.Value))
                                {
                                    break;
                                }

                                update.Configuration.Contracts.ActionArgument unit;

                                // The fixed variant keeps its raw value as a plain Value with the
                                // additional name; the other record types translate their value
                                // through GetRecordArgumentValue.
                                if (argument.ArgumentType == ActionTemplateArgumentTypeId.RecordOptionalFixed)
                                {
                                    unit = ComplementActionArgumentUnit(argument, new update.Configuration.Contracts.ActionArgument
                                    {
                                        Value = argument.Value,
                                        Type = ActionArgumentType.Value,
                                        Name2 = argument.AdditionalArgumentName,
                                        IsFixed = isFixed,
                                        IsMandatory = isMandatory
                                    });
                                }
                                else
                                {
                                    string value = ActionUnitBuilder.GetRecordArgumentValue(entity, argument);

                                    // A value the translation cannot map (null) drops the
                                    // argument, except for RecordMandatory, which is emitted with
                                    // a null value.
                                    if (!includeArgumentsWithoutValue &&
                                        value == null &&
                                        argument.ArgumentType != ActionTemplateArgumentTypeId.RecordMandatory)
                                    {
                                        unit = null;
                                    }
                                    else
                                    {
                                        unit = ComplementActionArgumentUnit(argument, new update.Configuration.Contracts.ActionArgument
                                        {
                                            Value = value,
                                            Name2 = argument.AdditionalArgumentName,
                                            Type = ActionArgumentType.RecordWithValue,
                                            IsFixed = isFixed,
                                            IsMandatory = isMandatory
                                        });
                                    }
                                }

                                if (unit != null)
                                {
                                    yield return unit;
                                }
                                break;
                            }

                        // Special and Callback differ only in the output type, Expression versus
                        // CallbackWithArgs.
                        case ActionTemplateArgumentTypeId.Special:
                            {
                                string value = ActionUnitBuilder.FormatSpecialParameter(argument);

                                if (!includeArgumentsWithoutValue && value == null)
                                {
                                    break;
                                }

                                yield return ComplementActionArgumentUnit(argument, new update.Configuration.Contracts.ActionArgument
                                {
                                    Value = value,
                                    Type = ActionArgumentType.Expression,
                                    IsFixed = isFixed,
                                    IsMandatory = isMandatory
                                });
                                break;
                            }

                        case ActionTemplateArgumentTypeId.Callback:
                            {
                                string value = ActionUnitBuilder.FormatSpecialParameter(argument);

                                if (!includeArgumentsWithoutValue && value == null)
                                {
                                    break;
                                }

                                yield return ComplementActionArgumentUnit(argument, new update.Configuration.Contracts.ActionArgument
                                {
                                    Value = value,
                                    Type = ActionArgumentType.CallbackWithArgs,
                                    IsFixed = isFixed,
                                    IsMandatory = isMandatory
                                });
                                break;
                            }

                        // Form parameters are emitted whatever their value, even a null from
                        // GetRecordArgumentValue; their stored value is the template default
                        // chosen in BuildArgumentsWithTypes.
                        case ActionTemplateArgumentTypeId.FormParameter:
                            {
                                string value = ActionUnitBuilder.GetRecordArgumentValue(entity, argument);

                                yield return ComplementActionArgumentUnit(argument, new update.Configuration.Contracts.ActionArgument
                                {
                                    Value = value,
                                    Name2 = argument.AdditionalArgumentName,
                                    Type = ActionArgumentType.ValueWithRecord,
                                    IsFixed = isFixed,
                                    IsMandatory = isMandatory
                                });
                                break;
                            }

                        // All other types, including the FixedValue processState argument added by
                        // ApplyProcessState, become plain values; only NormalOptional with an
                        // empty value is dropped, so a NormalMandatory argument with no value is
                        // still emitted with a null value.
                        default:
                            {
                                if (!includeArgumentsWithoutValue &&
                                    string.IsNullOrEmpty(argument.Value) &&
                                    argument.ArgumentType == ActionTemplateArgumentTypeId.NormalOptional)
                                {
                                    break;
                                }

                                string value = ActionUnitBuilder.FormatFixedValue(argument);

                                yield return ComplementActionArgumentUnit(argument, new update.Configuration.Contracts.ActionArgument
                                {
                                    Value = value,
                                    Type = ActionArgumentType.Value,
                                    IsFixed = isFixed,
                                    IsMandatory = isMandatory
                                });
                                break;
                            }
                    }
                }
            }

            /// <summary>
            /// Fills the shared fields of a new output argument; the direction is cast from its int
            /// code to ActionArgumentDirection.
            /// </summary>
            private static update.Configuration.Contracts.ActionArgument ComplementActionArgumentUnit(ArgumentWithType argument, update.Configuration.Contracts.ActionArgument actionArgument)
            {
                actionArgument.Name = argument.ArgumentName;
                actionArgument.Direction = (ActionArgumentDirection)argument.ArgumentDirection;
                actionArgument.DataProvider = argument.DataProvider;

                return actionArgument;
            }

            /// <summary>
            /// Merges by name: template arguments come first in template order, each taking the
            /// action's value, direction and data provider when the action has an argument of that
            /// name and the template default otherwise; action arguments not in the template follow
            /// as NormalOptional. Both sides pass through the ReadOnly conversion first, so a
            /// legacy ReadOnly on one side matches processState on the other.
            /// </summary>
            private static IEnumerable<ArgumentWithType> BuildArgumentsWithTypes(update.Configuration.Entities.Action action, ActionTemplate actionTemplate)
            {
                if (actionTemplate == null)
                {
                    yield break;
                }


                // Name matching is ordinal and case-sensitive, and ToDictionary throws if the
                // action has two arguments with the same name. Matched names are removed so only
                // unmatched ones remain for the final loop.
                var actionArgumentsByName = ActionTools.ConvertLegacyArguments(action.Arguments).ToDictionary(a => a.ArgumentName, StringComparer.Ordinal);

                if (actionTemplate.Arguments != null)
                {
                    foreach (var argument in ActionTools.ConvertLegacyArguments(actionTemplate.Arguments))
                    {
                        var name = argument.ArgumentName;
                        ActionArgument actionArgument;

                        if (!actionArgumentsByName.TryGetValue(name, out actionArgument))
                        {
                            actionArgumentsByName.Remove(name);

                            yield return new ArgumentWithType(argument);
                        }
                        else
                        {
                            actionArgumentsByName.Remove(name);

                            string value;
                            // A form parameter keeps the template default even when the action
                            // supplies a value; the action still supplies direction and data
                            // provider.
                            if (argument.ArgumentTypeId == (int)ActionTemplateArgumentTypeId.FormParameter)
                            {
                                value = ActionTools.BuildArgumentValue(argument.DefaultValue);
                            }
                            else
                            {
                                value = ActionTools.BuildArgumentValue(actionArgument.ArgumentValue);
                            }

                            yield return new ArgumentWithType(argument)
                            {
                                Value = value,
                                ArgumentDirection = actionArgument.ArgumentDirection,
                                DataProvider = actionArgument.DataProvider
                            };
                        }
                    }
                }

                // Leftovers are action arguments that no template argument claimed.
                if (actionArgumentsByName.Count > 0)
                {
                    foreach (var actionArgument in actionArgumentsByName.Values)
                    {
                        yield return new ArgumentWithType(actionArgument, ActionTemplateArgumentTypeId.NormalOptional);
                    }
                }
            }

            /// <summary>
            /// Takes the first argument named processState (case-insensitive), removes it, and
            /// resolves the unit's state from the builder's State, OuterState and that argument's
            /// value through ProcessTools.GetEffectiveState. Only the first match is removed; a
            /// second one stays in the list.
            /// </summary>
            private void ApplyProcessState(Action unit, update.Configuration.Entities.Action entity, ICollection<ArgumentWithType> arguments)
            {
                var stateArg = arguments.FirstOrDefault((a) => string.Compare(a.ArgumentName, "processState", StringComparison.OrdinalIgnoreCase) == 0);

                string argValue = (stateArg == null || stateArg.Value == null) ? null : stateArg.Value;

                if (stateArg != null)
                {
                    arguments.Remove(stateArg);
                }

                string suffix;

                var effectiveState = ProcessTools.GetEffectiveState(this.State, this.OuterState, argValue, out suffix);

                unit.State = effectiveState;

                // Enabled and Hidden are carried on unit.State alone; any other state is re-added
                // as a FixedValue argument with direction code 1, so it reaches the output through
                // the default case of BuildArgumentUnits.
                if (effectiveState != ProcessState.Enabled && effectiveState != ProcessState.Hidden)
                {
                    arguments.Add(new ArgumentWithType("processState", ActionTemplateArgumentTypeId.FixedValue, effectiveState.ToString())
                    {
                        ArgumentDirection = 1
                    });
                }

                // Logs only when GetEffectiveState returned a suffix and debug logging for the
                // Processes facility is on, so the message is formatted only when it will be
                // written.
                if (suffix != null && Log.Current.IsLogged(LogFacilities.Processes, LogLevel.Debug))
                {
                    Log.Current.Debug(LogFacilities.Processes, string.Format(CultureInfo.InvariantCulture, "Action '{0}': Using state {1} {2}", ActionUnitBuilder.Name(entity), unit.State, suffix));
                }
            }

            /// <summary>
            /// Label for log messages in the form TemplateName(OwnerType), e.g. Edit(button); a
            /// null entity gives null.
            /// </summary>
            private static string Name(update.Configuration.Entities.Action entity)
            {
                if (entity == null)
                {
                    return null;
                }
                return string.Format(CultureInfo.InvariantCulture, "{0}({1})", entity.TemplateName, entity.OwnerType);
            }

            private static string FormatFixedValue(ArgumentWithType argument)
            {
                if (argument.Value == null)
                {
                    return null;
                }

                return argument.Value;
            }

            /// <summary>
            /// Translates a record argument's numeric value according to the owner type of the
            /// action; any owner type not handled below passes the value through unchanged.
            /// </summary>
            private static string GetRecordArgumentValue(update.Configuration.Entities.Action action, ArgumentWithType argument)
            {
                // For wizard-continue, n becomes record[n-1], e.g. 3 gives record[2].
                if (string.CompareOrdinal(action.OwnerType, "wizard-continue") == 0)
                {

                    int stepNumber;
                    // A non-numeric value in a wizard yields "0", not null, so such an argument is
                    // not dropped as missing.
                    if (!int.TryParse(argument.Value, out stepNumber))
                    {
                        return "0";
                    }

                    return "record[" + (stepNumber - 1) + "]";
                }
                else if (string.CompareOrdinal(action.OwnerType, "wizard-step") == 0)
                {
                    // For wizard-step, a positive n becomes inargs[n-1] and any other n becomes
                    // outargs[-n-1], e.g. 2 gives inargs[1] and -1 gives outargs[0].
                    int index;

                    if (!int.TryParse(argument.Value, out index))
                    {
                        return "0";
                    }

                    if (index > 0)
                    {
                        return "inargs[" + (index - 1) + "]";
                    }
                    else
                    {
                        index = -index - 1;
                        return "outargs[" + index + "]";
                    }
                }
                else if (string.CompareOrdinal(action.OwnerType, "menu-item") == 0 || string.CompareOrdinal(action.OwnerType, "button") == 0)
                {
                    int sourceType;
                    if (!int.TryParse(argument.Value, out sourceType))
                    {
                        return null;
                    }

                    // For menu items and buttons the number selects a source: 1 gives uid, 2 gives
                    // link, 100 to 199 give uid plus (n-98), e.g. 105 gives uid7, and 200 to 299
                    // give link plus (n-198), e.g. 200 gives link2. Any other number, or a
                    // non-numeric value, gives null, which lets the caller drop optional record
                    // arguments.
                    switch (sourceType)
                    {
                        case 1:
                            return "uid";
                        case 2:
                            return "link";
                    }

                    if (sourceType >= 100 && sourceType <= 199)
                    {
                        return "uid" + (sourceType - 98);
                    }

                    if (sourceType >= 200 && sourceType <= 299)
                    {
                        return "link" + (sourceType - 198);
                    }

                    return null;
                }
                else
                {
                    return argument.Value;
                }
            }

            /// <summary>
            /// Special and callback arguments pass their stored value through unchanged.
            /// </summary>
            [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
            private static string FormatSpecialParameter(ArgumentWithType argument)
            {
                return argument.Value;
            }

            /// <summary>
            /// Template lookups search this configuration and then its parents.
            /// </summary>
            private static readonly EntityLookupOptions<ActionTemplate> _defaultPageEntityLookupOptions = new EntityLookupOptions<ActionTemplate>(EntityLookupScope.ThisOrParentConfiguration);
        }

        #endregion
    }
}
