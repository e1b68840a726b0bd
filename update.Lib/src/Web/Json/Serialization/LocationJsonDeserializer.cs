/*
 * Reads a Location from a JSON object, taking lat and lng as doubles and skipping any other
 * property together with its whole value.
 */
namespace update.Lib.Web.Json.Serialization {
    using System;
    using Contracts.Geolocation;

    public class LocationJsonDeserializer : IJsonTypeDeserializer {
        public object ReadJson(IJsonDeserializationContext context, IJsonReader reader, Type type) {
            double? lat = null;
            double? lng = null;
            reader.Consume(JsonToken.ObjectStart);
            // The loop ends at the first token that is not a property name. Consume then requires
            // ObjectEnd, so anything else throws.
            while (reader.Token == JsonToken.PropertyName) {
                var name = reader.Value as string;
                reader.Read();
                switch (name) {
                    case "lat":
                        lat = (double)context.Deserialize(reader, typeof(double));
                        break;
                    case "lng":
                        lng = (double)context.Deserialize(reader, typeof(double));
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            reader.Consume(JsonToken.ObjectEnd);

            // Both coordinates are required: {"lat":1} alone returns Location.Zero.
            return lat == null || lng == null ? Location.Zero : new Location(lat.Value, lng.Value);
        }
    }
}
