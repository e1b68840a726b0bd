/*
 * Indexes the links of one configuration for fast lookup in three levels: origin info area id,
 * then related info area id, then link id. The static methods walk the link collections of a
 * configuration and its parents, returning the first link found or merging results by Link.Name so
 * that a name already yielded hides later ones. BuildEntities lets the base class build the
 * entities and then rebuilds the whole index from the same list. A lookup that misses returns a
 * new empty collection instead of null, so chained calls stay safe until the final
 * TryGetLinkByLinkId, which returns null. Each level carries a ConfigId, and Add clones a
 * sub-collection stamped with a different ConfigId before changing it.
 */
namespace update.Configuration.Entities
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using update.Configuration.Contracts;

    /// <summary>
    /// Caches all links. 
    /// </summary>
    internal class LinkCollection : EntityCollection<Link>
    {
        /// <summary>
        /// Searches the given configuration and then its parent configurations, with no preference
        /// about caching.
        /// </summary>
        private static readonly EntityLookupOptions<Link> _defaultLinkLookupOptions =
            new EntityLookupOptions<Link>(EntityLookupScope.ThisOrParentConfiguration, CachePolicy.NoPreference);

        /// <summary>
        /// Starts as an empty index with configuration id -1, so lookups made before BuildEntities
        /// runs return empty results rather than failing.
        /// </summary>
        private AllLinksCollection _links = new AllLinksCollection(-1);

        /// <summary>
        /// Gets the specified link.
        /// </summary>
        /// <param name="config">The configuration.</param>
        /// <param name="infoAreaId">The information area that the link refers to.</param>
        /// <param name="relatedInfoAreaId">The info area this link links to.</param>
        /// <param name="linkId">The id of the link to get.</param>
        /// <returns>The specified link or null if the link doesn't exist in this configuration..</returns>
        public static Link TryGetLink(IConfiguration config, string infoAreaId, string relatedInfoAreaId, int linkId)
        {
            // Collections are tried in the order EntityHierarchy yields them, and the loop stops
            // at the first collection that holds a match.
            foreach (LinkCollection links in EntityHierarchy.GetCollections<Link>(config, _defaultLinkLookupOptions).Cast<LinkCollection>())
            {
                // GetLink returns null for a missing origin area, related area or link id, so a
                // miss at any level simply moves the search on to the next collection.
                Link link = links.GetLink(infoAreaId, relatedInfoAreaId, linkId);
                if (link != null)
                {
                    return link;
                }
            }

            return null;
        }

        /// <summary>
        /// Return all links that originate at the info area specified.
        /// </summary>
        /// <param name="config">The configuration.</param>
        /// <param name="infoAreaId">The info area the links originate at.</param>
        /// <returns>All links from the specified info area id.</returns>
        public static IEnumerable<Link> GetLinksForInfoAreaId(IConfiguration config, string infoAreaId)
        {
            // This is an iterator, so nothing runs until enumeration, and each new enumeration
            // fetches the collections again. Links are deduplicated by Name: if two collections
            // both hold a link named L, only the one from the collection yielded first is
            // returned.
            var emitted = new HashSet<string>();
            foreach (LinkCollection links in EntityHierarchy.GetCollections<Link>(config, _defaultLinkLookupOptions).Cast<LinkCollection>())
            {
                foreach (Link link in links.GetLinksForInfoAreaId(infoAreaId))
                {
                    if (!emitted.Contains(link.Name))
                    {
                        emitted.Add(link.Name);
                        yield return link;
                    }
                }
            }
        }

        /// <summary>
        /// Return all links to the specified related info area id.
        /// </summary>
        /// <param name="config">The configuration.</param>
        /// <param name="infoAreaId">The info area the link originates at.</param>
        /// <param name="relatedInfoAreaId">The info area this link links to.</param>
        /// <returns>All links to the specified info area id.</returns>
        public static IEnumerable<Link> GetLinksBetweenInfoAreaIds(IConfiguration config, string infoAreaId, string relatedInfoAreaId)
        {
            var emitted = new HashSet<string>();
            // Same name-based deduplication as GetLinksForInfoAreaId: the first collection that
            // yields a given link name wins.
            foreach (LinkCollection links in EntityHierarchy.GetCollections<Link>(config, _defaultLinkLookupOptions).Cast<LinkCollection>())
            {
                foreach (Link link in links.GetLinksBetweenInfoAreaIds(infoAreaId, relatedInfoAreaId))
                {
                    if (!emitted.Contains(link.Name))
                    {
                        emitted.Add(link.Name);
                        yield return link;
                    }
                }
            }
        }

        /// <summary>
        /// Return all links that originate at the specified info area id.
        /// </summary>
        /// <param name="infoAreaId">The info area the links originate at.</param>
        /// <returns>All links from the specified info area id.</returns>
        public IEnumerable<Link> GetLinksForInfoAreaId(string infoAreaId)
        {
            return _links.TryGetLinksForInfoAreaId(infoAreaId);
        }

        /// <summary>
        /// Return all links to the specified related info area id.
        /// </summary>
        /// <param name="infoAreaId">The info area the links originate at.</param>
        /// <param name="relatedInfoAreaId">The info area the links link to.</param>
        /// <returns>All links connecting the two info area ids.</returns>
        public IEnumerable<Link> GetLinksBetweenInfoAreaIds(string infoAreaId, string relatedInfoAreaId)
        {
            // If infoAreaId is not indexed, an empty InfoAreaLinksCollection is returned, and its
            // lookup yields another empty collection, so enumeration produces no links.
            return _links.TryGetLinksForInfoAreaId(infoAreaId).TryGetLinksToInfoAreaId(relatedInfoAreaId);
        }

        /// <summary>
        /// Walks all three index levels in turn; the first two never return null, so a miss
        /// anywhere ends as a null result from the last level.
        /// </summary>
        public Link GetLink(string infoAreaId, string relatedInfoAreaId, int linkId)
        {
            return _links.TryGetLinksForInfoAreaId(infoAreaId).TryGetLinksToInfoAreaId(relatedInfoAreaId).TryGetLinkByLinkId(linkId);
        }

        /// <summary>
        /// Builds entities from the specified reader.
        /// </summary>
        /// <param name="config">The configuration to which the entities should belong.</param>
        /// <param name="entities">The entities in the collection to be built.</param>
        protected override void BuildEntities(IConfiguration config, IEnumerable<Link> entities)
        {
            // Materializes the sequence once, so the base class and the indexing loop below both
            // see the same items without enumerating the source twice.
            IEnumerable<Link> list = entities as IList<Link> ?? entities.ToList();
            base.BuildEntities(config, list);
            if (entities != null)
            {
                // A fresh index stamped with this configuration's id means every sub-collection
                // that Add creates has a matching ConfigId, and no cloning happens while it is
                // filled.
                _links = new AllLinksCollection(config.Id);
                foreach (var link in list)
                {
                    _links.Add(link);
                }
            }
            else
            {
                _links = new AllLinksCollection(config.Id);
            }
        }

        /// <summary>
        /// Top level of the index, keyed by the info area id where a link starts.
        /// </summary>
        private class AllLinksCollection : IEnumerable<Link>
        {
            private readonly IDictionary<string, InfoAreaLinksCollection> _items;

            public AllLinksCollection(int configurationId)
            {
                ConfigId = configurationId;
                _items = new Dictionary<string, InfoAreaLinksCollection>();
            }

            /// <summary>
            /// Stamped onto each sub-collection this index creates, and compared in Add to decide
            /// whether a sub-collection must be copied first.
            /// </summary>
            private int ConfigId { get; set; }

            public IEnumerator<Link> GetEnumerator()
            {
                foreach (InfoAreaLinksCollection value in _items.Values)
                {
                    foreach (Link item in value)
                    {
                        yield return item;
                    }
                }
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }

            public InfoAreaLinksCollection TryGetLinksForInfoAreaId(string infoAreaId)
            {
                InfoAreaLinksCollection links;
                if (_items.TryGetValue(infoAreaId, out links))
                {
                    return links;
                }

                // The empty collection returned on a miss is not stored in _items, so anything
                // added to it never reaches the index.
                return new InfoAreaLinksCollection(ConfigId, infoAreaId);
            }

            public void Add(Link itemToAdd)
            {
                if (itemToAdd == null)
                {
                    throw new ArgumentNullException("itemToAdd");
                }

                InfoAreaLinksCollection items;
                if (_items.TryGetValue(itemToAdd.InfoAreaId, out items))
                {
                    // A sub-collection carrying another configuration's id is replaced by a copy
                    // before the link is added, so the collection it came from is left unchanged.
                    if (items.ConfigId != ConfigId)
                    {
                        items = items.Clone(ConfigId);
                        _items[itemToAdd.InfoAreaId] = items;
                    }
                }
                else
                {
                    items = new InfoAreaLinksCollection(ConfigId, itemToAdd.InfoAreaId);
                    _items.Add(items.InfoAreaId, items);
                }

                items.Add(itemToAdd);
            }
        }

        /// <summary>
        /// Second level, holding every link that starts at one info area, keyed by the related info
        /// area id.
        /// </summary>
        private class InfoAreaLinksCollection : IEnumerable<Link>
        {
            private readonly IDictionary<string, InfoAreaToInfoAreaLinksCollection> _items;

            internal InfoAreaLinksCollection(int configurationId, string infoAreaId)
            {
                ConfigId = configurationId;
                InfoAreaId = infoAreaId;
                _items = new Dictionary<string, InfoAreaToInfoAreaLinksCollection>();
            }

            internal int ConfigId { get; private set; }

            internal string InfoAreaId { get; private set; }

            public IEnumerator<Link> GetEnumerator()
            {
                foreach (InfoAreaToInfoAreaLinksCollection value in _items.Values)
                {
                    foreach (Link item in value)
                    {
                        yield return item;
                    }
                }
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }

            /// <summary>
            /// On a miss, returns a new empty collection for the pair that is not stored, matching
            /// the behaviour of the top level.
            /// </summary>
            internal InfoAreaToInfoAreaLinksCollection TryGetLinksToInfoAreaId(string relatedInfoAreaId)
            {
                InfoAreaToInfoAreaLinksCollection links;
                if (_items.TryGetValue(relatedInfoAreaId, out links))
                {
                    return links;
                }

                return new InfoAreaToInfoAreaLinksCollection(ConfigId, InfoAreaId, relatedInfoAreaId);
            }

            /// <summary>
            /// Shallow copy: the new instance gets the new configId but holds the same third-level
            /// collection objects. Their ConfigId therefore still differs, so Add clones each one
            /// the first time it is written through this copy.
            /// </summary>
            internal InfoAreaLinksCollection Clone(int configId)
            {
                var items = new InfoAreaLinksCollection(configId, InfoAreaId);
                foreach (InfoAreaToInfoAreaLinksCollection value in _items.Values)
                {
                    items._items.Add(value.RelatedInfoAreaId, value);
                }

                return items;
            }

            internal void Add(Link link)
            {
                InfoAreaToInfoAreaLinksCollection items;
                if (_items.TryGetValue(link.RelatedInfoAreaId, out items))
                {
                    // Copy-on-write at this level: a leaf collection with a different ConfigId is
                    // cloned and swapped into _items before the link is added.
                    if (items.ConfigId != ConfigId)
                    {
                        items = items.Clone(ConfigId);
                        _items[link.RelatedInfoAreaId] = items;
                    }
                }
                else
                {
                    items = new InfoAreaToInfoAreaLinksCollection(ConfigId, InfoAreaId, link.RelatedInfoAreaId);
                    _items.Add(items.RelatedInfoAreaId, items);
                }

                items.Add(link);
            }
        }

        /// <summary>
        /// Leaf level, holding the links from one info area to one related info area, keyed by
        /// LinkId.
        /// </summary>
        private class InfoAreaToInfoAreaLinksCollection : IEnumerable<Link>
        {
            private readonly IDictionary<int, Link> _items;

            public InfoAreaToInfoAreaLinksCollection(int configurationId, string infoAreaId, string relatedInfoAreaId)
            {
                ConfigId = configurationId;
                InfoAreaId = infoAreaId;
                RelatedInfoAreaId = relatedInfoAreaId;
                _items = new Dictionary<int, Link>();
            }

            public int ConfigId { get; private set; }

            private string InfoAreaId { get; set; }

            public string RelatedInfoAreaId { get; private set; }

            public IEnumerator<Link> GetEnumerator()
            {
                foreach (Link link in _items.Values)
                {
                    yield return link;
                }
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }

            public Link TryGetLinkByLinkId(int linkId)
            {
                Link link;
                if (_items.TryGetValue(linkId, out link))
                {
                    return link;
                }

                return null;
            }

            /// <summary>
            /// Copies the link references into a new dictionary under the new configuration id; the
            /// Link objects themselves are shared with the original.
            /// </summary>
            public InfoAreaToInfoAreaLinksCollection Clone(int configId)
            {
                var items = new InfoAreaToInfoAreaLinksCollection(configId, InfoAreaId, RelatedInfoAreaId);
                foreach (Link value in _items.Values)
                {
                    items._items.Add(value.LinkId, value);
                }

                return items;
            }

            public void Add(Link link)
            {
                // The indexer replaces the entry instead of throwing on a duplicate key. If two
                // links between the same pair of areas both have LinkId 3, the one added last is
                // the only one kept.
                _items[link.LinkId] = link;
            }
        }
    }
}
