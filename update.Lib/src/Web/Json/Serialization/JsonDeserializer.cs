/*
 * Turns the token stream of an IJsonReader into CLR objects of a requested type. Deserialize is
 * the dispatcher: it prefers a registered type deserializer, then sends arrays, objects and scalar
 * tokens to their handlers, which call Deserialize again for every nested value. Object,
 * dictionary and array handling get a type surrogate from JsonSerialization that creates
 * instances, finds properties and finalizes results. When the target is object or a surrogate can
 * select subtypes, the whole object is buffered first so that a "__type" property can be read
 * ahead before the real read. The object, dictionary, array and scalar handlers advance the reader
 * past the value they read, and their callers' loops rely on that.
 */
#region Imports

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using update.Lib.Extensions;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Collections;
using System.Dynamic;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Web.Json;

#endregion

namespace update.Lib.Web.Json.Serialization
{
	/// <summary>
	/// Deserializes a graph of <see cref="JsonObject"/>s to a CLR object graph.
	/// </summary>
	/// <exception cref="JsonException"><see cref="JsonToken.ObjectStart"/> or <see cref="JsonToken.ArrayStart"/> was not the current token.</exception>
	public class JsonDeserializer : IJsonDeserializer, IJsonDeserializationContext
	{
		/// <summary>
		/// Deserializes an object.
		/// </summary>
		/// <returns>The JSON object.</returns>
		public object Deserialize( IJsonReader reader, Type type )
		{
			// A reader that has not started has no current token, so one Read positions it on the
			// first token before dispatch.
			if ( reader.Token == JsonToken.None ) reader.Read();
			IJsonTypeDeserializer deserializer;
			if ( TryGetTypeDeserializer( type, out deserializer ) ) return deserializer.ReadJson( this, reader, type );
			if ( reader.Token == JsonToken.ArrayStart ) return DeserializeArray( reader, type );
			if ( reader.Token == JsonToken.ObjectStart ) return DeserializeObject( reader, type );
			// Null counts as a scalar here and goes to DeserializeValue, which returns it
			// unchanged; property-name and end tokens fall through to the exception.
			if ( reader.Token == JsonToken.Int || reader.Token == JsonToken.Long || reader.Token == JsonToken.Double || reader.Token == JsonToken.String || reader.Token == JsonToken.Boolean || reader.Token == JsonToken.Null ) return DeserializeValue( reader, type );
			throw new JsonException( String.Format( CultureInfo.InvariantCulture, "Unexpected JSON token {0}.", reader.Token ) );
		}

		private object DeserializeObject( IJsonReader reader, Type type )
		{
			if ( reader.Token == JsonToken.Null ) return null;
			// Types implementing IJsonDeserializable read their own content from the reader.
			if ( typeof( IJsonDeserializable ).IsAssignableFrom( type ) ) return DeserializeDeserialzable( reader, type );

			IJsonTypeDeserializer deserializerType;
			if ( TryGetTypeDeserializer( type, out deserializerType ) ) return deserializerType.ReadJson( this, reader, type );

			if ( type.IsDictionary() ) return DeserializeObjectToDictionary( reader, type );

			var serializingObject = type == typeof( object );
			var surrogate = serializingObject ? null : GetTypeSurrogate( type );
			var selector = surrogate as ITypeSelector;
			// A null surrogate (object target) or a subtype-selecting surrogate means the concrete
			// type must come from the JSON itself.
			if ( surrogate == null || ( selector != null && selector.CanSelectType ) )
			{
				// Read ahead to check object type
				var buffer = new List<KeyValuePair<JsonToken, object>>();
				// The object is copied into a buffer because "__type" may follow other properties.
				// The buffered reader is rewound onto ObjectStart and replaces the original, which
				// has already moved past this object.
				reader.WriteTo( new JsonTokenWriter( buffer ) );
				var tokenReader = new JsonTokenReader( buffer );
				tokenReader.Read();
				surrogate = ResolveType( tokenReader, type );
				tokenReader.Reset();
				tokenReader.Read();
				reader = tokenReader;

				// For an object target, ResolveType never yields a surrogate, with or without
				// "__type", so such objects always become JsonObject instances.
				if ( surrogate == null && serializingObject )
				{
					// deserializing JsonObject
					return DeserializeDeserialzable( reader, typeof( JsonObject ) );
				}
			}

