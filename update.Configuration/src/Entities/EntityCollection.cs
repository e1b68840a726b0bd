/*
 * Stores an ordered list of entities and keeps two lookup indexes derived from it, one by name and
 * one by Id, both built on first lookup. Add, Insert, Remove and the indexer patch an index only
 * if it already exists. RemoveAt and Clear set both indexes back to null so the next lookup
 * rebuilds them. The non-generic IList members check the element type and forward to the typed
 * members, so every change goes through one code path. Build runs each entity's build step and
 * then the OnPostBuild hook. The XML members and Clone read and write the whole list at once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using update.Configuration.Contracts;
using update.Configuration.Schema;
using update.Lib.Contracts.Annotations;
using update.Lib.Extensions;

namespace update.Configuration.Entities
{
    /// <summary>
    /// T must derive from EntityBase and have a parameterless constructor. The code below relies on
    /// its Id, VerticalId, Name, Clone and WriteXml members.
    /// </summary>
    [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleClass",
        Justification = "Reviewed. Suppression is OK here.")]
    internal abstract class EntityCollection<T> : IEntityCollection<T>, IEntityCollection where T : EntityBase, new()
    {
        /// <summary>
        /// The list decides order and may hold duplicates and nulls. The two dictionaries are
        /// indexes rebuilt from it.
        /// </summary>
        private readonly List<T> _entities = new List<T>();
        /// <summary>
        /// Stays null until the first name lookup. After that, Add, Insert, Remove and the indexer
        /// keep it in step, and RemoveAt and Clear set it back to null.
        /// </summary>
        private IDictionary<string, T> _itemsByName;
        /// <summary>
        /// Follows the same lifecycle as _itemsByName, but is keyed by Id.
        /// </summary>
        private IDictionary<int, T> _itemsById;

        /// <summary>
        /// Static members of a generic type exist once per closed type, so this projector is shared
        /// by every collection of the same T. When it is null, GetName uses entity.Name.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1000:DoNotDeclareStaticMembersOnGenericTypes")]
        public static Func<T, string> NameProjector { get; set; }

        #region IList Members

        #region IEntityCollection Members

        /// <summary>
        /// A null value passes the type check and is stored as a null element. Any other value that
        /// is not a T throws.
        /// </summary>
        object IList.this[int index]
        {
            get { return this[index]; }
            set
            {
                var item = value as T;
                if (value != null && item == null)
                    throw new ArgumentException("Elements in this collection must be of type " + typeof(T).Name);
                this[index] = item;
            }
        }

        /// <summary>
        /// Array.SetValue lets the target be any array type that accepts T, such as object[].
        /// Element k is written to position arrayIndex + k.
        /// </summary>
        void ICollection.CopyTo(Array array, int arrayIndex)
        {
            var index = 0;
            foreach (var item in _entities)
            {
                array.SetValue(item, index + arrayIndex);
                index++;
            }
        }

        void IList.Remove(object item)
        {
            var item2 = item as T;
            if (item != null && item2 == null)
                throw new ArgumentException("Elements in this collection must be of type " + typeof(T).Name);
            Remove(item2);
        }

        /// <summary>
        /// A null or non-T value returns -1 without searching, so null elements cannot be found
        /// through this interface.
        /// </summary>
        int IList.IndexOf(object value)
        {
            var item = value as T;
            if (item != null)
                return IndexOf(item);
            return -1;
        }

        void IList.Insert(int index, object value)
        {
            var item = value as T;
            if (value != null && item == null)
                throw new ArgumentException("Elements in this collection must be of type " + typeof(T).Name);
            Insert(index, item);
        }

        /// <summary>
        /// The item is appended at the end, so its index is Count - 1 once Add has run.
        /// </summary>
        int IList.Add(object item)
        {
            var item2 = item as T;
            if (item != null && item2 == null)
                throw new ArgumentException("Elements in this collection must be of type " + typeof(T).Name);
            Add(item2);
            return _entities.Count - 1;
        }

        /// <summary>
        /// A non-T value gives false. A null value is passed on and searched for as a null element.
        /// </summary>
        bool IList.Contains(object item)
        {
            var item2 = item as T;
            return (item == null || item2 != null) && Contains(item2);
        }

        object ICollection.SyncRoot
        {
            get { return this; }
        }

        bool ICollection.IsSynchronized
        {
            get { return false; }
        }

        bool IList.IsFixedSize
        {
            get { return false; }
        }

        #endregion

        /// <summary>
        /// The dictionaries are not patched for the removed item. Both are discarded and rebuilt on
        /// the next lookup.
        /// </summary>
        public void RemoveAt(int index)
        {
            if (IsReadOnly)
                throw new InvalidOperationException("This collection is read only.");
            _entities.RemoveAt(index);
            OnCollectionChangedWithReset();
        }

        public void Clear()
        {
            if (IsReadOnly)
                throw new InvalidOperationException("This collection is read only.");
            _entities.Clear();
            OnCollectionChangedWithReset();
        }

        public int Count
        {
            get { return _entities.Count; }
        }

        public bool IsReadOnly { get; set; }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return ((IEnumerable) _entities).GetEnumerator();
        }

        /// <summary>
        /// Reading this builds the name dictionary. There is one key per distinct name, even when
        /// several entities share a name.
        /// </summary>
        public ICollection<string> Names
        {
            get { return AssertNamesDictionary().Keys; }
        }

        #endregion

        public int IndexOf(T item)
        {
            return _entities.IndexOf(item);
        }

        /// <summary>
        /// The dictionaries are patched only if they already exist. A null item goes into the list
        /// but into neither dictionary.
        /// </summary>
        public void Insert(int index, T item)
        {
            if (IsReadOnly)
                throw new InvalidOperationException("This collection is read only.");
            _entities.Insert(index, item);

            if (item != null)
            {
                AddToIdsDictionary(item);
                AddToNamesDictionary(item);
            }
            OnCollectionChanged();
        }

        public T this[int index]
        {
            get { return _entities[index]; }
            // The list slot is overwritten before the old item is unindexed. Because of this
            // order, the rescan in RemoveFromNamesDictionary no longer sees the old item and
            // cannot put it back.
            set
            {
                T oldItem = _entities[index];
                _entities[index] = value;

                if (oldItem != null)
                {
                    RemoveFromIdsDictionary(oldItem);
                    RemoveFromNamesDictionary(oldItem);
                }

                if (value != null)
                {
                    AddToIdsDictionary(value);
                    AddToNamesDictionary(value);
                }
                OnCollectionChanged();
            }
        }

        public void Add(T item)
        {
            if (IsReadOnly)
                throw new InvalidOperationException("This collection is read only.");
            _entities.Add(item);

            if (item != null)
            {
                AddToIdsDictionary(item);
                AddToNamesDictionary(item);
            }

            OnCollectionChanged();
        }

        public bool Contains(T item)
        {
            return _entities.Contains(item);
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            _entities.CopyTo(array, arrayIndex);
        }

        /// <summary>
        /// The list removal comes first for the same reason as in the indexer setter: the name
        /// rescan must see the list without the removed item.
        /// </summary>
        public bool Remove(T item)
        {
            if (IsReadOnly)
                throw new InvalidOperationException("This collection is read only.");
            var isRemoved = _entities.Remove(item);
            if (isRemoved)
            {
                RemoveFromNamesDictionary(item);
                RemoveFromIdsDictionary(item);
                OnCollectionChanged();
            }
            return isRemoved;
        }

        public IEnumerator<T> GetEnumerator()
        {
            // The List<T> enumerator is boxed and cast. Changing the list while enumerating makes
            // it throw.
            return (IEnumerator<T>) _entities.GetEnumerator();
        }

        /// <summary>
        ///     Replaces an existing item in a collection.  The item that is replaced is found using its ID property.
        /// </summary>
        public bool Replace(T item)
        {
            if (IsReadOnly)
                throw new InvalidOperationException("This collection is read only.");
            // The match is made by Id, not by reference. Assigning through the indexer then
            // re-indexes both dictionaries for the new and the old item.
            var index = _entities.IndexOf(e => e.Id == item.Id);
            if (index < 0)
                return false;
            this[index] = item;
            return true;
        }

        public bool Contains(string name)
        {
            return AssertNamesDictionary().ContainsKey(name);
        }

        /// <summary>
        /// The lookup is ordinal and case-sensitive. If several entities share the name, it returns
        /// the one with the highest VerticalId.
        /// </summary>
        public bool TryGetByName(string itemName, out T entity)
        {
            if (itemName == null)
                throw new ArgumentNullException("itemName");
            return AssertNamesDictionary().TryGetValue(itemName, out entity);
        }

        public bool TryGetById(int id, out T entity)
        {
            return AssertIdsDictionary().TryGetValue(id, out entity);
        }

        #region XmlInitialize

        /// <summary>
        /// Entities are built before they are added, so a build step that throws leaves the
        /// collection empty. OnPostBuild runs even when entities is null.
        /// </summary>
        public void Build(IConfiguration config, IEnumerable<T> entities)
        {
            _entities.Clear();
            if (entities != null)
            {
                BuildEntities(config, entities);
                _entities.AddRange(entities);
            }
            OnPostBuild(config);
        }

        public void Build(IConfiguration config)
        {
            BuildEntities(config, _entities);
            OnPostBuild(config);
        }

        #endregion

        [SuppressMessage("Microsoft.Design", "CA1000:DoNotDeclareStaticMembersOnGenericTypes")]
        public static string GetName(T entity)
        {
            return NameProjector == null ? entity.Name : NameProjector(entity);
        }

        /// <summary>
        /// An item that implements both interfaces is built twice: first with config, then without.
        /// </summary>
        protected virtual void BuildEntities(IConfiguration config, IEnumerable<T> entities)
        {
            foreach (var item in entities)
            {
                var buildable = item as IBuildableWithConfig;
                if (buildable != null)
                    buildable.Build(config);
                var buildable2 = item as IBuildable;
                if (buildable2 != null)
                    buildable2.Build();
            }
        }

        protected virtual void OnPostBuild(IConfiguration config)
        {
        }

        protected virtual void OnCollectionChanged()
        {
        }

        #region IXmlSerializable Members

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // The XML content replaces the current contents rather than being added to them.
            _entities.Clear();
            _entities.AddRange(EntityXmlTools.Read<T>(reader, (string) null));
        }

        public void WriteXml(XmlWriter writer)
        {
            if (writer == null)
                throw new ArgumentNullException("writer");
            var schema = DatabaseSchema.Instance.TryGetByType(typeof (T));
            if (schema == null)
                throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture,
                    "No schema is associated with type '{0}'.", typeof (T).FullName));

            // The element name is the schema's string form followed by "Collection". Each entity
            // writes its own child element.
            writer.WriteStartElement(schema + "Collection");
            foreach (var entity in _entities)
            {
                entity.WriteXml(writer);
            }
            writer.WriteEndElement();
        }

        #endregion

        public object Clone()
        {
            // This is a deep copy. Each entity is cloned and added to a fresh collection, so the
            // two collections share no entities.
            IEntityCollection<T> clone = EntityCollection.Create<T>();
            foreach (var entity in this)
            {
                clone.Add((T) entity.Clone());
            }
            return clone;
        }

        #region Private

        [NotNull]
        private IDictionary<string, T> AssertNamesDictionary()
        {
            // The field is read once into a local, so setting it to null later cannot make this
            // method return null. The build happens under the lock, so only one thread builds the
            // dictionary.
            var ret = _itemsByName;
            if (ret == null)
                lock (this)
                {
                    if (_itemsByName == null)
                        _itemsByName = BuildNamesDictionary();

                    ret = _itemsByName;
                }
            return ret;
        }

        [NotNull]
        protected IDictionary<string, T> BuildNamesDictionary()
        {
            var ret = new Dictionary<string, T>(StringComparer.Ordinal);
            foreach (var item in _entities)
                if (item != null)
                    AddToNamesDictionary(item, ret);
            return ret;
        }

        /// <summary>
        /// Unindexing only happens if the name currently points at an entity with this item's Id.
        /// The remaining entities with that name are then indexed again. Example: A (Id 1,
        /// VerticalId 2, name "x") and B (Id 2, VerticalId 5, name "x") give dict["x"] = B. After B
        /// is removed, the rescan finds A, so dict["x"] = A.
        /// </summary>
        private void RemoveFromNamesDictionary(T item)
        {
            var itemsByName = _itemsByName;
            if (itemsByName == null)
                return;
            var name = GetName(item);
            if (name == null) return;

            T itemInDict;
            if (!itemsByName.TryGetValue(name, out itemInDict))
                return;

            // The entry belongs to a different entity with the same name, so it stays.
            if (item.Id != itemInDict.Id)
                return;

            itemsByName.Remove(name);
            foreach (var other in _entities)
                if (other != null && string.Equals(GetName(other), name, StringComparison.Ordinal))
                    AddToNamesDictionary(other, itemsByName);
        }

        private void AddToNamesDictionary(T item)
        {
            var itemsByName = _itemsByName;
            if (itemsByName == null)
                return;

            AddToNamesDictionary(item, itemsByName);
        }

        /// <summary>
        /// Only a strictly greater VerticalId replaces an existing entry; a tie keeps the entity
        /// already stored. Example: stored VerticalId 3 and new VerticalId 3 keep the stored one,
        /// while new VerticalId 4 replaces it. Items whose name is null are never indexed.
        /// </summary>
        private static void AddToNamesDictionary(T item, IDictionary<string, T> itemsByName)
        {
            var name = GetName(item);
            if (name == null) return;

            T itemInDict;
            if (itemsByName.TryGetValue(name, out itemInDict))
            {
                if (item.VerticalId > itemInDict.VerticalId)
                    itemsByName[name] = item;
            }
            else
                itemsByName[name] = item;
        }

        [NotNull]
        private IDictionary<int, T> AssertIdsDictionary()
        {
            var ret = _itemsById;
            if (ret == null)
                lock (this)
                {
                    if (_itemsById == null)
                        _itemsById = BuildIdsDictionary();

                    ret = _itemsById;
                }
            return ret;
        }

        private void RemoveFromIdsDictionary(T item)
        {
            if (_itemsById == null)
                return;

            _itemsById.Remove(item.Id);
        }

        private void AddToIdsDictionary(T item)
        {
            var itemsById = _itemsById;
            if (itemsById == null)
                return;

            // A later item with the same Id overwrites the earlier entry.
            itemsById[item.Id] = item;
        }

        [NotNull]
        protected IDictionary<int, T> BuildIdsDictionary()
        {
            // Negative Ids are left out of the initial build. When Ids repeat, the one latest in
            // list order wins.
            var ret = new Dictionary<int, T>();
            foreach (var item in _entities)
                if (item != null)
                    if (item.Id >= 0)
                        ret[item.Id] = item;

            return ret;
        }

        private void OnCollectionChangedWithReset()
        {
            // Setting the dictionaries to null under the same lock as the Assert methods means the
            // next lookup rebuilds them from the current list.
            lock (this)
            {
                _itemsById = null;
                _itemsByName = null;
            }
            OnCollectionChanged();
        }

        #endregion
    }
}
