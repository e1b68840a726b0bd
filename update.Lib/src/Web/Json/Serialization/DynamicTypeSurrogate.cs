using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.Xml.Serialization;
using update.Lib.Contracts;
using update.Lib.Contracts.Web.Json;
using update.Lib.Extensions;
using update.Lib.Reflection;

namespace update.Lib.Web.Json.Serialization
{
    /// <summary>
    /// Represents an type surrogate for unknown types.
    /// </summary>
    public class DynamicTypeSurrogate: ITypeSurrogate, ITypeSelector
    {
        /// <summary>
        /// Encapsulates a function used to convert between representations
        /// because the instance of a surrogate type cannot be cast to its
        /// logical type.
        /// </summary>
        /// <param name="o">The instance to cast.</param>
        /// <returns>The cast instance.</returns>
        private delegate object FinalizeObjectFunc( object o );

        private readonly Type _type;
        private readonly FinalizeObjectFunc _finalizer;
        private readonly IDictionary<string, IPropertySurrogate> _properties;
        private readonly bool _caseSensitive;
        private Func<object> _instantiator;

        /// <summary>
        /// Both maps are filled together in CheckTypes; names compare ordinally, so type name
        /// lookups are case-sensitive even when property names are not.
        /// </summary>
        private readonly IDictionary<string, Type> _derivedTypes = new Dictionary<string, Type>( StringComparer.Ordinal );
        private readonly IDictionary<Type, string> _derivedTypeNames = new Dictionary<Type, string>();

        /// <summary>
        /// Gets an value determining whether property names are case sensitive.
        /// </summary>
        public bool CaseSensitive
        {
            get
            {
                return _caseSensitive;
            }
        }

        /// <summary>
        /// Initializes new <see cref="DynamicTypeSurrogate"/> instances.
        /// </summary>
        /// <param name="type">
        /// The type for which to create a type surrogate.
        /// </param>
        public DynamicTypeSurrogate( Type type )
            : this( type, true )
        {
        }

        /// <summary>
        /// Initializes new <see cref="DynamicTypeSurrogate"/> instances.
        /// </summary>
        /// <param name="type">
        /// The type for which to create a type surrogate.
        /// </param>
        /// <param name="caseSensitive">
        /// An value determining whether property names are case sensitive.
        /// </param>
        public DynamicTypeSurrogate( Type type, bool caseSensitive )
        {
            if ( type == null )
            {
                throw new ArgumentNullException( "type" );
            }

            _type = type;
            _caseSensitive = caseSensitive;

            // The comparer follows caseSensitive, so in insensitive mode two members differing
            // only by case make Add throw ArgumentException.
            _properties = new Dictionary<string, IPropertySurrogate>( _caseSensitive ? StringComparer.Ordinal : StringComparer.OrdinalIgnoreCase );
            // Abstract types and interfaces get no members; they can only redirect to derived
            // types.
            if ( !_type.IsAbstract && !_type.IsInterface )
            {
                foreach ( PropertyInfo propertyInfo in _type.GetProperties( BindingFlags.Public | BindingFlags.Instance ) )
                {
                    // Indexers are skipped since they need arguments; members marked with
                    // VolatileAttribute are excluded from the JSON mapping.
                    if ( propertyInfo.GetIndexParameters().Length == 0 &&
                        (propertyInfo.GetCustomAttributes(typeof(VolatileAttribute), false).Length == 0) )
                    {
                        _properties.Add( propertyInfo.Name, new PropertySurrogate( propertyInfo ) );
                    }
                }
                // Public instance fields share the name table with properties, so a field and
                // property with the same name make Add throw.
                foreach ( FieldInfo fieldInfo in _type.GetFields().Where( f => !f.IsLiteral && !f.IsStatic ) )
                {
                    _properties.Add( fieldInfo.Name, new FieldSurrogate( fieldInfo ) );
                }
            }

            _finalizer = CreateFinalizer( _type );

            // The set only guards against cycles along the current path; each derived type is
            // still walked wherever it is reachable.
            CheckTypes( _type, new HashSet<Type>() );
        }

        private static readonly Type[] _noParameters = new Type[0];

        private void CheckTypes( Type type, ISet<Type> foundTypes )
        {
            // A type already on the current path closes a cycle of known type attributes, so
            // recursion stops instead of overflowing the stack.
            if ( !foundTypes.Add( type ) )
            {
                return;
            }

            foreach ( var derivedType in GetDerivedTypes( type ) )
            {
                // Descendants are registered before their parent, and repeated keys overwrite, so
                // with clashing names the last one walked wins.
                CheckTypes( derivedType.Value, foundTypes );
                _derivedTypeNames[derivedType.Value] = derivedType.Key;
                _derivedTypes[derivedType.Key] = derivedType.Value;
            }

            // Removing the type on the way back lets it be reached again through another branch;
            // only cycles are cut.
            foundTypes.Remove( type );
        }

