using System;
using System.Collections;
using System.Collections.Generic;
using System.Dynamic;
using update.Lib.Contracts;

namespace update.Lib.Web.Json.Serialization
{
    /// <summary>
    /// Provides functionality for serializing managed objects to JSON.
    /// </summary>
    public class JsonSerializer : IJsonSerializer
    {
        /// <summary>
        /// Initializes new <see cref="JsonSerializer"/> instances.
        /// </summary>
        public JsonSerializer()
        {
            // Camel casing is on by default; callers must turn it off explicitly.
            CamelCasePropertiesNames = true;
        }

        private static volatile Dictionary<Type, IJsonTypeSerializer> _serializers;

        /// <summary>
        /// Gets a dictionary of type serializers.
        /// </summary>
        public static IDictionary<Type, IJsonTypeSerializer> Serializers
        {
            get
            {
                // Double-checked lazy initialization: the volatile field makes the fully built
                // dictionary visible to other threads before any reader sees it non-null.
                if (_serializers == null)
                {
                    // Locking on a Type object is visible to any code in the process, so other
                    // code that locks on it shares this lock.
                    lock (typeof(JsonSerializer))
                    {
                        if (_serializers == null)
                        {
                            // The dictionary is filled completely before publication, so readers
                            // never see a partial table, but it is a plain Dictionary and writes
                            // through Serializers are not synchronized with concurrent reads.
                            var serializers = new Dictionary<Type, IJsonTypeSerializer>();
                            // The object entry is the final fallback of FindTypeSerializer and
                            // must not be removed, or its last lookup throws KeyNotFoundException.
                            serializers.Add(typeof(object), new ObjectJsonSerializer());
                            serializers.Add(typeof(byte[]), new Base64JsonSerializer());
                            serializers.Add(typeof (string), new StringJsonSerializer());
                            serializers.Add(typeof (Enum), new EnumJsonSerializer());
                            serializers.Add(typeof (IDynamicMetaObjectProvider), new DynamicObjectJsonSerializer());
                            serializers.Add(typeof (IDictionary), new DictionaryJsonSerializer());
                            serializers.Add(typeof (IEnumerable), new EnumerableJsonSerializer());
                            serializers.Add(typeof (IJsonSerializable), new JsonSerializableSerializer());
                            serializers.Add(typeof (long), new Int64JsonSerializer());
                            serializers.Add(typeof (int), new Int32JsonSerializer());
                            serializers.Add(typeof (short), new Int16JsonSerializer());
                            serializers.Add(typeof (DateTime), new DateTimeJsonSerializer());
                            serializers.Add(typeof (DateTimeOffset), new DateTimeOffsetJsonSerializer());
                            serializers.Add(typeof (Guid), new GuidJsonSerializer());
                            serializers.Add(typeof (TimeSpan), new TimeSpanJsonSerializer());
                            serializers.Add(typeof (ErrorUid), new ErrorUidSerializer());
                            // float and double share one writer, so a float is handed to a writer
                            // also used for doubles.
                            serializers.Add(typeof (float), new DoubleJsonSerializer());
                            serializers.Add(typeof (double), new DoubleJsonSerializer());
                            serializers.Add(typeof (bool), new BooleanJsonSerializer());
                            _serializers = serializers;
                        }
                    }
                }
                return _serializers;
            }
        }

        /// <summary>
        /// Gets or sets an value determining whether JSON name formatting is camel casing.
        /// </summary>
        public bool CamelCasePropertiesNames { get; set; }

        /// <summary>
        /// Serializes an managed object to JSON content.
        /// </summary>
        /// <param name="writer">
        /// The JSON writer used to write the JSON content.
        /// </param>
        /// <param name="value">
        /// The value to serialize.
        /// </param>
        /// <param name="declaredType">
        /// The type of the value to serialize as declared in a method call.
        /// </param>
        public void Serialize( IJsonWriter writer, object value, Type declaredType )
        {
            if ( value == null )
            {
                writer.WriteNull();
                return;
            }

            var runtimeType = value.GetType();
            // When no declared type is given, the runtime type stands in, so the context never
            // carries a null declared type for a non-null value.
            declaredType = declaredType ?? runtimeType;

            // The writer is chosen by the runtime type, not the declared one; the declared type
            // only travels in the context.
            IJsonTypeSerializer typeSerializer = FindTypeSerializer( runtimeType );
            
            var serializationContext = new JsonSerializationContext( this, writer, declaredType );

            typeSerializer.WriteJson( serializationContext, writer, value );
        }

