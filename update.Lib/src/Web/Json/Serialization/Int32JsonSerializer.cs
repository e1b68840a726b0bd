using update.Lib.Contracts;

namespace update.Lib.Web.Json.Serialization {
    /// <summary>
    /// Provides an JSON serializer for <see cref="int"/> values. 
    /// </summary>
    internal class Int32JsonSerializer: IJsonTypeSerializer
    {
        /// <summary>
        /// Serializes an value as an JSON number.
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
            // The unboxing cast requires the boxed value to be exactly an int; a boxed long or
            // short would throw InvalidCastException, so this serializer must only be registered
            // for int.
            writer.Write( (int)value );
        }
    }
}
