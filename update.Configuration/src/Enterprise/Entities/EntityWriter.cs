/*
 * Builds a tree of entity objects from a stream of start, value and end calls, then exposes it as
 * groups of root collections or writes it out as XML. _contextStack records what each WriteStart
 * call opened, so WriteEnd can pop it and dispatch to the matching end handler; _collectionStack
 * and _entityStack hold the objects under construction. Ending an entity adds it to the enclosing
 * collection or links it into the parent entity. Ending a collection adds it to the current group
 * or fills the parent entity's collection property. The nested EntityInfo caches compiled
 * accessors, adders and constructors per entity type.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Xml;
using update.Configuration.Entities;
using update.Configuration.Schema;
using update.Lib;
using update.Lib.Contracts.Annotations;
using update.Lib.Extensions;
using update.Lib.Reflection;

namespace @update.Configuration.Enterprise.Entities {
	internal sealed class EntityWriter : IEntityWriter {
		/// <summary>
		/// There is one instance per entity type, shared through the static _infos cache. It finds
		/// and fills properties of that type with compiled delegates that are built on first use.
		/// </summary>
		private class EntityInfo {
			private delegate void PropertyAdder(object instance, IEnumerable<EntityBase> values);

			private delegate object PropertyGetter(object instance);

			private delegate void PropertySetter(object instance, object value);

			/// <summary>
			/// Adders are keyed by element type and creators by the type to create, so every
			/// EntityInfo instance shares them.
			/// </summary>
			private static readonly IDictionary<Type, PropertyAdder> _adders = new Dictionary<Type, PropertyAdder>();
			private static readonly IDictionary<Type, Func<object>> _creators = new Dictionary<Type, Func<object>>();
			private static readonly IDictionary<Type, EntityInfo> _infos = new Dictionary<Type, EntityInfo>();
			/// <summary>
			/// Keyed by property name with ordinal comparison, so WriteValue keys must match the
			/// property name's case exactly.
			/// </summary>
			private readonly IDictionary<string, PropertyGetter> _getters;
			private readonly IDictionary<string, PropertySetter> _setters;
			private readonly Type _type;

			/// <summary>
			/// Created lazily under a lock on first lookup; each maps a type to the property found
			/// for it.
			/// </summary>
			private IDictionary<Type, PropertyInfo> _collectionProperties;
			private IDictionary<Type, PropertyInfo> _linkProperties;

			private EntityInfo(Type type) {
				_type = type;
				_setters = new Dictionary<string, PropertySetter>(StringComparer.Ordinal);
				_getters = new Dictionary<string, PropertyGetter>(StringComparer.Ordinal);
			}

			public static EntityInfo Get(Type type) {
				EntityInfo info;
				if(_infos.TryGetValue(type, out info))
					return info;
				lock(_infos)
					_infos[type] = info = new EntityInfo(type);
				return info;
			}


			#region Operations

			public EntityBase CreateInstance() {
				return (EntityBase)CreateInstance(_type);
			}

			/// <summary>
			/// Fetches or creates the instance's collection whose element type is entityType, then
			/// adds the values through a compiled adder cached per element type.
			/// </summary>
			public void SetCollectionProperty(EntityBase instance, Type entityType, IEnumerable<EntityBase> values) {
				object collection = GetCollection(instance, entityType);
				PropertyAdder adder;
				if(!_adders.TryGetValue(entityType, out adder))
					lock(_adders)
						_adders[entityType] = adder = BuildPropertyAdder(entityType);
				adder(collection, values);
			}

			/// <summary>
			/// Matches on the exact runtime type of value; Single throws if the entity type has no
			/// property of that type, or more than one.
			/// </summary>
			public void SetLinkProperty(EntityBase instance, EntityBase value) {
				var property = GetLinkProperty(value.GetType());
				SetProperty(instance, property.Name, value);
			}

			/// <summary>
			/// An unknown propertyName makes Type.GetProperty return null, and building the setter
			/// then fails with a NullReferenceException.
			/// </summary>
			public void SetProperty(object instance, string propertyName, object value) {
				PropertySetter setter;
				if(!_setters.TryGetValue(propertyName, out setter)) {
					PropertyInfo propertyInfo = _type.GetProperty(propertyName);
					lock(this)
						_setters[propertyName] = setter = BuildPropertySetter(_type, propertyInfo);
				}
				setter(instance, value);
			}

			#endregion.

			#region Implementation

			/// <summary>
			/// Compiles (collection, entities) =&gt;
			/// CollectionExtensions.AddRange&lt;T&gt;((ICollection&lt;T&gt;)collection,
			/// entities.Cast&lt;T&gt;()) with T = entityType, so a collection known only as object
			/// can be filled from base-typed entities.
			/// </summary>
			[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1"), SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "3"), SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0"), SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "2")]
			private static PropertyAdder BuildPropertyAdder(Type entityType) {
				var collectionParameter = Expression.Parameter(typeof(object), "collection");
				var entitiesParameter = Expression.Parameter(typeof(IEnumerable<EntityBase>), "entities");
				LambdaExpression adderExpression =
					Expression.Lambda<PropertyAdder>(
						Expression.Call(
							typeof(CollectionExtensions),
							"AddRange",
							new[] { entityType },
							Expression.Convert(collectionParameter, typeof(ICollection<>).MakeGenericType(entityType)),
							Expression.Call(typeof(Enumerable), "Cast", new[] { entityType }, entitiesParameter)),
						collectionParameter,
						entitiesParameter);
				return (PropertyAdder)adderExpression.Compile();
			}

			/// <summary>
			/// Compiles o =&gt; (object)((containingType)o).Property, which boxes value-type
			/// results.
			/// </summary>
			[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
			private static PropertyGetter BuildPropertyGetter(Type containingType, PropertyInfo propertyInfo) {
				ParameterExpression parameter = Expression.Parameter(typeof(object), "o");
				UnaryExpression castParameter = Expression.Convert(parameter, containingType);
				MethodInfo getMethod = propertyInfo.GetGetMethod();
				var propertyGet =
					Expression.Convert(Expression.Call(castParameter, getMethod), typeof(object));
				LambdaExpression getterExpression = Expression.Lambda(typeof(PropertyGetter), propertyGet, parameter);
				return (PropertyGetter)getterExpression.Compile();
			}

			/// <summary>
			/// Compiles (o, v) =&gt; ((containingType)o).Property = convert(v), and the conversion
			/// depends on the property type. bool goes through Convert.ToBoolean, so "true" or 1
			/// both set true. string calls v.ToString(), so a null value throws. Other value types
			/// use Convert.ChangeType, so a long 5 fills an int property as 5. Reference types use
			/// a plain cast, which accepts null.
			/// </summary>
			[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
			private static PropertySetter BuildPropertySetter(Type containingType, PropertyInfo propertyInfo) {
				ParameterExpression objectParameter = Expression.Parameter(typeof(object), "o");
				ParameterExpression valueParameter = Expression.Parameter(typeof(object), "v");
				Type propertyType = propertyInfo.PropertyType;
				Expression convertedValue;
				if(propertyType == typeof(bool)) {
					MethodInfo toBooleanMethod = typeof(Convert).GetMethod("ToBoolean", new[] { typeof(object) });
					convertedValue = Expression.Call(toBooleanMethod, valueParameter);
				} else if(propertyType == typeof(string)) {
					MethodInfo toStringMethod = typeof(object).GetMethod("ToString");
					convertedValue = Expression.Call(valueParameter, toStringMethod);
				} else if(propertyType.IsValueType) {
					convertedValue =
						Expression.Convert(
							Expression.Call(typeof(Convert), "ChangeType", Type.EmptyTypes, valueParameter, Expression.Constant(propertyType)),
							propertyType);
				} else
					convertedValue = Expression.Convert(valueParameter, propertyType);
				LambdaExpression setterExpression =
					Expression.Lambda(
						typeof(PropertySetter),
						Expression.Assign(
							Expression.Property(Expression.Convert(objectParameter, containingType), propertyInfo),
							convertedValue),
						objectParameter,
						valueParameter);
				return (PropertySetter)setterExpression.Compile();
			}

			/// <summary>
			/// Each constructor delegate comes from ReflectionTools.BuildInstanceCreator once per
			/// type and is reused from _creators after that.
			/// </summary>
			private static object CreateInstance(Type type) {
				Func<object> creator;
				if(!_creators.TryGetValue(type, out creator))
					lock(_creators)
						_creators[type] = creator = ReflectionTools.BuildInstanceCreator(type);
				return creator();
			}

			/// <summary>
			/// If the property is still null, a collection is created and stored on the instance so
			/// later calls add to the same one. An IEntityCollection&lt;T&gt; property, being an
			/// interface, gets EntityCollection.Create(entityType); any other property type is
			/// instantiated directly.
			/// </summary>
			private object GetCollection(EntityBase instance, Type entityType) {
				PropertyInfo getCollectionProperty = GetCollectionProperty(entityType);
				object collection = GetProperty(instance, getCollectionProperty.Name);
				if(collection == null)
					SetProperty(instance, getCollectionProperty.Name, collection =
					                                                      getCollectionProperty.PropertyType.IsGenericType
					                                                      && getCollectionProperty.PropertyType.GetGenericTypeDefinition() ==
					                                                         typeof(IEntityCollection<>)
						                                                      ? EntityCollection.Create(entityType)
						                                                      : CreateInstance(getCollectionProperty.PropertyType));
				return collection;
			}

			/// <summary>
			/// Picks the first public property whose type implements IList&lt;type&gt;. If several
			/// match, the first one reflection reports wins; if none match, an
			/// InvalidOperationException names both types. The result is cached per element type.
			/// </summary>
			[NotNull]
			[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
			private PropertyInfo GetCollectionProperty(Type type) {
				if(_collectionProperties == null)
					lock(this) {
						if(_collectionProperties == null)
							_collectionProperties = new Dictionary<Type, PropertyInfo>();
					}
				PropertyInfo property;
				if(!_collectionProperties.TryGetValue(type, out property)) {
					property =
					                _type
						                .GetProperties()
						                .Select(p => new { p, propertyType = p.PropertyType })
						                .Where(a =>
							                       a.propertyType
							                        .GetInterfaces()
							                        .Any(
								                        iface =>
								                        iface.IsGenericType && iface.GetGenericTypeDefinition() == typeof(IList<>)
								                        && iface.GetGenericArguments()[0] == type))
						                .Select(a => a.p).FirstOrDefault();
					if(property == null)
						throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, "No collection found for type '{0}' in entity type '{1}'", type, _type));
					_collectionProperties[type] = property;
				}
				return property;
			}

			[NotNull]
			[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
			private PropertyInfo GetLinkProperty(Type type) {
				if(_linkProperties == null)
					lock(this) {
						if(_linkProperties == null)
							_linkProperties = new Dictionary<Type, PropertyInfo>();
					}
				PropertyInfo property;
				if(_linkProperties.TryGetValue(type, out property))
					return property;
				property =
					_type.GetProperties().Single(p => p.PropertyType == type);
				_linkProperties[type] = property;
				return property;
			}

			/// <summary>
			/// Works like SetProperty: the getter is compiled on first use for each property name
			/// and kept in _getters.
			/// </summary>
			private object GetProperty(object instance, string propertyName) {
				PropertyGetter getter;
				if(!_getters.TryGetValue(propertyName, out getter)) {
					PropertyInfo propertyInfo = _type.GetProperty(propertyName);
					lock(this)
						_getters[propertyName] = getter = BuildPropertyGetter(_type, propertyInfo);
				}
				return getter(instance);
			}

			#endregion.
		}

		/// <summary>
		/// Appended to a collection's table name to form its XML element name, so a table User is
		/// written as UserCollection.
		/// </summary>
		private const string CollectionPostfix = "Collection";
		/// <summary>
		/// Each WriteStart pushes a context, and collections and entities are pushed with their
		/// context and popped when it ends.
		/// </summary>
		private readonly Stack<CollectionData> _collectionStack = new Stack<CollectionData>();
		private readonly Stack<EntityWriterContext> _contextStack = new Stack<EntityWriterContext>();
		private readonly Stack<EntityBase> _entityStack = new Stack<EntityBase>();
		/// <summary>
		/// _currentEntityInfo is set only together with CurrentEntity and describes its type.
		/// _currentGroupData is the group that receives root collections, and it is null after a
		/// named group ends.
		/// </summary>
		private EntityInfo _currentEntityInfo;
		private GroupData _currentGroupData;

		public EntityWriter() {
			Data = new List<GroupData>();
		}

		/// <summary>
		/// Valid only with exactly one group, so the root collections are unambiguous; zero or
		/// several groups throw.
		/// </summary>
		public IList<CollectionData> Collections {
			get {
				if(Data.Count != 1)
					throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, "Cannot access collections with {0} current groups.", Data.Count));
				return Data[0].Collections;
			}
		}

		public EntityBase CurrentEntity { get; private set; }

		[SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly")]
		public IList<GroupData> Data { get; private set; }

		/// <summary>
		/// Falls back to a new empty collection, so callers never receive null.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1004:GenericMethodsShouldProvideTypeParameter")]
		public IEntityCollection<T> GetRootCollectionOrEmpty<T>() where T : EntityBase, new() {
			IEntityCollection<T> collection = GetRootCollectionOrNull<T>();
			return collection ?? EntityCollection.Create<T>();
		}

		/// <summary>
		/// Returns null when there are no groups. With more than one group the Collections property
		/// throws, and two root collections whose Type equals typeof(T) make SingleOrDefault throw.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1004:GenericMethodsShouldProvideTypeParameter")]
		public IEntityCollection<T> GetRootCollectionOrNull<T>() where T : EntityBase, new() {
			if(Data.Count < 1)
				return null;
			CollectionData singleOrDefault = Collections.SingleOrDefault(coll => coll.Type == typeof(T));
			return singleOrDefault != null ? singleOrDefault.GetEntities<T>() : null;
		}

		/// <summary>
		/// A stack enumerates from the top, so the innermost context comes first, as in
		/// "Entity,Collection,Group", after the current entity if there is one.
		/// </summary>
		public override string ToString() {
			string stackString = string.Join(",", _contextStack);
			EntityBase currentEntity = CurrentEntity;
			return currentEntity == null ? stackString : string.Format(CultureInfo.InvariantCulture, "{0} {1}", currentEntity, stackString);
		}

		/// <summary>
		/// A named group becomes an element wrapping its collections. The implicit group has an
		/// empty name, so its collections are written directly at the current level.
		/// </summary>
		public void WriteDataToXml(XmlWriter xmlWriter) {
			if(xmlWriter == null)
				throw new ArgumentNullException("xmlWriter");
			foreach(GroupData groupData in Data) {
				if(!string.IsNullOrEmpty(groupData.Name))
					xmlWriter.WriteStartElement(groupData.Name);
				foreach(CollectionData collection in groupData.Collections) {
					xmlWriter.WriteStartElement(collection.TableName + CollectionPostfix);
					foreach(EntityBase entity in collection.Entities)
						entity.WriteXml(xmlWriter);
					xmlWriter.WriteEndElement();
				}
				if(!string.IsNullOrEmpty(groupData.Name))
					xmlWriter.WriteEndElement();
			}
		}

		/// <summary>
		/// The context is popped before its handler runs, so each handler's Peek sees the enclosing
		/// context. For example, WriteStartGroup(G), WriteStartCollection(T), WriteStartEntity(T),
		/// WriteValue, then three WriteEnd calls: they add the entity to the collection, the
		/// collection to G, and G to Data.
		/// </summary>
		public void WriteEnd() {
			if(_contextStack.Count == 0)
				throw new InvalidOperationException("WriteEnd() with no matching WriteStart*() call.");
			EntityWriterContext context = _contextStack.Pop();
			switch(context) {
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

		public void WriteStartCollection(string tableName) {
			if(tableName == null)
				throw new ArgumentNullException("tableName");
			// A collection may open at root, inside a group or inside an entity, but not directly
			// inside another collection.
			if(_contextStack.Count > 0 && _contextStack.Peek() == EntityWriterContext.Collection)
				throw new InvalidOperationException("Cannot add a collection to a collection.");

			_contextStack.Push(EntityWriterContext.Collection);
			_collectionStack.Push(new CollectionData(tableName));
			// A collection opened outside any group gets an implicit unnamed group, which is added
			// to Data at once instead of at WriteEnd. Later root collections reuse it while it
			// stays current.
			if(_currentGroupData == null) {
				_currentGroupData = new GroupData(string.Empty);
				Data.Add(_currentGroupData);
			}
		}

		public void WriteStartEntity(string tableName) {
			if(tableName == null)
				throw new ArgumentNullException("tableName");
			_contextStack.Push(EntityWriterContext.Entity);
			// The entity type comes from the table name through DatabaseSchema. The new entity
			// becomes current, so the following WriteValue calls fill it.
			var entity = EntityInfo.Get(DatabaseSchema.Instance.TryGetTypeByTableName(tableName)).CreateInstance();
			_entityStack.Push(entity);
			SetCurrentEntity(entity);
		}

		public void WriteStartGroup(string groupName) {
			if(groupName == null)
				throw new ArgumentNullException("groupName");
			// Allowed only at root. The group joins Data when its WriteEnd runs, not here.
			if(_contextStack.Count > 0)
				throw new InvalidOperationException("A group can only be started at root level");
			_contextStack.Push(EntityWriterContext.Group);
			_currentGroupData = new GroupData(groupName);
		}

		public void WriteValue([SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "object")] string key, object value) {
			if(key == null)
				throw new ArgumentNullException("key");
			if(_currentEntityInfo == null)
				throw new InvalidOperationException("WriteValue() must be called after WriteStartEntity().");
			_currentEntityInfo.SetProperty(CurrentEntity, key, value);
		}

		private void SetCurrentEntity([CanBeNull] EntityBase entity) {
			if(entity == null) {
				CurrentEntity = null;
				_currentEntityInfo = null;
				return;
			}
			CurrentEntity = entity;
			_currentEntityInfo = EntityInfo.Get(entity.GetType());
		}

		/// <summary>
		/// Runs after this collection's context has been popped, so Peek shows the parent context.
		/// A root collection with no parent context is added here to the implicit group that was
		/// created when it started.
		/// </summary>
		private void WriteEndCollection() {
			var collection = _collectionStack.Peek();
			switch(_contextStack.Count > 0 ? _contextStack.Peek() : EntityWriterContext.Undefined) {
				case EntityWriterContext.Group:
				case EntityWriterContext.Undefined:
					_currentGroupData.Collections.Add(collection);
					break;
				case EntityWriterContext.Entity: {
					// The collection's entities go into the parent entity's collection property
					// for the element type resolved from the table name, not into any group.
					Type type = DatabaseSchema.Instance.TryGetTypeByTableName(collection.TableName);
					EntityBase currentEntity = CurrentEntity;
					if(currentEntity != null) _currentEntityInfo.SetCollectionProperty(currentEntity, type, collection.Entities.Cast<EntityBase>());
					break;
				}
			}
			_collectionStack.Pop();
		}

		private void WriteEndEntity() {
			// An entity must be closed inside an open collection or entity. After the pop, Peek
			// needs that parent context and throws on an empty stack.
			Assumes.IsTrue(_entityStack.Count > 0 && _collectionStack.Count > 0);
			EntityBase entityBase = CurrentEntity;
			_entityStack.Pop();
			// The parent becomes current again before the finished entity is handed to it, so
			// SetLinkProperty below works on the parent.
			SetCurrentEntity(_entityStack.Count == 0 ? null : _entityStack.Peek());
			entityBase.OnPostRead();
			switch(_contextStack.Peek()) {
				case EntityWriterContext.Collection:
					_collectionStack.Peek().Entities.Add(entityBase);
					break;
				case EntityWriterContext.Entity:
					EntityBase currentEntity = CurrentEntity;
					if(currentEntity != null)
						_currentEntityInfo.SetLinkProperty(currentEntity, entityBase);
					break;
			}
		}

		private void WriteEndGroup() {
			// Clearing the group makes the next root collection start a fresh implicit group.
			Data.Add(_currentGroupData);
			_currentGroupData = null;
		}
	}
}