			// Also reached when a selecting type's JSON has no "__type" property, since the
			// read-ahead then sets the surrogate to null.
			if ( surrogate == null ) throw new NotSupportedException( String.Format( CultureInfo.InvariantCulture, "Failed to deserialize type '{0}'. The type may be an abstract class or an interface.", type.FullName ) );
			reader.Consume( JsonToken.ObjectStart );
			var instance = surrogate.CreateInstance();
			// A dynamic instance keeps unknown properties as indexer entries instead of dropping
			// them.
			dynamic dynamicInstance = instance as IDynamicMetaObjectProvider;
			while ( reader.Token == JsonToken.PropertyName )
			{
				var propertyName = reader.Value;
				var property = surrogate.FindProperty( propertyName );
				if ( property == null && dynamicInstance == null )
				{
					// skipping value of an unknown property
					reader.Skip();
				}
				else
				{
					if ( !reader.Read() ) throw new JsonException( String.Format( CultureInfo.InvariantCulture, "Unexpected end of JSON. Expected property value for property {0}.", propertyName ) );
					if ( property != null )
					{
						var propVal = Deserialize( reader, property.Type );
						// The value is read even without a setter so the reader still moves past
						// it.
						if ( property.HasSetter ) property.SetValue( ref instance, propVal );
					}
					else
					{
						// Unknown properties are read as object, so nested JSON objects in them
						// become JsonObject.
						dynamicInstance[ propertyName ] = Deserialize( reader, typeof( object ) );
					}
				}
			}
			reader.Consume( JsonToken.ObjectEnd );
			return instance;
		}

		private static bool TryGetTypeDeserializer( Type type, out IJsonTypeDeserializer typeDeserializer )
		{
			return JsonSerialization.TryGetTypeDeserializer( type, out typeDeserializer );
		}

		private static ITypeSurrogate ResolveType( IJsonReader reader, Type type )
		{
			reader.Consume( JsonToken.ObjectStart );
			while ( reader.Token == JsonToken.PropertyName )
			{
				// The "__type" match is ordinal and case-sensitive.
				if ( String.Compare( reader.Value as string, "__type", StringComparison.Ordinal ) == 0 )
				{
					// The first Read moves onto the type name and the second moves past it; the
					// caller rewinds the buffer anyway.
					reader.Read();
					type = ResolveType( type, reader.Value as string );
					reader.Read();
					return type == null ? null : GetTypeSurrogate( type );
				}
				reader.Skip();
			}
			return null;
		}

		private object DeserializeObjectToDictionary( IJsonReader reader, Type type )
		{
			// Dictionary<string,int> yields its two arguments directly; a non-generic subclass of
			// it has none and gets string and int from its IDictionary<,> interface instead.
			var genericArguments = type.GetGenericArguments();
			if ( genericArguments.Length != 2 )
			{
				var genericDictionary = type.GetInterfaces().Where( it => it.IsGenericType && it.GetGenericTypeDefinition() == typeof( IDictionary<,> ) ).FirstOrDefault() ;
				if ( genericDictionary != null )
				{
					genericArguments = genericDictionary.GetGenericArguments();
				}
				else if ( type.BaseType != null )
				{
					genericArguments = type.BaseType.GetGenericArguments();
				}
			}
			if ( genericArguments == null || genericArguments.Length != 2 ) throw new NotSupportedException( String.Format( CultureInfo.InvariantCulture, "Deserialization of dictionary type '{0}' is not supported.", type.FullName ) );
			// An interface such as IDictionary<string,int> is built as Dictionary<string,int>.
			if ( type.IsInterface ) type = typeof( Dictionary<,> ).MakeGenericType( genericArguments );
			var valueType = genericArguments[ 1 ];

			var surrogate = GetTypeSurrogate( type );
			var instance = (IDictionary)surrogate.CreateInstance();

			reader.Consume( JsonToken.ObjectStart );
			while ( reader.Token == JsonToken.PropertyName )
			{
				var key = reader.Value;
				if ( !reader.Read() ) throw new JsonException( String.Format( CultureInfo.InvariantCulture, "Unexpected end of JSON. Expected property value for property {0}.", key ) );
				var value = Deserialize( reader, valueType );
				// JSON keys are strings, so for Dictionary<int,string> the key "5" is converted to
				// 5 by ChangeType. A repeated key makes Add throw.
				instance.Add( genericArguments[ 0 ].IsInstanceOfType( key ) ? key : ChangeType( key, genericArguments[ 0 ] ), value );
			}
			reader.Consume( JsonToken.ObjectEnd );
			// The surrogate's FinalizeInstance result is returned, not the raw dictionary.
			return surrogate.FinalizeInstance( instance );
		}

