using System;
using System.Linq;
using update.Configuration.Contracts;
using update.Lib.Contracts.Annotations;
using Action = update.Configuration.Contracts.Action;

namespace update.Configuration.Extensions
{
    /// <summary> Defines extension methods for <see cref="Action" />.</summary>
    public static class ActionExtensions
    {
        /// <summary>Gets the <see cref="ActionArgument" /> object with a specified name, specified in an <see cref="Action" />.</summary>
        /// <param name="action">The action to look in.</param>
        /// <param name="name">The name to find.</param>
        /// <returns>The argument with the specified name; otherwise, <see langword="null" />.</returns>
        [CanBeNull]
        public static ActionArgument GetArgumentOrDefault(this Action action, string name)
        {
            // Names compare exactly and case-sensitively; the first match wins when names repeat.
            return action.Arguments != null
                ? action.Arguments.FirstOrDefault(a => a.Name == name)
                : null;
        }

        /// <summary>Gets the argument value with a specified name, specified in an <see cref="Action" />.</summary>
        /// <param name="action">The action to look in.</param>
        /// <param name="name">The name index to find.</param>
        /// <returns>The argument value with the specified name; otherwise, <see langword="null" />.</returns>
        [CanBeNull]
        public static string GetArgumentValueOrDefault(this Action action, string name)
        {
            // Null is returned both when no argument matches and when the matching argument's
            // value is null.
            return action.Arguments != null
                ? action.Arguments.Where(a => a.Name == name).Select(a => a.Value).FirstOrDefault()
                : null;
        }

        /// <summary>Sets an argument value within a given <see cref="Action" /> object.</summary>
        /// <param name="action">The action to be changed.</param>
        /// <param name="name">The name of the argument.</param>
        /// <param name="value">The value of the argument.</param>
        /// <returns>The changed <see cref="Action" />.</returns>
        public static Action SetArgumentValue([NotNull] this Action action, [NotNull] string name, string value)
        {
            // This explicit check is needed because GetArgumentOrDefault dereferences the action
            // without checking it.
            if (action == null)
                throw new ArgumentNullException("action");
            if (name == null)
                throw new ArgumentNullException("name");

            // determine existing argument
            var argument = action.GetArgumentOrDefault(name);
            // Only the first argument with this name is updated; any duplicates are left as they
            // are.
            if (argument != null)
            {
                // set existing argument value
                argument.Value = value;
            }
            else
            {
                // create new argument
                argument = new ActionArgument
                {
                    Type = ActionArgumentType.Value,
                    Direction = ActionArgumentDirection.Default,
                    Name = name,
                    Value = value
                };

                // determine the list of existing arguments
                var arguments = action.Arguments != null
                    ? new System.Collections.Generic.List<ActionArgument>(action.Arguments) { argument }
                    : new System.Collections.Generic.List<ActionArgument> { argument };

                // store the new list in the action
                action.Arguments = arguments.ToArray();
            }

            // The same instance is returned so calls can be chained.
            return action;
        }

        /// <summary>Replaces argument values containing any of the keys of the given replacements with the according replacements.</summary>
        /// <param name="action">The action to be changed.</param>
        /// <param name="replacements">A dictionary which provides a list of replacements.</param>
        public static void ReplaceArguments(this Action action, System.Collections.Generic.IDictionary<string, string> replacements)
        {
            // The replacements parameter is not null-checked; a null dictionary throws once any
            // argument exists.
            if (action.Arguments == null)
                return;

            // iterate through all arguments
            foreach (var argument in action.Arguments)
            {
                // iterate through all replacements
                foreach (var entry in replacements)
                {
                    // check whether value is to be replaced
                    if (argument.Value != null && argument.Value.IndexOf(entry.Key, StringComparison.CurrentCulture) >= 0)
                        argument.Value = argument.Value.Replace(entry.Key, entry.Value);
                }
            }
        }
    }
}
