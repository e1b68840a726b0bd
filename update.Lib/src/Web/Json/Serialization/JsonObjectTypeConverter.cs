namespace update.Lib.Web.Json.Serialization {
    using System;
    using System.ComponentModel;
    using System.Globalization;

    /// <summary>
    /// Converts by round-tripping through JSON text: the value is serialized, then deserialized as
    /// the destination type.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public class JsonObjectTypeConverter : TypeConverter {
        /// <summary>
        /// Returning false keeps TypeDescriptor from routing conversions into ConvertFrom.
        /// </summary>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) {
            // We want to avoid any convertion since this converter _knows_ everything about the conversion process.
            return false;
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) {
            // We cannot convert to JSON but we can convert to other types.
            return true;
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value) {
            return base.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) {
            // Null converts to null for every destination type.
            if (value == null) {
                return null;
            }

            var json = new JsonSerializer().Serialize(value);
            var deserializer = new JsonDeserializer();
            var jsonReader = new JsonReader(json);
            return deserializer.Deserialize(jsonReader, destinationType);
        }
    }
}
