/*
 * Convenience overloads over IJsonSerializer and IJsonDeserializer that build a JsonReader or
 * JsonWriter around a string or TextReader and cast results to T. The generic Serialize overloads
 * pass typeof(T) as the declared type. The non-generic overloads pass null instead, which decides
 * whether ObjectJsonSerializer can compare the runtime type against a declared one.
 */
#region Imports

using System.Diagnostics.CodeAnalysis;
using System.IO;
using update.Lib.Contracts.Web.Json;

#endregion

namespace update.Lib.Web.Json.Serialization
{
	/// <summary>
	/// Provides extensions of <see cref="IJsonSerializer"/> and <see cref="IJsonDeserializer"/>.
	/// </summary>
	public static class JsonSerializerExtensions
	{
		/// <summary>
		/// Deserializes a JSON object from a <see cref="IJsonReader"/>.
		/// </summary>
		/// <typeparam name="T">The type of the JSON object.</typeparam>
		/// <returns>The JSON object.</returns>
		/// <exception cref="JsonException">JSON syntax error.</exception>
		[SuppressMessage( "Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "deserializer" )]
		public static T Deserialize<T>( this IJsonDeserializer deserializer, IJsonReader reader )
		{
			// The cast unboxes for value types, so a JSON null deserialized for a non-nullable
			// value type T throws NullReferenceException.
			return (T)deserializer.Deserialize( reader, typeof( T ) );
		}

		/// <summary>
		/// Deserializes a JSON object from a <see cref="string">string</see>.
		/// </summary>
		/// <typeparam name="T">The type of the JSON object.</typeparam>
		/// <returns>The JSON object.</returns>
		/// <exception cref="JsonException">JSON syntax error.</exception>
		[SuppressMessage( "Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "deserializer" )]
		public static T Deserialize<T>( this IJsonDeserializer deserializer, string json )
		{
			// The StringReader is disposed only after deserialization completes, since the
			// JsonReader built on it is used entirely inside the using block.
			using ( var stringReader = new StringReader( json ) )
			{
				return (T)deserializer.Deserialize( new JsonReader( stringReader ), typeof( T ) );
			}
		}

		/// <summary>
		/// Deserializes a JSON object from a <see cref="TextReader">text reader</see>.
		/// </summary>
		/// <typeparam name="T">The type of the JSON object.</typeparam>
		/// <returns>The JSON object.</returns>
		/// <exception cref="JsonException">JSON syntax error.</exception>
		[SuppressMessage( "Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "deserializer" )]
		public static T Deserialize<T>( this IJsonDeserializer deserializer, TextReader reader )
		{
			// The TextReader is not disposed here and stays owned by the caller.
			return (T)deserializer.Deserialize( new JsonReader( reader ), typeof( T ) );
		}

		/// <summary>
		/// Serializes an object into JSON.
		/// </summary>
		public static void Serialize( this IJsonSerializationContext serializer, object instance )
		{
			// Passes null as the declared type.
			serializer.Serialize( instance, null );
		}

		/// <summary>
		/// Serializes an object into JSON.
		/// </summary>
		/// <typeparam name="T">The type of the object to serialize. If the type is <see cref="IJsonSerializable"/>, it is serialized using <see cref="IJsonSerializable.WriteJson"/>.</typeparam>
		/// <param name="serializer">The serializer.</param>
		/// <param name="writer">The writer that writes the serialized object.</param>
		/// <param name="value">The object to serialize.</param>
		public static void Serialize<T>( this IJsonSerializer serializer, IJsonWriter writer, object value )
		{
			// typeof(T) becomes the declared type, so a value whose runtime type differs gets a
			// "__type" property when T's surrogate is a type selector.
			serializer.Serialize( writer, value, typeof( T ) );
		}

		/// <summary>
		/// Serializes an object into JSON.
		/// </summary>
		/// <param name="serializer">The serializer.</param>
		/// <param name="writer">The writer that writes the serialized object.</param>
		/// <param name="value">The object to serialize.</param>
		public static void Serialize( this IJsonSerializer serializer, IJsonWriter writer, object value )
		{
			// A null declared type is passed, so no declared base type constrains the output.
			serializer.Serialize( writer, value, null );
		}

		/// <summary>
		/// Serializes an object into JSON.
		/// </summary>
		/// <param name="value">The object to serialize.</param>
		/// <returns>The JSON representation of the object.</returns>
		public static string Serialize( this IJsonSerializer serializer, object value )
		{
			// The text is taken from the StringWriter after Serialize returns, so it holds
			// everything written for the value.
			using ( var stringWriter = new StringWriter() )
			{
				var writer = new JsonWriter( stringWriter );
				Serialize( serializer, writer, value );
				return stringWriter.ToString();
			}
		}

		/// <summary>
		/// Serializes an object into JSON.
		/// </summary>
		/// <typeparam name="T">The type of the object to serialize. If the type is <see cref="IJsonSerializable"/>, it is serialized using <see cref="IJsonSerializable.WriteJson"/>.</typeparam>
		/// <param name="value">The object to serialize.</param>
		/// <returns>The JSON representation of the object.</returns>
		public static string Serialize<T>( this IJsonSerializer serializer, object value )
		{
			// Same as the non-generic string overload, except that typeof(T) becomes the declared
			// type.
			var stringWriter = new StringWriter();
			var writer = new JsonWriter( stringWriter );
			Serialize<T>( serializer, writer, value );
			return stringWriter.ToString();
		}
	}
}
