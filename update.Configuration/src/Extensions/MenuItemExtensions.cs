using System.Collections.Generic;
using System.Linq;
using update.Configuration.Contracts;

namespace update.Configuration.Extensions
{
    public static class MenuItemExtensions
    {
        /// <summary>
        /// Convert a <see cref="MenuItem">hierarchically organized menu item</see> into a 
        /// dictionary collection.
        /// </summary>
        /// <param name="menuItem">a <see cref="MenuItem"/> container holding the hierarchy
        /// to be filled into the <see cref="IDictionary{TKey,TValue}">dictionary collection</see></param>
        /// <returns>a <see cref="IDictionary{TKey,TValue}">dictionary collection</see> where the <see cref="MenuItem.Name"/>
        /// is used as the collection key and the <see cref="MenuItem"/> entry is used as the dictionary's value</returns>
        public static IDictionary<string, MenuItem> ToDictionary(this MenuItem menuItem)
        {
            var menuEntries = new Dictionary<string, MenuItem>();
            AddToDictionary(menuEntries, menuItem);
            return menuEntries;
        }

        /// <summary>
        /// Flatten and enumerate a <paramref name="menuItem"/> hierarchy.
        /// </summary>
        /// <param name="menuItem">The hierarchically organized menu items to be enumerated</param>
        /// <returns>An <see cref="IEnumerable{T}">enumerator</see> object that returns all items of
        /// a  <paramref name="menuItem"/> hierarchy</returns>
        /// <example>
        /// var menu = sessionInfo.GetMenu();
        /// if (menu.Menu != null)
        ///     foreach (var item in menu.Menu.ForAll())
        /// </example>
        public static IEnumerable<MenuItem> ForAll(this MenuItem menuItem)
        {
            // Pre-order walk: each item comes before its descendants, and the root itself is
            // included.
            if (menuItem == null) yield break;

            yield return menuItem;

            if (menuItem.Children == null) yield break;

            foreach (var point in menuItem.Children.SelectMany<MenuItem, MenuItem>(ForAll))
            {
                yield return point;
            }
        }

        public static bool IsSeparator(this MenuItem menuItem)
        {
            // A separator is an item with no label, no children and no action.
            return menuItem.Label == null && menuItem.Children == null && menuItem.Action == null;
        }

        /// <summary>
        /// This method will remove any unneeded menu items from the <paramref name="menuItem"/> tree.
        /// 
        /// Any item that is not visible will be removed from it.
        /// 
        /// This method will perform clean-up tasks like removing empty pages, obsolete separators,
        /// etc.
        /// </summary>
        /// <param name="menuItem">the menu item structure to be cleaned-up</param>
        /// <param name="keepStructure">if <c>true</c> the hierarchical menu structue will be kept 
        /// for further processing, else a menu item with only one remaining child will be replaced
        /// by that child.</param>
        /// <returns>The cleaned-up <paramref name="menuItem"/> or null, if no items remain</returns>
        public static MenuItem Optimize(this MenuItem menuItem, bool keepStructure)
        {
            // Only Visible == 0 hides an item; any other value keeps it.
            if (menuItem.Visible == 0)
                return null;

            // Leaf items are kept whatever they contain; only items with children are pruned
            // below.
            if (menuItem.Children == null)
            {
                menuItem.Children = null;
                return menuItem;
            }

            int remainingEntries = 0;
            for (int index = 0; index < menuItem.Children.Length; index++)
            {
                menuItem.Children[index] = menuItem.Children[index].Optimize(keepStructure);
                if (menuItem.Children[index] != null)
                    remainingEntries++;
            }

            // Starts true so separators before the first real item are dropped; after a kept
            // separator it is set again, so repeated separators collapse into one.
            bool skipSeparators = true;
            // remove leading separators and separators that follow another separator
            for (int index = 0; index < menuItem.Children.Length; index++)
            {
                if (menuItem.Children[index] != null)
                {
                    if (menuItem.Children[index].IsSeparator())
                    {
                        if (!skipSeparators)
                        {
                            skipSeparators = true;
                        }
                        else
                        {
                            menuItem.Children[index] = null;
                            remainingEntries--;
                        }
                    }
                    else
                    {
                        skipSeparators = false;
                    }
                }
            }

            skipSeparators = true;
            // remove separators that are at the end of a list
            for (int index = menuItem.Children.Length - 1; skipSeparators && index >= 0; index--)
            {
                if (menuItem.Children[index] != null)
                {
                    if (menuItem.Children[index].IsSeparator())
                    {
                        menuItem.Children[index] = null;
                        remainingEntries--;
                    }
                    else
                    {
                        skipSeparators = false;
                    }
                }
            }

            // resize the children array
            if (remainingEntries == 0)
            {
                menuItem.Children = null;
                return null;
            }

            var children = new MenuItem[remainingEntries];

            remainingEntries = 0;
            for (int index = 0; index < menuItem.Children.Length; index++)
            {
                if (menuItem.Children[index] != null)
                    children[remainingEntries++] = menuItem.Children[index];
            }

            menuItem.Children = children;

            // With keepStructure false, a single remaining child replaces its parent, e.g. a
            // submenu holding one item turns into that item.
            if (!keepStructure && remainingEntries == 1)
                return children[0];
            else
                return menuItem;
        }

        static private void AddToDictionary(IDictionary<string, MenuItem> menuEntries, MenuItem menuItem)
        {
            // Indexing instead of Add means a later item with a duplicate Name overwrites an
            // earlier one without throwing.
            menuEntries[menuItem.Name] = menuItem;

            if (menuItem.Children == null || menuItem.Children.Length == 0)
                return;

            foreach (MenuItem n in menuItem.Children)
            {
                AddToDictionary(menuEntries, n);
            }
        }
    }
}
