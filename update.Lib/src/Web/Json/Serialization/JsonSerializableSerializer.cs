using update.Lib.Contracts;

namespace update.Lib.Web.Json.Serialization
{
    /// <summary>
    /// Provides an JSON serializer for <see cref="IJsonSerializable"/> values. 
    /// </summary>
    internal class JsonSerializableSerializer: IJsonTypeSerializer
    {
        /// <summary>
        /// Serializes an value by letting it write its own JSON content.
        /// </summary>
        /// <param name="context">
        /// The JSON serialization context.
        /// </param>
        /// <param name="writer">
        /// The JSON writer.
        /// </param>
        /// <param name="value">
        /// The value to serialize to JSON.
        /// </param>
        public void WriteJson( IJsonSerializationContext context, IJsonWriter writer, object value )
        {
            ((IJsonSerializable)value).WriteJson( writer );
        }
    }
}
