/*
 * Reads a JSON object with "code" and "no" properties, in any order, into a LanguageUid; any other
 * property is skipped. A missing "no" stays 0 and a missing "code" stays (LanguageCode)(-1).
 */
#region Imports

using System;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using update.Lib.Contracts.Web.Json;
using update.Lib.Contracts;

#endregion

namespace update.Lib.Web.Json.Serialization
{
	/// <summary>
	/// Deserializes a <see cref="LanguageUid"/> from JSON.
	/// </summary>
	/// <exception cref="JsonException"><see cref="JsonToken.ObjectStart"/> was not the current token.</exception>
	internal class LanguageUidJsonDeserializer : IJsonTypeDeserializer
	{
		public object ReadJson( IJsonDeserializationContext context, IJsonReader reader, Type type )
		{
			int no = 0;
			LanguageCode code = (LanguageCode)( -1 );
			reader.Consume( JsonToken.ObjectStart );
			while ( reader.Token == JsonToken.PropertyName )
			{
				var name = reader.Value as string;
				// Moves from the property name onto its value before the name is dispatched.
				reader.Read();
				switch ( name )
				{
					case "code":
						// Nested values go back through the context, so enum conversion follows
						// the usual DeserializeValue path.
						code = (LanguageCode)context.Deserialize( reader, typeof( LanguageCode ) );
						break;
					case "no":
						no = (int)context.Deserialize( reader, typeof( int ) );
						break;
					default:
						reader.Skip();
						break;
				}
			}
			reader.Consume( JsonToken.ObjectEnd );
			return new LanguageUid( code, no );
		}
	}
}
