/*
 * Writes any value as a JSON string of its ToString text; a null value throws
 * NullReferenceException.
 */
#region Imports

using System;
using update.Lib.Extensions;
using System.Diagnostics.CodeAnalysis;
using update.Lib.Contracts.Web.Json;

#endregion

namespace update.Lib.Web.Json.Serialization
{
	/// <summary>
	/// Serializes an object to a JSON <see cref="String"/>.
	/// </summary>
	public class StringJsonSerializer : IJsonTypeSerializer
	{
		public void WriteJson( IJsonSerializationContext context, IJsonWriter writer, object value )
		{
			writer.Write( value.ToString() );
		}
	}
}
