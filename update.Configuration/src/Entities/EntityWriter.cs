namespace update.Configuration.Entities
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Xml;
    using update.Lib;
    using update.Lib.Extensions;
    using update.Lib.Reflection;

    internal sealed class EntityWriter : IEntityWriter
    {
        private const string CollectionPostfix = "Collection";
        private static readonly IDictionary<Type, Action<object, IEnumerable<EntityBase>>> _collectionAdders = new Dictionary<Type, Action<object, IEnumerable<EntityBase>>>();
        private static readonly IDictionary<Type, Func<object>> _instanceCreators = new Dictionary<Type, Func<object>>();
        private static readonly IDictionary<string, Action<object, object>> _propertySetters = new Dictionary<string, Action<object, object>>(StringComparer.Ordinal);
        private readonly Stack<CollectionData> _collectionStack = new Stack<CollectionData>();
        private readonly Stack<EntityWriterContext> _contextStack = new Stack<EntityWriterContext>();
        private readonly Stack<EntityBase> _entityStack = new Stack<EntityBase>();
        private GroupData _currentGroupData;
        public EntityWriter()
        {
            this.Data = new List<GroupData>();
        }
        public IList<CollectionData> Collections
        {
            get
            {
                return this.Data.Single().Collections;
            }
        }
        public EntityBase CurrentEntity
        {
            get
            {
                if (_entityStack.Count == 0)
                {
                    return null;
                }

                return _entityStack.Peek();
            }
        }
        public IList<GroupData> Data { get; private set; }
        public IEntityCollection<T> GetRootCollectionOrEmpty<T>() where T : EntityBase, new()
        {
            IEntityCollection<T> entityCollection = this.GetRootCollectionOrNull<T>();
            if (entityCollection != null)
            {
                return entityCollection;
            }

            return EntityCollection.Create<T>();
        }
        public IEntityCollection<T> GetRootCollectionOrNull<T>() where T : EntityBase, new()
        {
            if (this.Data.Count < 1)
            {
                return null;
            }

            var collectionData = Collections.SingleOrDefault(coll => coll.Type == typeof(T));
            if (collectionData != null)
            {
                return collectionData.GetEntities<T>();
            }

            return null;
        }
        public override string ToString()
        {
            string context = string.Join(",", _contextStack);
            if (CurrentEntity == null)
            {
                return context;
            }

            return string.Format(CultureInfo.CurrentCulture, "{0} {1}", CurrentEntity, context);
        }
        public void WriteDataToXml(XmlWriter xmlWriter)
        {
            if (xmlWriter == null)
            {
                throw new ArgumentNullException(nameof(xmlWriter));
            }

            foreach (var groupData in this.Data)
            {
                if (!string.IsNullOrEmpty(groupData.Name))
                {
                    xmlWriter.WriteStartElement(groupData.Name);
                }

                foreach (var collectionData in groupData.Collections)
                {
                    xmlWriter.WriteStartElement(collectionData.TableName + CollectionPostfix);
                    foreach (EntityBase entity in collectionData.Entities)
                    {
                        entity.WriteXml(xmlWriter);
                    }

                    xmlWriter.WriteEndElement();
                }

                if (!string.IsNullOrEmpty(groupData.Name))
                {
                    xmlWriter.WriteEndElement();
                }
            }
        }
        public void WriteEnd()
        {
            if (_contextStack.Count == 0)
            {
                throw new InvalidOperationException("WriteEnd() with no matching WriteStart*() call.");
            }

            switch (_contextStack.Pop())
            {
                case EntityWriterContext.Group:
                    WriteEndGroup();
                    break;

                case EntityWriterContext.Collection:
                    WriteEndCollection();
                    break;

                case EntityWriterContext.Entity:
                    WriteEndEntity();
                    break;
            }
        }
        public void WriteStartCollection(string tableName)
        {
            if (tableName == null)
            {
                throw new ArgumentNullException(nameof(tableName));
            }

            if (_contextStack.Count > 0 && _contextStack.Peek() == EntityWriterContext.Collection)
            {
                throw new InvalidOperationException("Cannot add a collection to a collection.");
            }

            _contextStack.Push(EntityWriterContext.Collection);
            _collectionStack.Push(new CollectionData(tableName));

            if (_currentGroupData == null)
            {
                _currentGroupData = new GroupData(string.Empty);
                this.Data.Add(_currentGroupData);
            }
        }
        public void WriteStartEntity(string tableName)
        {
            if (tableName == null)
            {
                throw new ArgumentNullException(nameof(tableName));
            }

            _contextStack.Push(EntityWriterContext.Entity);
            _entityStack.Push(CreateEntity(tableName));
        }
        public void WriteStartGroup(string groupName)
        {
            if (groupName == null)
            {
                throw new ArgumentNullException(nameof(groupName));
            }

            if (_contextStack.Count > 0)
            {
                throw new InvalidOperationException("A group can only be started at root level");
            }

            _contextStack.Push(EntityWriterContext.Group);
            _currentGroupData = new GroupData(groupName);
        }
        public void WriteValue(string key, object value)
        {
            if (key == null)
            {
                throw new ArgumentNullException(nameof(key));
            }

            if (_contextStack.Count == 0 || _contextStack.Peek() != EntityWriterContext.Entity)
            {
                throw new InvalidOperationException("WriteValue() must be called after WriteStartEntity().");
            }

            SetProperty(CurrentEntity, key, value);
        }
        private static void AddEntitiesToCollection(object collection, IEnumerable<EntityBase> entities, Type entityType)
        {
            Action<object, IEnumerable<EntityBase>> collectionAdder;
            if (!_collectionAdders.TryGetValue(entityType, out collectionAdder))
            {
                var collectionParam = System.Linq.Expressions.Expression.Parameter(typeof(object), "collection");
                var entitiesParam = System.Linq.Expressions.Expression.Parameter(typeof(IEnumerable<EntityBase>), "entities");
                collectionAdder = System.Linq.Expressions.Expression.Lambda<Action<object, IEnumerable<EntityBase>>>(
                    System.Linq.Expressions.Expression.Call(
                        typeof(CollectionExtensions),
                        nameof(CollectionExtensions.AddRange),
                        new Type[] { entityType },
                        System.Linq.Expressions.Expression.Convert(
                            collectionParam,
                            typeof(ICollection<>).MakeGenericType(entityType)),
                        System.Linq.Expressions.Expression.Call(
                            typeof(Enumerable),
                            nameof(Enumerable.Cast),
                            new Type[] { entityType },
                            entitiesParam)),
                    new[] { collectionParam, entitiesParam }).Compile();
                lock (_collectionAdders)
                {
                    _collectionAdders[entityType] = collectionAdder;
                }
            }

            collectionAdder(collection, entities);
        }
        private static Action<object, object> BuildPropertySetter(Type containingType, string propertyName)
        {
            var objParam = System.Linq.Expressions.Expression.Parameter(typeof(object), "o");
            var valueParam = System.Linq.Expressions.Expression.Parameter(typeof(object), "v");
            System.Linq.Expressions.Expression conversion;
            var destinationType = containingType.GetProperty(propertyName).PropertyType;
            if (destinationType == typeof(bool))
            {
                var convertMethod = typeof(Convert).GetMethod(nameof(Convert.ToBoolean), new Type[] { typeof(object) });
                conversion = System.Linq.Expressions.Expression.Call(null, convertMethod, valueParam);
            }
            else if (destinationType == typeof(string))
            {
                var convertMethod = typeof(object).GetMethod(nameof(object.ToString));
                conversion = System.Linq.Expressions.Expression.Call(valueParam, convertMethod);
            }
            else if (destinationType.IsValueType)
            {
                conversion = System.Linq.Expressions.Expression.Convert(
                    System.Linq.Expressions.Expression.Call(
                        typeof(Convert),
                        nameof(Convert.ChangeType),
                        new Type[0],
                        valueParam,
                        System.Linq.Expressions.Expression.Constant(destinationType)),
                    destinationType);
            }
            else
            {
                conversion = System.Linq.Expressions.Expression.Convert(valueParam, destinationType);
            }

            return System.Linq.Expressions.Expression.Lambda<Action<object, object>>(
                System.Linq.Expressions.Expression.Assign(System.Linq.Expressions.Expression.Property(System.Linq.Expressions.Expression.Convert(objParam, containingType), propertyName), conversion),
                new[] { objParam, valueParam })
                .Compile();
        }
        private static EntityBase CreateEntity(string tableName)
        {
            return (EntityBase)CreateObject(GetEntityType(tableName));
        }
        private static object CreateObject(Type type)
        {
            Func<object> creator;
            if (!_instanceCreators.TryGetValue(type, out creator))
            {
                lock (_instanceCreators)
                {
                    _instanceCreators[type] = creator = ReflectionTools.BuildInstanceCreator(type);
                }
            }

            return creator();
        }
        private static Type GetEntityType(string tableName)
        {
            Type type = Schema.DatabaseSchema.Instance.TryGetTypeByTableName(tableName);
            if (type == null)
            {
                throw new InvalidOperationException("No class exists for table name '" + tableName + "'");
            }

            return type;
        }
        private static void SetProperty(object target, string propertyName, object value)
        {
            var type = target.GetType();
            var key = type.FullName + "#" + propertyName;
            Action<object, object> setter;
            if (!_propertySetters.TryGetValue(key, out setter))
            {
                lock (_propertySetters)
                {
                    _propertySetters[key] = setter = BuildPropertySetter(type, propertyName);
                }
            }

            setter(target, value);
        }
        private void WriteEndCollection()
        {
            var entry = _collectionStack.Peek();
            var parentContext = _contextStack.Count > 0 ? _contextStack.Peek() : EntityWriterContext.Group;
            switch (parentContext)
            {
                case EntityWriterContext.Group:
                    _currentGroupData.Collections.Add(entry);
                    break;

                case EntityWriterContext.Entity:
                    var entity = _entityStack.Peek();
                    var collectionEntityType = Schema.DatabaseSchema.Instance.TryGetTypeByTableName(entry.TableName);
                    var collectionProp = entity.GetType().GetProperties()
                        .Select(p => new { p, propertyType = p.PropertyType })
                        .Where(a => a.propertyType.GetInterfaces().Any(iface => iface.IsGenericType && iface.GetGenericTypeDefinition() == typeof(IList<>) && iface.GetGenericArguments()[0] == collectionEntityType))
                        .Select(a => a.p)
                        .FirstOrDefault();
                    if (collectionProp == null)
                    {
                        throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, "No collection found for type '{0}' in entity type '{1}'", collectionEntityType, entity.GetType()));
                    }

                    var collection = collectionProp.GetValue(entity, null);
                    if (collection == null)
                    {
                        if (collectionProp.PropertyType.IsGenericType && collectionProp.PropertyType.GetGenericTypeDefinition() == typeof(IEntityCollection<>))
                        {
                            collection = EntityCollection.Create(collectionEntityType);
                        }
                        else
                        {
                            collection = CreateObject(collectionProp.PropertyType);
                        }

                        SetProperty(entity, collectionProp.Name, collection);
                    }

                    AddEntitiesToCollection(collection, entry.Entities.Cast<EntityBase>(), collectionEntityType);
                    break;
            }

            _collectionStack.Pop();
        }
        private void WriteEndEntity()
        {
            Assumes.IsTrue(_entityStack.Count > 0 && _collectionStack.Count > 0);
            var entity = CurrentEntity;
            _entityStack.Pop();
            entity.OnPostRead();
            var parentContext = _contextStack.Peek();
            switch (parentContext)
            {
                case EntityWriterContext.Collection:
                    _collectionStack.Peek().Entities.Add(entity);
                    break;

                case EntityWriterContext.Entity:
                    var parentEntity = _entityStack.Peek();
                    var propInfo = parentEntity.GetType().GetProperties().Select(p => new { p, propertyType = p.PropertyType })
                        .Where(a => a.propertyType.IsInstanceOfType(entity))
                        .Select(a => a.p)
                        .Single();
                    SetProperty(parentEntity, propInfo.Name, entity);
                    break;
            }
        }
        private void WriteEndGroup()
        {
            this.Data.Add(_currentGroupData);
            _currentGroupData = null;
        }
    }
}