        /// <summary>
        /// Finds an type serializer responsible for serializing instances of the specified type.
        /// </summary>
        /// <param name="type">
        /// The type for which to find an type serializer.
        /// </param>
        /// <returns>
        /// An type serializer instance.
        /// </returns>
        private static IJsonTypeSerializer FindTypeSerializer( Type type )
        {
            IDictionary<Type, IJsonTypeSerializer> serializers = Serializers;
            IJsonTypeSerializer typeSerializer;
            // Exact registrations win first, so registering a concrete type overrides every
            // category rule below.
            if ( serializers.TryGetValue( type, out typeSerializer ) )
            {
                return typeSerializer;
            }

            // Order matters: a class that is both IJsonSerializable and IEnumerable writes itself,
            // and a dictionary is caught before the general enumerable rule, since every
            // IDictionary is also IEnumerable.
            if ( type.IsEnum )
            {
                type = typeof ( Enum );
            }
            else if ( typeof(IJsonSerializable).IsAssignableFrom(type) )
            {
                type = typeof(IJsonSerializable);
            }
            else if ( typeof(IDynamicMetaObjectProvider).IsAssignableFrom(type) )
            {
                type = typeof(IDynamicMetaObjectProvider);
            }
            else if ( typeof(IDictionary).IsAssignableFrom(type) )
            {
                type = typeof(IDictionary);
            }
            else if ( typeof(IEnumerable).IsAssignableFrom(type) )
            {
                // string implements IEnumerable but is matched by the exact lookup above, so it
                // never reaches this branch.
                type = typeof(IEnumerable);
            }
            else if ( type.IsClass )
            {
                // Registered base classes are checked before interfaces, so a base class entry
                // beats an interface entry.
                typeSerializer = FindBaseTypeSerializer( type );
                if ( typeSerializer != null )
                {
                    return typeSerializer;
                }

                // Interfaces come back in no guaranteed order, so when several are registered the
                // chosen one is not defined.
                foreach ( Type baseType in type.GetInterfaces() )
                {
                    if ( serializers.TryGetValue( baseType, out typeSerializer ) )
                    {
                        return typeSerializer;
                    }
                }

                type = typeof(object);
            }

            if ( serializers.TryGetValue( type, out typeSerializer ) )
            {
                return typeSerializer;
            }

            // Reached when the mapped category key was removed from the table; falls back to the
            // object writer.
            return serializers[typeof(object)];
        }

        private static IJsonTypeSerializer FindBaseTypeSerializer( Type type )
        {
            IDictionary<Type, IJsonTypeSerializer> serializers = Serializers;
            // The walk stops before object, so the object entry is never returned here and the
            // caller can still try interfaces first.
            for ( Type baseType = type.BaseType; baseType != typeof(object); baseType = baseType.BaseType )
            {
                IJsonTypeSerializer typeSerializer;
                if ( serializers.TryGetValue( baseType, out typeSerializer ) )
                {
                    return typeSerializer;
                }
            }

            return null;
        }

        /// <summary>
        /// Encapsulates a JSON serialization context.
        /// </summary>
        private class JsonSerializationContext: IJsonSerializationContext
        {
            private readonly JsonSerializer _serializer;
            private readonly IJsonWriter _writer;
            private readonly Type _declaredType;

            /// <summary>
            /// Initializes new <see cref="JsonSerializationContext"/> instances.
            /// </summary>
            /// <param name="serializer">
            /// The serializer.
            /// </param>
            /// <param name="writer">
            /// The JSON writer.
            /// </param>
            /// <param name="declaredType">
            /// The declared type.
            /// </param>
            public JsonSerializationContext( JsonSerializer serializer, IJsonWriter writer, Type declaredType )
            {
                // A context is created per Serialize call and binds one writer and declared type;
                // nested values reuse the same serializer and writer.
                _serializer = serializer;
                _writer = writer;
                _declaredType = declaredType;
            }

            /// <summary>
            /// Gets an value determining whether properties names are camel-cased.
            /// </summary>
            public bool CamelCasePropertiesNames
            {
                get
                {
                    return _serializer.CamelCasePropertiesNames;
                }
            }

            /// <summary>
            /// Serializes the supplied object to JSON.
            /// </summary>
            /// <param name="instance">
            /// The object to serialize.
            /// </param>
            /// <param name="declaredType">
            /// The type of the object to serialize as declared in a method call.
            /// </param>
            public void Serialize( object instance, Type declaredType )
            {
                // Nested values go through the full Serialize path, so nulls and writer selection
                // work the same at every depth.
                _serializer.Serialize( _writer, instance, declaredType );
            }

            /// <summary>
            /// Gets the type of the object to serialize as declared in a method call.
            /// </summary>
            public Type DeclaredType
            {
                get
                {
                    return _declaredType;
                }
            }
        }
    }
}
