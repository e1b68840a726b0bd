/*
 * Groups SearchAndList items by the part of their Name before the last '-'. The index is built
 * lazily on first access and rebuilt whenever the collection changes, so it always reflects the
 * current items.
 */
namespace update.Configuration.Entities
{
    using System;
    using System.Collections.Generic;
    using update.Configuration.Entities;
    using update.Lib;

    internal class SearchAndListCollection : EntityCollection<SearchAndList>
    {
        private IDictionary<string, IList<SearchAndList>> _itemsByPrefix;

        public IDictionary<string, IList<SearchAndList>> ItemsByPrefix
        {
            get
            {
                if (_itemsByPrefix == null)
                {
                    _itemsByPrefix = BuildItemsByPrefix();
                }
                return _itemsByPrefix;
            }
        }

        protected override void OnCollectionChanged()
        {
            base.OnCollectionChanged();
            // The index is rebuilt at once rather than cleared, so ItemsByPrefix never returns a
            // stale index.
            _itemsByPrefix = BuildItemsByPrefix();
        }

        private IDictionary<string, IList<SearchAndList>> BuildItemsByPrefix()
        {
            var result = new Dictionary<string, IList<SearchAndList>>();
            foreach (var item in this)
            {
                if (item.Name == null) { continue; }
                int postFixIndex = item.Name.LastIndexOf('-');
                // For example, "Company-Mobile" gives the prefix "Company", and "Company" is its
                // own prefix. "-X" gives an empty prefix and is skipped, as are null names. Within
                // each list, items keep their order from the collection.
                string prefix = (postFixIndex < 0 ? item.Name : item.Name.Substring(0, postFixIndex));
                if (String.IsNullOrEmpty(prefix)) { continue; }
                IList<SearchAndList> items;
                if (!result.TryGetValue(prefix, out items))
                {
                    items = new List<SearchAndList>();
                    result[prefix] = items;
                }
                items.Add(item);
            }
            return result;
        }
    }
}