        private static IEnumerable<KeyValuePair<string, Type>> GetDerivedTypes( Type type )
        {
            // Only attributes declared directly on each type are read; inherited attributes come
            // in only through the recursion.
            var dcTypes = (KnownTypeAttribute[])type.GetCustomAttributes( typeof ( KnownTypeAttribute ), false );
            foreach ( KnownTypeAttribute knownTypeAttribute in dcTypes )
            {
                yield return new KeyValuePair<string, Type>( knownTypeAttribute.Type.Name, knownTypeAttribute.Type );
            }
            var sTypes = (ServiceKnownTypeAttribute[])type.GetCustomAttributes( typeof ( ServiceKnownTypeAttribute ), false );
            foreach ( ServiceKnownTypeAttribute knownTypeAttribute in sTypes )
            {
                yield return new KeyValuePair<string, Type>( knownTypeAttribute.Type.Name, knownTypeAttribute.Type );
            }
            var xTypes = (JsonTypeAttribute[])type.GetCustomAttributes( typeof ( JsonTypeAttribute ), false );
            foreach ( JsonTypeAttribute jsonTypeAttribute in xTypes )
            {
                // An alias replaces the short type name; without one, two derived types with the
                // same Name in different namespaces clash.
                yield return new KeyValuePair<string, Type>( jsonTypeAttribute.AliasName ?? jsonTypeAttribute.Type.Name, jsonTypeAttribute.Type );
            }
        }

        /// <summary>
        /// Creates an new instance of the type surrogate's type.
        /// </summary>
        /// <returns>
        /// An new instance of the type surrogate's type.
        /// </returns>
        public object CreateInstance()
        {
            // The instantiator is built on first use and not locked; concurrent first calls may
            // each build one, which is harmless.
            if ( _instantiator == null )
            {
                _instantiator = CreateInstantiator( _type );
            }
            // A null instantiator is not cached as a failure, so every call on an abstract type
            // retries the build before throwing.
            if ( _instantiator == null )
            {
                throw new InvalidOperationException( "Cannot create instances of abstract types or interfaces." );
            }
            return _instantiator();
        }

        /// <summary>
        /// Finalizes the supplied instance.
        /// </summary>
        /// <param name="instance">
        /// The instance.
        /// </param>
        /// <returns>
        /// The finalized instance.
        /// </returns>
        public object FinalizeInstance( object instance )
        {
            if ( _finalizer == null )
            {
                return instance;
            }
            return _finalizer( instance );
        }

        /// <summary>
        /// Gets an collection of properties known to the type surrogate.
        /// </summary>
        public IEnumerable<IPropertySurrogate> Properties
        {
            get
            {
                return _properties.Values;
            }
        }

        /// <summary>
        /// Finds the property representative for the member of have the specified name.
        /// </summary>
        /// <param name="name">
        /// The name of the property.
        /// </param>
        /// <returns>
        /// An IPropertySurrogate instance representing the property.
        /// </returns>
        public IPropertySurrogate FindProperty( object name )
        {
            // Non-string names, such as numeric keys, never match a member.
            var propertyName = name as string;
            if ( propertyName == null )
            {
                return null;
            }
            IPropertySurrogate property;
            _properties.TryGetValue(propertyName, out property );
            return property;
        }

        /// <summary>
        /// Gets an value determining whether the type selector can select the final type.
        /// </summary>
        public bool CanSelectType
        {
            get
            {
                // True only when some reachable type declared known or alias types.
                return _derivedTypes.Count > 0;
            }
        }

        /// <summary>
        /// Selects the final type from the supplied type name.
        /// </summary>
        /// <param name="typeName">
        /// The type name from which to select the final type.
        /// </param>
        /// <returns>
        /// The selected type.
        /// </returns>
        /// <remarks>
        /// The type can return the supplied type name to not re-direct to any other type.
        /// </remarks>
        public Type SelectType( string typeName )
        {
            Type selectedType;
            // Unknown names fall back to the surrogate's own type instead of failing.
            if ( !_derivedTypes.TryGetValue( typeName, out selectedType ) )
            {
                return _type;
            }
            return selectedType;
        }