namespace update.Configuration.Entities
{
    using System;
    using System.Collections.Generic;
    using System.Xml;

    internal static class EntityXmlTools
    {
        public const string CollectionPostfix = "Collection";
        public static IList<T> Read<T>(XmlReader reader, string collectionName = null) where T : class, IEntity, new()
        {
            return Read((XmlReader)reader, (Func<T, T>)null, collectionName);
        }

        public static IList<T> Read<T>(XmlReader reader, Func<T, T> projector, string collectionName = null) where T : class, IEntity, new()
        {
            var entities = new List<T>();
            Read<T>(reader, (IList<T>)entities, null, projector, collectionName);
            return entities;
        }

        public static void Read<T>(XmlReader reader, IList<T> entities, string collectionName = null) where T : class, IEntity, new()
        {
            Read(reader, entities, (Action<T>)null, null, collectionName);
        }

        public static void Read<T>(XmlReader reader, IList<T> entities, Action<T> siteAction, Func<T, T> projector, string collectionName = null) where T : class, IEntity, new()
        {
            if (reader == null)
            {
                throw new ArgumentNullException(nameof(reader));
            }

            if (entities == null)
            {
                throw new ArgumentNullException(nameof(entities));
            }

            if (reader.EOF)
            {
                return;
            }

            bool emptyElement = reader.IsEmptyElement;
            var schema = Schema.DatabaseSchema.Instance.TryGetByType(typeof(T));
            reader.ReadStartElement(collectionName ?? schema.Name + CollectionPostfix);
            if (emptyElement)
            {
                return;
            }

            if (reader.EOF)
            {
                return;
            }

            while (reader.IsStartElement())
            {
                if (reader.LocalName == schema.Name)
                {
                    var entity = new T();
                    if (siteAction != null)
                    {
                        siteAction(entity);
                    }

                    entity.ReadXml(reader);
                    if (projector != null)
                    {
                        entities.Add(projector(entity));
                    }
                    else
                    {
                        entities.Add(entity);
                    }
                }
                else
                {
                    reader.Skip();
                }
            }

            reader.ReadEndElement();
        }