		private static object DeserializeDeserialzable( IJsonReader reader, Type type )
		{
			var surrogate = GetTypeSurrogate( type );
			var instance = (IJsonDeserializable)surrogate.CreateInstance();
			instance.ReadJson( reader );
			return surrogate.FinalizeInstance( instance );
		}

		private object DeserializeArray( IJsonReader reader, Type type )
		{
			// Single-argument generic interfaces such as IEnumerable<int> or IList<int> are built
			// as List<int>.
			if ( type.IsInterface && type.IsGenericType && type.GetGenericArguments().Length == 1 ) type = typeof( List<> ).MakeGenericType( type.GetGenericArguments() );
			var surrogate = GetTypeSurrogate( type );
			var instance = surrogate.CreateInstance();
			// An object target yields List<object>, so its items are deserialized as object.
			if ( instance.GetType() == typeof( object ) ) instance = new List<object>();
			if ( typeof( IJsonDeserializable ).IsAssignableFrom( type ) ) return DeserializeDeserialzable( reader, type );

			var list = instance as IList;
			if ( list == null ) throw new NotSupportedException( String.Format( CultureInfo.InvariantCulture, "Deserialization of arrays is only supported for types implementing IList. '{0}' does not implement IList.", type.FullName ) );

			reader.Consume( JsonToken.ArrayStart );
			// The item type comes from the runtime list type: List<int> gives int.
			var listType = instance.GetType();
			if ( !listType.IsGenericType ) throw new NotSupportedException( String.Format( CultureInfo.InvariantCulture, "Deserialization of non-generic IList type '{0}' is not supported.", type.FullName ) );
			var genericArguments = listType.GetGenericArguments();
			if ( genericArguments.Length > 1 ) throw new NotSupportedException( String.Format( CultureInfo.InvariantCulture, "Deserialization of IList type '{0}' is not supported.", type.FullName ) );
			var itemType = genericArguments[ 0 ];
			while ( reader.Token != JsonToken.ArrayEnd ) list.Add( Deserialize( reader, itemType ) );
			reader.Consume( JsonToken.ArrayEnd );
			return surrogate.FinalizeInstance( instance );
		}

		[CanBeNull]
		private static Type ResolveType( [NotNull] Type type, string typeName )
		{
			if ( typeof( object ) == type ) return null;
			var selector = GetTypeSurrogate( type ) as ITypeSelector;
			if ( selector != null ) type = selector.SelectType( typeName ) ?? type;
			return type;
		}

		private static object DeserializeValue( IJsonReader reader, Type type )
		{
			var value = reader.Value;
			// Values already of the target type, null values and JsonObject targets pass through;
			// others are converted, such as a string for DateTime or a number for an enum.
			if ( value != null && !type.IsInstanceOfType( value ) && type != typeof( JsonObject ) ) value = ChangeType( value, type );
			reader.Read();
			return value;
		}

		[SuppressMessage( "Microsoft.Performance", "CA1800:DoNotCastUnnecessarily" )]
		private static object ChangeType( object value, Type type )
		{
			// DateTime and TimeSpan strings use JsonConvert's parsers; non-string values fall
			// through to the general conversion below.
			if ( type == typeof( DateTime ) )
			{
				var text = value as string;
				if ( text != null ) return JsonConvert.ToDateTime( text );
			}
			else if ( type == typeof( TimeSpan ) )
			{
				var text = value as string;
				if ( text != null ) return JsonConvert.ToTimeSpan( text );
			}

			if ( type.IsEnum ) return JsonConvert.ToEnum( type, value );
			// A TypeDescriptor converter is tried next, and Convert.ChangeType last; both use the
			// current culture, and Convert.ChangeType throws when the value cannot be converted.
			var converter = TypeDescriptor.GetConverter( type );
			if ( converter.CanConvertFrom( value.GetType() ) ) return converter.ConvertFrom( value );

			return Convert.ChangeType( value, type );
		}

		/// <summary>
		/// Surrogates come from JsonSerialization, shared with the rest of the serializer.
		/// </summary>
		private static ITypeSurrogate GetTypeSurrogate( Type type )
		{
			return JsonSerialization.GetTypeSurrogate( type );
		}
	}
}
