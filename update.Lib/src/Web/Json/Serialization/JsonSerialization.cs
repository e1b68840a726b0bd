using System;
using System.Collections.Generic;
using System.Reflection.Emit;
using update.Lib.Collections;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Geolocation;

namespace update.Lib.Web.Json.Serialization
{
    /// <summary>
    /// Provides serialization functionality for JSON messages.
    /// </summary>
    public static class JsonSerialization
    {
        /// <summary>
        /// Cache of surrogates per type, filled lazily by GetTypeSurrogate and emptied only by
        /// ClearTypeSurrogates.
        /// </summary>
        private static readonly IDictionary<Type, ITypeSurrogate> _typeSurrogates = new LockedDictionary<Type, ITypeSurrogate>();
        /// <summary>
        /// Gets or sets an method that creates new type surrogates.
        /// </summary>
        /// <remarks>
        /// <para>
        /// If no special type surrogates are needed, this property can remain unset to force DataContractSerializer
        /// emulated type surrogates for all types.
        /// </para>
        /// <para>
        /// Type surrogates translate between application types and simpler types that can be easily mapped to
        /// JSON such as dynamic objects and lists.
        /// </para>
        /// </remarks>
        public static Func<Type, ITypeSurrogate> TypeSurrogateFactory { get; set; }

        /// <summary>
        /// TimeSpanJsonSerializer and ErrorUidSerializer also appear in the serializer table, so
        /// they act as both reader and writer for their types.
        /// </summary>
        private static readonly IDictionary<Type, IJsonTypeDeserializer> _deserializers = new LockedDictionary<Type, IJsonTypeDeserializer>()
        {
            { typeof(LanguageUid), new LanguageUidJsonDeserializer() },
            { typeof(Location), new LocationJsonDeserializer() },
            { typeof(TimeSpan), new TimeSpanJsonSerializer() },
            { typeof(ErrorUid), new ErrorUidSerializer() }    
        };

        /// <summary>
        /// Gets provider objects that create type deserializers.
        /// </summary>
        public static IDictionary<Type, IJsonTypeDeserializer> Deserializers
        {
            get
            {
                return _deserializers;
            }
        }

        /// <summary>
        /// Unlike the other tables this is a plain Dictionary, so entries should be registered
        /// before serialization starts on several threads.
        /// </summary>
        private static readonly Dictionary<Type, JsonInstanceCreatorFactory> _instanceCreatorFactories = new Dictionary<Type, JsonInstanceCreatorFactory>();

        /// <summary>
        /// Gets provider objects that create type instances.
        /// </summary>
        public static IDictionary<Type, JsonInstanceCreatorFactory> InstanceCreatorFactories
        {
            get
            {
                return _instanceCreatorFactories;
            }
        }

        /// <summary>
        /// Creates a type surrogate for the supplied type.
        /// </summary>
        /// <param name="type">
        /// The type for which to create a type surrogate.
        /// </param>
        /// <returns>
        /// An type surrogate for the supplied type.
        /// </returns>
        [NotNull]
        internal static ITypeSurrogate GetTypeSurrogate( [NotNull] Type type )
        {
            ITypeSurrogate surrogate;
            // Check then insert is not atomic: two threads can both miss and both create a
            // surrogate; the later write wins, and an earlier caller may keep using its own
            // instance.
            if ( !_typeSurrogates.TryGetValue( type, out surrogate ) )
            {           
                surrogate = CreateSurrogate( type );
                _typeSurrogates[type] = surrogate;
            }

            return surrogate;
        }

        /// <summary>
        /// Creates a new type surrogate for the supplied type.
        /// </summary>
        /// <param name="type">
        /// The type for which to create a type surrogate.
        /// </param>
        /// <returns>
        /// An type surrogate for the supplied type.
        /// </returns>
        [ NotNull ]
        private static ITypeSurrogate CreateSurrogate( [NotNull]Type type )
        {
            // The factory is read twice, so a concurrent change between the null check and the
            // call can send a null factory into the call below.
            if ( TypeSurrogateFactory == null )
            {
                // The default surrogate matches property names case-insensitively, unlike the
                // constructor overload taking only a type, which is case-sensitive.
                return new DynamicTypeSurrogate( type, caseSensitive: false );
            }

            // Whatever the factory returns is cached as is, including null, despite the NotNull
            // contract.
            return TypeSurrogateFactory( type );
        }

        /// <summary>
        /// Clears the JSON type surrogate cache.
        /// </summary>
        /// <remarks>
        /// <para>
        /// Call this method after changing serializer options to clear the internal type surrogate cache.
        /// </para>
        /// </remarks>
        public static void ClearTypeSurrogates()
        {
            // Surrogates already handed out keep working; only later lookups rebuild from the
            // current factory and options.
            _typeSurrogates.Clear();
        }

        /// <summary>
        /// Gets an JSON deserializer for the specified type.
        /// </summary>
        /// <param name="type">
        /// The type for which to get an JSON deserializer.
        /// </param>
        /// <param name="typeDeserializer">
        /// The JSON deserializer, if found.
        /// </param>
        /// <returns>
        /// True, if an deserializer for the supplied type was provided; otherwise, false.
        /// </returns>
        public static bool TryGetTypeDeserializer( Type type, out IJsonTypeDeserializer typeDeserializer )
        {            
            // An exact type match wins over a registration on the open generic definition, so a
            // closed type can override its generic family.
            if (_deserializers.TryGetValue(type, out typeDeserializer))
            {
                return true;
            }
            // Falls back to the open definition, e.g. List<int> finds an entry keyed on
            // typeof(List<>).
            if (type.IsGenericType && _deserializers.TryGetValue(type.GetGenericTypeDefinition(), out typeDeserializer))
            {
                return true;
            }
            return false;
        }
    }
}