        public static void Write<T>(XmlWriter writer, IEnumerable<T> entities) where T : class, IEntity, new()
        {
            if (entities == null)
            {
                return;
            }

            var schema = Schema.DatabaseSchema.Instance.TryGetByType(typeof(T));
            writer.WriteStartElement(schema.Name + CollectionPostfix);
            foreach (var entity in entities)
            {
                if (entity != null)
                {
                    entity.WriteXml(writer);
                }
            }

            writer.WriteEndElement();
        }

        public static void Write<T>(XmlWriter writer, T entity) where T : class, IEntity, new()
        {
            if (entity == null)
            {
                return;
            }

            entity.WriteXml(writer);
        }
    }

    [System.CodeDom.Compiler.GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [ConfigurationEntity("QueryFilter")]
    internal class QueryFilter : EntityBase
    {
        public void InheritIds(QueryInfoArea infoArea)
        {
            this.QueryId = infoArea.QueryId;
            this.QueryInfoAreaId = infoArea.QueryInfoAreaId;
        }
        protected override string XmlElementName
        {
            get
            {
                return "QueryFilter";
            }
        }
        public QueryFilter()
        {
        }
        public int QueryId { get; set; }
        public int QueryInfoAreaId { get; set; }
        public int QueryFilterId { get; set; }
        public int ParentQueryFilterId { get; set; }
        public string ComparisonOperator { get; set; }
        public int FieldId { get; set; }
        public string BooleanOperator { get; set; }
        public string Aggregation { get; set; }
        public string Function { get; set; }
        public IEntityCollection<QueryFilterValue> Values { get; set; }
        protected override void ReadXmlElement(System.Xml.XmlReader reader)
        {
            switch (reader.Name)
            {
                case "QueryId":
                    if (reader.IsEmptyElement)
                    {
                        this.QueryId = 0;
                        reader.Read();
                    }
                    else
                    {
                        this.QueryId = reader.ReadElementContentAsInt();
                    }
                    break;
                case "QueryInfoAreaId":
                    if (reader.IsEmptyElement)
                    {
                        this.QueryInfoAreaId = 0;
                        reader.Read();
                    }
                    else
                    {
                        this.QueryInfoAreaId = reader.ReadElementContentAsInt();
                    }
                    break;
                case "QueryFilterId":
                    if (reader.IsEmptyElement)
                    {
                        this.QueryFilterId = 0;
                        reader.Read();
                    }
                    else
                    {
                        this.QueryFilterId = reader.ReadElementContentAsInt();
                    }
                    break;
                case "ParentQueryFilterId":
                    if (reader.IsEmptyElement)
                    {
                        this.ParentQueryFilterId = 0;
                        reader.Read();
                    }
                    else
                    {
                        this.ParentQueryFilterId = reader.ReadElementContentAsInt();
                    }
                    break;
                case "ComparisonOperator":
                    if (reader.IsEmptyElement)
                    {
                        this.ComparisonOperator = string.Empty;
                        reader.Read();
                    }
                    else
                    {
                        this.ComparisonOperator = reader.ReadElementContentAsString();
                    }
                    break;
                case "FieldId":
                    if (reader.IsEmptyElement)
                    {
                        this.FieldId = 0;
                        reader.Read();
                    }
                    else
                    {
                        this.FieldId = reader.ReadElementContentAsInt();
                    }
                    break;
                case "BooleanOperator":
                    if (reader.IsEmptyElement)
                    {
                        this.BooleanOperator = string.Empty;
                        reader.Read();
                    }
                    else
                    {
                        this.BooleanOperator = reader.ReadElementContentAsString();
                    }
                    break;
                case "Aggregation":
                    if (reader.IsEmptyElement)
                    {
                        this.Aggregation = string.Empty;
                        reader.Read();
                    }
                    else
                    {
                        this.Aggregation = reader.ReadElementContentAsString();
                    }
                    break;
                case "Function":
                    if (reader.IsEmptyElement)
                    {
                        this.Function = string.Empty;
                        reader.Read();
                    }
                    else
                    {
                        this.Function = reader.ReadElementContentAsString();
                    }
                    break;
                case "QueryFilterValueCollection":
                    if (this.Values == null)
                    {
                        this.Values = EntityCollection.Create<QueryFilterValue>();
                    }
                    EntityXmlTools.Read<QueryFilterValue>(reader, this.Values);
                    break;
                default:
                    base.ReadXmlElement(reader);
                    break;
            }
        }
        protected override void WriteXmlElements(System.Xml.XmlWriter writer)
        {
            base.WriteXmlElements(writer);
            writer.WriteStartElement("QueryId");
            writer.WriteValue(this.QueryId);
            writer.WriteEndElement();
            writer.WriteStartElement("QueryInfoAreaId");
            writer.WriteValue(this.QueryInfoAreaId);
            writer.WriteEndElement();
            writer.WriteStartElement("QueryFilterId");
            writer.WriteValue(this.QueryFilterId);
            writer.WriteEndElement();
            writer.WriteStartElement("ParentQueryFilterId");
            writer.WriteValue(this.ParentQueryFilterId);
            writer.WriteEndElement();
            if (this.ComparisonOperator != null)
            {
                writer.WriteStartElement("ComparisonOperator");
                writer.WriteValue(this.ComparisonOperator);
                writer.WriteEndElement();
            }
            writer.WriteStartElement("FieldId");
            writer.WriteValue(this.FieldId);
            writer.WriteEndElement();
            if (this.BooleanOperator != null)
            {
                writer.WriteStartElement("BooleanOperator");
                writer.WriteValue(this.BooleanOperator);
                writer.WriteEndElement();
            }
            if (this.Aggregation != null)
            {
                writer.WriteStartElement("Aggregation");
                writer.WriteValue(this.Aggregation);
                writer.WriteEndElement();
            }
            if (this.Function != null)
            {
                writer.WriteStartElement("Function");
                writer.WriteValue(this.Function);
                writer.WriteEndElement();
            }
            EntityXmlTools.Write<QueryFilterValue>(writer, this.Values);
        }
        protected override object CreateClone()
        {
            return new QueryFilter(this);
        }
        protected QueryFilter(QueryFilter obj)
        : base(obj)
        {
            if (obj == null)
            {
                throw new System.ArgumentNullException(nameof(obj));
            }
            this.QueryId = obj.QueryId;
            this.QueryInfoAreaId = obj.QueryInfoAreaId;
            this.QueryFilterId = obj.QueryFilterId;
            this.ParentQueryFilterId = obj.ParentQueryFilterId;
            this.ComparisonOperator = obj.ComparisonOperator;
            this.FieldId = obj.FieldId;
            this.BooleanOperator = obj.BooleanOperator;
            this.Aggregation = obj.Aggregation;
            this.Function = obj.Function;
            if (obj.Values != null)
            {
                this.Values = (IEntityCollection<QueryFilterValue>)obj.Values.Clone();
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [ConfigurationEntity("QueryInfoArea")]
    internal class QueryInfoArea : EntityBase
    {
        public void InheritIds(Query query)
        {
            this.QueryId = query.Id;
            if (this.Fields != null)
            {
                foreach (var field in this.Fields)
                {
                    field.InheritIds(this);
                }
            }
            if (this.SortFields != null)
            {
                foreach (var sortField in this.SortFields)
                {
                    sortField.InheritIds(this);
                }
            }
            if (this.Filters != null)
            {
                foreach (var filter in this.Filters)
                {
                    filter.InheritIds(this);
                }
            }
        }
        protected override string XmlElementName
        {
            get
            {
                return "QueryInfoArea";
            }
        }
        public QueryInfoArea()
        {
            this.ParentQueryInfoAreaId = -1;
        }
        public int QueryId { get; set; }
        public int QueryInfoAreaId { get; set; }
        public int ParentQueryInfoAreaId { get; set; }
        public int TableId { get; set; }
        public string LinkType { get; set; }
        public bool IsOptional { get; set; }
        public int MaxRows { get; set; }
        public int LinkId { get; set; }
        public IEntityCollection<QueryField> Fields { get; set; }
        public IEntityCollection<QuerySortField> SortFields { get; set; }
        public IEntityCollection<QueryFilter> Filters { get; set; }
        protected override void ReadXmlElement(System.Xml.XmlReader reader)
        {
            switch (reader.Name)
            {
                case "QueryId":
                    if (reader.IsEmptyElement)
                    {
                        this.QueryId = 0;
                        reader.Read();
                    }
                    else
                    {
                        this.QueryId = reader.ReadElementContentAsInt();
                    }
                    break;
                case "QueryInfoAreaId":
                    if (reader.IsEmptyElement)
                    {
                        this.QueryInfoAreaId = 0;
                        reader.Read();
                    }
                    else
                    {
                        this.QueryInfoAreaId = reader.ReadElementContentAsInt();
                    }
                    break;
                case "ParentQueryInfoAreaId":
                    if (reader.IsEmptyElement)
                    {
                        this.ParentQueryInfoAreaId = 0;
                        reader.Read();
                    }
                    else
                    {
                        this.ParentQueryInfoAreaId = reader.ReadElementContentAsInt();
                    }
                    break;
                case "TableId":
                    if (reader.IsEmptyElement)
                    {
                        this.TableId = 0;
                        reader.Read();
                    }
                    else
                    {
                        this.TableId = reader.ReadElementContentAsInt();
                    }
                    break;
                case "LinkType":
                    if (reader.IsEmptyElement)
                    {
                        this.LinkType = string.Empty;
                        reader.Read();
                    }
                    else
                    {
                        this.LinkType = reader.ReadElementContentAsString();
                    }
                    break;
                case "IsOptional":
                    if (reader.IsEmptyElement)
                    {
                        this.IsOptional = false;
                        reader.Read();
                    }
                    else
                    {
                        this.IsOptional = reader.ReadElementContentAsBoolean();
                    }
                    break;
                case "MaxRows":
                    if (reader.IsEmptyElement)
                    {
                        this.MaxRows = 0;
                        reader.Read();
                    }
                    else
                    {
                        this.MaxRows = reader.ReadElementContentAsInt();
                    }
                    break;
                case "LinkId":
                    if (reader.IsEmptyElement)
                    {
                        this.LinkId = 0;
                        reader.Read();
                    }
                    else
                    {
                        this.LinkId = reader.ReadElementContentAsInt();
                    }
                    break;
                case "QueryFieldCollection":
                    if (this.Fields == null)
                    {
                        this.Fields = EntityCollection.Create<QueryField>();
                    }
                    EntityXmlTools.Read<QueryField>(reader, this.Fields);
                    break;
                case "QuerySortFieldCollection":
                    if (this.SortFields == null)
                    {
                        this.SortFields = EntityCollection.Create<QuerySortField>();
                    }
                    EntityXmlTools.Read<QuerySortField>(reader, this.SortFields);
                    break;
                case "QueryFilterCollection":
                    if (this.Filters == null)
                    {
                        this.Filters = EntityCollection.Create<QueryFilter>();
                    }
                    EntityXmlTools.Read<QueryFilter>(reader, this.Filters);
                    break;
                default:
                    base.ReadXmlElement(reader);
                    break;
            }
        }
        protected override void WriteXmlElements(System.Xml.XmlWriter writer)
        {
            base.WriteXmlElements(writer);
            writer.WriteStartElement("QueryId");
            writer.WriteValue(this.QueryId);
            writer.WriteEndElement();
            writer.WriteStartElement("QueryInfoAreaId");
            writer.WriteValue(this.QueryInfoAreaId);
            writer.WriteEndElement();
            writer.WriteStartElement("ParentQueryInfoAreaId");
            writer.WriteValue(this.ParentQueryInfoAreaId);
            writer.WriteEndElement();
            writer.WriteStartElement("TableId");
            writer.WriteValue(this.TableId);
            writer.WriteEndElement();
            if (this.LinkType != null)
            {
                writer.WriteStartElement("LinkType");
                writer.WriteValue(this.LinkType);
                writer.WriteEndElement();
            }
            writer.WriteStartElement("IsOptional");
            writer.WriteValue(this.IsOptional);
            writer.WriteEndElement();
            writer.WriteStartElement("MaxRows");
            writer.WriteValue(this.MaxRows);
            writer.WriteEndElement();
            writer.WriteStartElement("LinkId");
            writer.WriteValue(this.LinkId);
            writer.WriteEndElement();
            EntityXmlTools.Write<QueryField>(writer, this.Fields);
            EntityXmlTools.Write<QuerySortField>(writer, this.SortFields);
            EntityXmlTools.Write<QueryFilter>(writer, this.Filters);
        }
        protected override object CreateClone()
        {
            return new QueryInfoArea(this);
        }
        protected QueryInfoArea(QueryInfoArea obj)
        : base(obj)
        {
            if (obj == null)
            {
                throw new System.ArgumentNullException(nameof(obj));
            }
            this.QueryId = obj.QueryId;
            this.QueryInfoAreaId = obj.QueryInfoAreaId;
            this.ParentQueryInfoAreaId = obj.ParentQueryInfoAreaId;
            this.TableId = obj.TableId;
            this.LinkType = obj.LinkType;
            this.IsOptional = obj.IsOptional;
            this.MaxRows = obj.MaxRows;
            this.LinkId = obj.LinkId;
            if (obj.Fields != null)
            {
                this.Fields = (IEntityCollection<QueryField>)obj.Fields.Clone();
            }
            if (obj.SortFields != null)
            {
                this.SortFields = (IEntityCollection<QuerySortField>)obj.SortFields.Clone();
            }
            if (obj.Filters != null)
            {
                this.Filters = (IEntityCollection<QueryFilter>)obj.Filters.Clone();
            }
        }
    }
}
