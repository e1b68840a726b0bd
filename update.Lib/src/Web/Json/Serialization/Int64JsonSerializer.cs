using update.Lib.Contracts;

namespace update.Lib.Web.Json.Serialization
{
    /// <summary>
    /// Provides an JSON serializer for <see cref="long"/> values. 
    /// </summary>
    internal class Int64JsonSerializer: IJsonTypeSerializer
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
            // The unboxing cast requires the boxed value to be exactly a long; a boxed int would
            // throw InvalidCastException even though it fits, so registration must stay keyed on
            // long.
            writer.Write( (long)value );
        }
    }
}
