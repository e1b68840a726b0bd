// Stand-in for the provider model of WCF Data Services (System.Data.Services.Providers), whose Mono build throws
// NotImplementedException from every member: the resource types, properties, sets and association sets a custom
// provider describes its model with, the two provider interfaces, and the methods that stand for property reads in the
// expressions handed to a query provider. Only the members update.Crm.WebServices' OData service uses.
namespace System.Data.Services.Providers
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;

    public enum ResourceTypeKind
    {
        EntityType,
        ComplexType,
        Primitive
    }

    [Flags]
    public enum ResourcePropertyKind
    {
        Primitive = 1,
        Key = 2,
        ComplexType = 4,
        ResourceReference = 8,
        ResourceSetReference = 16,
        ETag = 32
    }

    /// <summary>
    /// An entity, complex or primitive type of the model; the primitive types are the Edm types of the CLR types.
    /// </summary>
    public class ResourceType
    {
        private static readonly Dictionary<Type, string> _edmNames = new Dictionary<Type, string>
        {
            { typeof(string), "String" }, { typeof(bool), "Boolean" }, { typeof(byte), "Byte" }, { typeof(short), "Int16" },
            { typeof(int), "Int32" }, { typeof(long), "Int64" }, { typeof(float), "Single" }, { typeof(double), "Double" },
            { typeof(decimal), "Decimal" }, { typeof(DateTime), "DateTime" }, { typeof(Guid), "Guid" }, { typeof(byte[]), "Binary" }
        };
        private static readonly Dictionary<Type, ResourceType> _primitives = new Dictionary<Type, ResourceType>();
        private readonly List<ResourceProperty> _properties = new List<ResourceProperty>();
        private bool _isReadOnly;

        public ResourceType(Type instanceType, ResourceTypeKind resourceTypeKind, ResourceType baseType, string namespaceName, string name, bool isAbstract)
        {
            InstanceType = instanceType;
            ResourceTypeKind = resourceTypeKind;
            BaseType = baseType;
            Namespace = namespaceName;
            Name = name;
            IsAbstract = isAbstract;
            CanReflectOnInstanceType = true;
        }

        public Type InstanceType { get; private set; }

        public ResourceTypeKind ResourceTypeKind { get; private set; }

        public ResourceType BaseType { get; private set; }

        public string Namespace { get; private set; }

        public string Name { get; private set; }

        public string FullName
        {
            get { return string.IsNullOrEmpty(Namespace) ? Name : Namespace + "." + Name; }
        }

        public bool IsAbstract { get; private set; }

        public bool CanReflectOnInstanceType { get; set; }

        public object CustomState { get; set; }

        /// <summary>
        /// Only the properties added to this type are listed; in WCF Data Services, Properties also
        /// holds those inherited from BaseType.
        /// </summary>
        public ReadOnlyCollection<ResourceProperty> Properties
        {
            get { return _properties.AsReadOnly(); }
        }

        public ReadOnlyCollection<ResourceProperty> KeyProperties
        {
            // Key properties of a base type are not found either, since only this type's own list
            // is searched.
            get { return _properties.Where(p => (p.Kind & ResourcePropertyKind.Key) != 0).ToList().AsReadOnly(); }
        }

        public void AddProperty(ResourceProperty property)
        {
            if (_isReadOnly)
                throw new InvalidOperationException(string.Format("The resource type '{0}' is read-only.", FullName));
            if (_properties.Any(p => p.Name == property.Name))
                throw new InvalidOperationException(string.Format("The resource type '{0}' already has a property '{1}'.", FullName, property.Name));
            _properties.Add(property);
        }

        public void SetReadOnly()
        {
            _isReadOnly = true;
        }

        public static ResourceType GetPrimitiveResourceType(Type type)
        {
            string name;
            // Types outside the table give null, including nullable ones such as int?, which WCF
            // Data Services maps to the same Edm type as the underlying type.
            if (!_edmNames.TryGetValue(type, out name))
                return null;
            lock (_primitives)
            {
                ResourceType primitive;
                if (!_primitives.TryGetValue(type, out primitive))
                    _primitives[type] = primitive = new ResourceType(type, ResourceTypeKind.Primitive, null, "Edm", name, false);
                return primitive;
            }
        }
    }

    /// <summary>
    /// A property of a resource type: a primitive value, the key, or a reference to one or many entities.
    /// </summary>
    public class ResourceProperty
    {
        public ResourceProperty(string name, ResourcePropertyKind kind, ResourceType propertyResourceType)
        {
            Name = name;
            Kind = kind;
            ResourceType = propertyResourceType;
            CanReflectOnInstanceTypeProperty = true;
        }

        public string Name { get; private set; }

        public ResourcePropertyKind Kind { get; private set; }

        public ResourceType ResourceType { get; private set; }

        public bool CanReflectOnInstanceTypeProperty { get; set; }

        public object CustomState { get; set; }
    }

    /// <summary>
    /// An entity set: the entities of one entity type, addressed by the set's name.
    /// </summary>
    public class ResourceSet
    {
        public ResourceSet(string name, ResourceType elementType)
        {
            Name = name;
            ResourceType = elementType;
        }

        public string Name { get; private set; }

        public ResourceType ResourceType { get; private set; }

        public object CustomState { get; set; }

        public bool IsReadOnly { get; private set; }

        public void SetReadOnly()
        {
            IsReadOnly = true;
        }
    }

    public sealed class ResourceAssociationSetEnd
    {
        public ResourceAssociationSetEnd(ResourceSet resourceSet, ResourceType resourceType, ResourceProperty resourceProperty)
        {
            ResourceSet = resourceSet;
            ResourceType = resourceType;
            ResourceProperty = resourceProperty;
        }

        public ResourceSet ResourceSet { get; private set; }

        public ResourceType ResourceType { get; private set; }

        public ResourceProperty ResourceProperty { get; private set; }
    }

    public sealed class ResourceAssociationSet
    {
        public ResourceAssociationSet(string name, ResourceAssociationSetEnd end1, ResourceAssociationSetEnd end2)
        {
            Name = name;
            End1 = end1;
            End2 = end2;
        }

        public string Name { get; private set; }

        public ResourceAssociationSetEnd End1 { get; private set; }

        public ResourceAssociationSetEnd End2 { get; private set; }
    }

    public class ServiceOperation
    {
        public string Name { get; set; }
    }

    public interface IDataServiceMetadataProvider
    {
        string ContainerNamespace { get; }

        string ContainerName { get; }

        IEnumerable<ResourceSet> ResourceSets { get; }

        IEnumerable<ResourceType> Types { get; }

        IEnumerable<ServiceOperation> ServiceOperations { get; }

        bool TryResolveResourceSet(string name, out ResourceSet resourceSet);

        ResourceAssociationSet GetResourceAssociationSet(ResourceSet resourceSet, ResourceType resourceType, ResourceProperty resourceProperty);

        bool TryResolveResourceType(string name, out ResourceType resourceType);

        IEnumerable<ResourceType> GetDerivedTypes(ResourceType resourceType);

        bool HasDerivedTypes(ResourceType resourceType);

        bool TryResolveServiceOperation(string name, out ServiceOperation serviceOperation);
    }

    public interface IDataServiceQueryProvider
    {
        object CurrentDataSource { get; set; }

        bool IsNullPropagationRequired { get; }

        IQueryable GetQueryRootForResourceSet(ResourceSet resourceSet);

        ResourceType GetResourceType(object target);

        object GetPropertyValue(object target, ResourceProperty resourceProperty);

        object GetOpenPropertyValue(object target, string propertyName);

        IEnumerable<KeyValuePair<string, object>> GetOpenPropertyValues(object target);

        object InvokeServiceOperation(ServiceOperation serviceOperation, object[] parameters);
    }

    /// <summary>
    /// The methods that stand for property reads, conversions and type tests in the expressions the data service hands to a
    /// query provider; the provider replaces them, so they are never run.
    /// </summary>
    public static class DataServiceProviderMethods
    {
        public static object GetValue(object value, ResourceProperty property)
        {
            throw new NotSupportedException("DataServiceProviderMethods.GetValue stands for a property read that the query provider translates.");
        }

        public static IEnumerable<T> GetSequenceValue<T>(object value, ResourceProperty property)
        {
            throw new NotSupportedException("DataServiceProviderMethods.GetSequenceValue stands for a property read that the query provider translates.");
        }

        public static object Convert(object value, ResourceType type)
        {
            throw new NotSupportedException("DataServiceProviderMethods.Convert stands for a conversion that the query provider translates.");
        }

        public static bool TypeIs(object value, ResourceType type)
        {
            throw new NotSupportedException("DataServiceProviderMethods.TypeIs stands for a type test that the query provider translates.");
        }
    }
}
