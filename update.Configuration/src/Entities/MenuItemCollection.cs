/*
 * Adds an index from external key to menu item on top of the base entity collection. The index is
 * built lazily and rebuilt on every change. Callers can find a menu item by external key across
 * the configuration hierarchy, nearest level first.
 */
using System.Collections.Generic;
using System.Linq;
using update.Configuration.Contracts;
using update.Configuration.Dao;

namespace update.Configuration.Entities
{
    internal sealed class MenuItemCollection : EntityCollection<MenuItem>
    {

        private IDictionary<string, MenuItem> _itemsByExternalKey;

        public IDictionary<string, MenuItem> ItemsByExternalKey
        {
            get { return _itemsByExternalKey ?? (_itemsByExternalKey = BuildItemsByExternalKey()); }
        }

        protected override void OnCollectionChanged()
        {
            base.OnCollectionChanged();
            _itemsByExternalKey = BuildItemsByExternalKey();
        }

        private IDictionary<string, MenuItem> BuildItemsByExternalKey()
        {
            var tmpItemsByName = new Dictionary<string, MenuItem>();
            foreach (MenuItem menuItem in this)
            {
                // Items with a null or empty external key are left out; for duplicate keys the
                // last item enumerated is kept.
                if (!string.IsNullOrEmpty(menuItem.ExternalKey))
                {
                    tmpItemsByName[menuItem.ExternalKey] = menuItem;
                }
            }
            return tmpItemsByName;
        }

        public static bool TryGetMenuByExternalKey(IConfiguration config, string externalKey,
            EntityLookupOptions<MenuItem> scope, out MenuItem entity)
        {
            entity = null;

            foreach (MenuItemCollection c in EntityHierarchy.GetCollections(config, scope)
                .Cast<MenuItemCollection>())
            {
                // The first collection in scope that holds the key wins. On a miss entity ends as
                // null, since TryGetValue resets it.
                if (c.ItemsByExternalKey.TryGetValue(externalKey, out entity))
                {
                    return true;
                }
            }
            return false;
        }

    }
}
