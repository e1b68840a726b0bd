/*
 * Keeps headers indexed by header group on top of the base entity collection. Each header is named
 * by its group and either its type id or, for a negative type id, its name. The group index is
 * built lazily on first use and rebuilt whenever the collection changes. GetHeadersByGroupId walks
 * the hierarchy's collections nearest first and returns one header per header type, so a child
 * level's header hides an ancestor's header of the same type.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using update.Configuration.Contracts;
using update.Configuration.Dao;

namespace update.Configuration.Entities
{
    sealed class HeaderCollection : EntityCollection<Header>
    {

        private IDictionary<int, IDictionary<int, Header>> _itemsByGroupId;

        [SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline",
            Justification = "Cannot do want FXCOP wants us to do!")]
        static HeaderCollection()
        {
            // Installs FormatName as the naming rule for the base collection, set once before any
            // HeaderCollection is used.
            HeaderCollection.NameProjector = FormatName;
        }

        /// <summary>
        /// Example: group 5 with type 3 gives 5_3, the same key the Header overload produces for
        /// such a header.
        /// </summary>
        public static string FormatName(int headerGroupId, int headerTypeId)
        {
            return String.Format(CultureInfo.InvariantCulture, "{0}_{1}", headerGroupId, headerTypeId);
        }

        public static string FormatName(int headerGroupId, string headerName)
        {
            return String.Format(CultureInfo.InvariantCulture, "{0}_{1}", headerGroupId, headerName);
        }

        public static string FormatName(Header header)
        {
            if (header == null)
            {
                return null;
            }
            // A negative type id means the header is identified by name instead: group 5, type -1,
            // name Main gives 5_Main.
            return String.Format(CultureInfo.InvariantCulture, "{0}_{1}", header.HeaderGroupId,
                header.HeaderTypeId < 0 ? header.Name : header.HeaderTypeId.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Dictionary of headers by header-group ID
        /// </summary>
        public IDictionary<int, IDictionary<int, Header>> ItemsByGroupId
        {
            // Built on first read and kept until OnCollectionChanged replaces it.
            get { return _itemsByGroupId ?? (_itemsByGroupId = BuildItemsByGroupId()); }
        }

        protected override void OnCollectionChanged()
        {
            base.OnCollectionChanged();
            _itemsByGroupId = BuildItemsByGroupId();
        }

        private IDictionary<int, IDictionary<int, Header>> BuildItemsByGroupId()
        {
            var tmpItemsByGroupId = new Dictionary<int, IDictionary<int, Header>>();
            IDictionary<int, Header> currentItems = null;
            // The sentinel plus the null check make the first header always open a group, even one
            // whose id is Int32.MinValue.
            int currentItemsHeaderGroupId = Int32.MinValue;
            foreach (Header header in this)
            {
                // The current group's dictionary is reused while consecutive headers share a
                // group. A group seen again later is found by TryGetValue rather than recreated.
                if (header.HeaderGroupId != currentItemsHeaderGroupId || currentItems == null)
                {
                    currentItemsHeaderGroupId = header.HeaderGroupId;
                    if (!tmpItemsByGroupId.TryGetValue(currentItemsHeaderGroupId, out currentItems))
                    {
                        currentItems = new Dictionary<int, Header>();
                        tmpItemsByGroupId[currentItemsHeaderGroupId] = currentItems;
                    }
                }
                // Keyed by header Id; a later header with the same Id in the same group overwrites
                // the earlier one.
                currentItems[header.Id] = header;
            }
            return tmpItemsByGroupId;
        }

        public static IEnumerable<Header> GetHeadersByGroupId(IConfiguration config, int headerGroupId,
            EntityLookupOptions<Header> scope)
        {
            var emittedHeaderTypes = new HashSet<string>();
            IEnumerable<HeaderCollection> collections = EntityHierarchy.GetCollections(config, scope)
                .Cast<HeaderCollection>();
            foreach (var collection in collections)
            {
                IDictionary<int, Header> groupCollection;
                if (collection.ItemsByGroupId.TryGetValue(headerGroupId, out groupCollection))
                {
                    foreach (Header header in groupCollection.Values)
                    {
                        // The slash keeps named headers apart from numeric types: a header named 3
                        // maps to /3, while type 3 maps to 3.
                        string headerType = header.HeaderTypeId < 0
                            ? "/" + header.Name
                            : header.HeaderTypeId.ToString(CultureInfo.InvariantCulture);
                        if (!emittedHeaderTypes.Contains(headerType))
                        {
                            emittedHeaderTypes.Add(headerType);
                            yield return header;
                        }
                    }
                }
            }
        }
    }
}