        /// <summary>
        /// Selects the name from the supplied type.
        /// </summary>
        /// <param name="type">
        /// The type from which to select the name.
        /// </param>
        /// <returns>
        /// The selected type name.
        /// </returns>
        /// <remarks>
        /// The type can return the type name of the supplied type to not re-direct to any other type name.
        /// </remarks>
        public string SelectTypeName( Type type )
        {
            string selectedTypeName;
            // Types not listed as derived map to the short Name of the surrogate's type, not to
            // their own name.
            if ( !_derivedTypeNames.TryGetValue( type, out selectedTypeName ) )
            {
                return _type.Name;
            }
            return selectedTypeName;
        }


        #region Instantiation

        /// <summary>
        /// Creates an delegate for creating an new instance of the supplied type.
        /// </summary>
        /// <param name="type">
        /// The type for which to create an instantiator.
        /// </param>
        /// <returns>
        /// An delegate for creating an new instance of the supplied type.
        /// </returns>
        private static Func<object> CreateInstantiator( Type type )
        {
            // Arrays cannot grow while reading, so elements go into a List and FinalizeInstance
            // turns it into an array.
            if ( type.IsArray )
            {
                // For array types, create a list.
                type = typeof ( List<> ).MakeGenericType( type.GetElementType() );
            }
            JsonInstanceCreatorFactory instanceCreatorFactory;
            if ( JsonSerialization.InstanceCreatorFactories.TryGetValue( type, out instanceCreatorFactory ) )
            {
                // A factory registered for the exact type wins over one for its generic
                // definition.
                return instanceCreatorFactory( type );
            }
            if ( type.IsGenericType && JsonSerialization.InstanceCreatorFactories.TryGetValue( type.GetGenericTypeDefinition(), out instanceCreatorFactory ) )
            {
                return instanceCreatorFactory( type );
            }
            // Used when no factory matches; for abstract types or interfaces it is expected to
            // yield null, which CreateInstance reports.
            return ReflectionTools.BuildInstanceCreator( type );
        }

        /// <summary>
        /// Creates an function that finalizes the instance created by the instantiation function.
        /// </summary>
        /// <param name="type">
        /// The type for with the finalizer is created.
        /// </param>
        /// <returns>
        /// An function that finalizes the instance created by the instantiation function; or <see langword="null"/> if
        /// no finalization is needed.
        /// </returns>
        private static FinalizeObjectFunc CreateFinalizer( Type type )
        {
            // Only array types need converting; other instances are returned unchanged.
            if ( !type.IsArray )
            {
                return null;
            }
            type = typeof ( List<> ).MakeGenericType( type.GetElementType() );
            MethodInfo toArrayMethod = type.GetMethod( "ToArray", _noParameters );
            // The method is attached to the List type with visibility checks skipped, so it can
            // call ToArray on any element type.
            var finalizingMethod = new DynamicMethod( "DynamicToArray", type, new[] { typeof ( object ) }, type, true );
            ILGenerator gen = finalizingMethod.GetILGenerator();
            // The object argument is used as the list reference without a type check, so only
            // lists made by CreateInstantiator for this type may be passed.
            gen.Emit( OpCodes.Ldarg_0 );
            gen.Emit( OpCodes.Call, toArrayMethod );
            gen.Emit( OpCodes.Ret );
            return (FinalizeObjectFunc)finalizingMethod.CreateDelegate( typeof ( FinalizeObjectFunc ) );
        }
        #endregion

        #region Property Surrogate

        /// <summary>
        /// Represents a managed property.
        /// </summary>
        private class PropertySurrogate: MemberSurrogateBase, IPropertySurrogate
        {
            private PropertyInfo PropertyInfo { get; set; }

            /// <summary>
            /// Initializes new <see cref="PropertySurrogate"/> instances.
            /// </summary>
            /// <param name="propertyInfo">
            /// The managed property for which to create an accessor.
            /// </param>
            public PropertySurrogate( PropertyInfo propertyInfo )
                : base( propertyInfo )
            {
                if ( propertyInfo == null )
                {
                    throw new ArgumentNullException( "propertyInfo" );
                }

                PropertyInfo = propertyInfo;

                // Any public setter makes SetValue work, while HasSetter also requires CanWrite.
                if ( propertyInfo.GetSetMethod() != null )
                {
                    Setter = propertyInfo.CreateByRefSetter();
                }
                if ( propertyInfo.GetGetMethod() != null )
                {
                    Getter = propertyInfo.CreateGetter();
                }
            }

