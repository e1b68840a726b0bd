using update.Configuration.Contracts;

namespace update.Configuration.Extensions
{
    /// <summary> Provides useful extension methods for the <see cref="Button" /> object.</summary>
    public static class ButtonExtensions
    {
        /// <summary>Gets the command action object.</summary>
        /// <param name="button">The button.</param>
        /// <returns>The action.</returns>
        public static Action GetCommand(this Button button)
        {
            // The button's own action takes precedence over its menu's action.
            var action = button.Action;
            if (action == null && button.Menu != null)
                action = button.Menu.Action;

            // Only template "Command" qualifies, compared exactly.
            if (action == null || action.TemplateName != "Command")
                return null;

            return action;
        }

        /// <summary>Determines whether a button is a command.</summary>
        /// <param name="button">The button.</param>
        /// <returns><see langword="true" /> if it is a command; otherwise, <see langword="false" />.</returns>
        public static bool IsCommand(this Button button)
        {
            // This gives the same answer as GetCommand() != null.
            var action = button.GetAction();
            return action != null && string.CompareOrdinal(action.TemplateName, "Command") == 0;
        }

        /// <summary>Gets the command action object.</summary>
        /// <param name="button">The button.</param>
        /// <returns>The action.</returns>
        public static Action GetAction(this Button button)
        {
            // The menu action is only a fallback when the button has no action of its own.
            var action = button.Action;
            if (action == null && button.Menu != null)
                action = button.Menu.Action;

            return action;
        }
    }
}
