/*
 * Writes an object as a JSON object whose properties are those of its surrogate. When the runtime
 * type differs from the declared type and the declared type's surrogate is an ITypeSelector, a
 * "__type" property is written first. This is the property that JsonDeserializer reads to choose
 * the concrete type.
 */
#region Imports

using System;
using System.Diagnostics.CodeAnalysis;
using System.Dynamic;
using update.Lib.Contracts.Web.Json;
using update.Lib.Extensions;

#endregion

namespace update.Lib.Web.Json.Serialization
{
	/// <summary>
	/// Serializes an object into JSON text.
	/// </summary>
	public class ObjectJsonSerializer : IJsonTypeSerializer
	{
		public void WriteJson( IJsonSerializationContext context, IJsonWriter writer, object value )
		{
			writer.WriteObjectStart();
			var type = value.GetType();
			var surrogate = JsonSerialization.GetTypeSurrogate( type );
			if ( context.DeclaredType != type )
			{
				var selector = JsonSerialization.GetTypeSurrogate( context.DeclaredType ) as ITypeSelector;
				if ( selector != null )
				{
					writer.WritePropertyName( "__type" );
					writer.Write( selector.SelectTypeName( type ) );
				}
			}
			foreach ( var property in surrogate.Properties )
			{
				object propertyValue;
				// Properties whose TryGetValue fails are omitted entirely rather than written as
				// null.
				if ( property.TryGetValue( value, out propertyValue ) )
				{
					var propertyType = property.Type;
					var propertyName = property.Name;
					if ( context.CamelCasePropertiesNames ) propertyName = propertyName.ToCamelCase();
					writer.WritePropertyName( propertyName );
					// Value-type properties get a null declared type, while reference-type
					// properties pass their declared type so a subclass value can receive its own
					// "__type".
					context.Serialize( propertyValue, propertyType.IsValueType ? null : propertyType );
				}
			}
			writer.WriteObjectEnd();
		}
	}
}