            /// <summary>
            /// Gets the name of the represented member.
            /// </summary>
            public string Name
            {
                get
                {
                    return PropertyInfo.Name;
                }
            }
            /// <summary>
            /// Gets the type of the represented member.
            /// </summary>
            public Type Type
            {
                get
                {
                    return PropertyInfo.PropertyType;
                }
            }
            /// <summary>
            /// Gets an value determining whether the represented member can set its value.
            /// </summary>
            public bool HasSetter
            {
                get
                {
                    // GetSetMethod(true) also finds non-public setters, so a property with a
                    // private setter reports false here.
                    return PropertyInfo.CanWrite && PropertyInfo.GetSetMethod( true ).IsPublic;
                }
            }

            private ByRefSetPropertyAction Setter { get; set; }
            private GetPropertyAction Getter { get; set; }

            /// <summary>
            /// Sets the value using the managed property.
            /// </summary>
            /// <param name="instance">
            /// The instance for which to set the property value.
            /// </param>
            /// <param name="value">
            /// The value to set.
            /// </param>
            public void SetValue( ref object instance, object value )
            {
                if ( Setter == null )
                {
                    throw new InvalidOperationException(
                        String.Format( CultureInfo.InvariantCulture, "Failed to set value! Property '{0}' has no setter.", this ) );
                }

                // The value can be empty for properties that are just
                // leaving backing null fields empty unless the value
                // type is not nullable.

                if ( Type.IsValueType && value == null )
                {
                    return;
                }

                // The instance is passed by reference so that setting a member on a boxed struct
                // can replace the caller's box.
                Setter( ref instance, value );
            }

            /// <summary>
            /// Gets the value using the managed property.
            /// </summary>
            /// <param name="instance">
            /// The instance from which to get the property value.
            /// </param>
            /// <returns>
            /// The value using the managed property.
            /// </returns>
            public override object GetValue( object instance )
            {
                // Throws NullReferenceException for a property without a public getter, since no
                // getter was built.
                return Getter( instance );
            }

            public override string ToString()
            {
                return String.Format( "{0}", PropertyInfo );
            }
        }
        #endregion

        #region Field Surrogate

        /// <summary>
        /// Represents a managed field.
        /// </summary>
        private class FieldSurrogate: MemberSurrogateBase, IPropertySurrogate
        {
            private FieldInfo FieldInfo { get; set; }

            /// <summary>
            /// Initializes new <see cref="FieldSurrogate"/> instances.
            /// </summary>
            /// <param name="fieldInfo">
            /// The managed field for which to create an accessor.
            /// </param>
            public FieldSurrogate( FieldInfo fieldInfo )
                : base( fieldInfo )
            {
                if ( fieldInfo == null )
                {
                    throw new ArgumentNullException( "fieldInfo" );
                }

                FieldInfo = fieldInfo;

                // Readonly fields get no setter, so SetValue throws for them and HasSetter
                // reports false.
                if ( !fieldInfo.IsInitOnly )
                {
                    Setter = fieldInfo.CreateByRefSetter();
                }
                Getter = fieldInfo.CreateGetter();
            }

            /// <summary>
            /// Gets the name of the represented member.
            /// </summary>
            public string Name
            {
                get
                {
                    return FieldInfo.Name;
                }
            }
            /// <summary>
            /// Gets the type of the represented member.
            /// </summary>
            public Type Type
            {
                get
                {
                    return FieldInfo.FieldType;
                }
            }
            /// <summary>
            /// Gets an value determining whether the represented member can set its value.
            /// </summary>
            public bool HasSetter
            {
                get
                {
                    return !FieldInfo.IsInitOnly;
                }
            }

            private ByRefSetPropertyAction Setter { get; set; }
            private GetPropertyAction Getter { get; set; }

            /// <summary>
            /// Sets the value using the managed field.
            /// </summary>
            /// <param name="instance">
            /// The instance for which to set the field value.
            /// </param>
            /// <param name="value">
            /// The value to set.
            /// </param>
            public void SetValue( ref object instance, object value )
            {
                if ( Setter == null )
                {
                    throw new InvalidOperationException( string.Format( CultureInfo.InvariantCulture, "Failed to set value! Field '{0}' has no setter.", this ) );
                }

                // The value can be empty for properties that are just
                // leaving backing null fields empty unless the value
                // type is not nullable.

                if ( Type.IsValueType && value == null )
                {
                    return;
                }
                
                Setter( ref instance, value );
            }

            /// <summary>
            /// Gets the value using the managed field.
            /// </summary>
            /// <param name="instance">
            /// The instance from which to get the field value.
            /// </param>
            /// <returns>
            /// The value using the managed field.
            /// </returns>
            public override object GetValue( object instance )
            {
                return Getter( instance );
            }

            public override string ToString()
            {
                return String.Format( CultureInfo.InvariantCulture, "{0}", FieldInfo );
            }
        }
        #endregion
    }
}
