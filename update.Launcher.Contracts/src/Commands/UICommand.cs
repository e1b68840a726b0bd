/*
 * Builds case-insensitive predicates for finding IUICommand instances by name or category.
 */
using System;
using System.Linq;

namespace update.Launcher.Contracts.Commands
{
    /// <summary>
    /// Contains defintion of common UI commands.
    /// </summary>
    public static class UICommand
    {
        private static readonly StringComparer _comparer = StringComparer.OrdinalIgnoreCase;

        public static Func<IUICommand, bool> WithName(string name)
        {
            // Ordinal comparison ignoring case, so "Save" matches "save".
            return c =>
                _comparer.Compare(c.Name, name) == 0;
        }

        public static Func<IUICommand, bool> WithCategory(string category)
        {
            // A command with null Categories, or one listing "*", matches every category.
            return c =>
                c.Categories == null || c.Categories.Contains(category, _comparer) ||
                c.Categories.Contains("*", _comparer);
        }
    }
}
