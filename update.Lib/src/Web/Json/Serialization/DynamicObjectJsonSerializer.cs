/*
 * Writes an object as a JSON object from its type surrogate's properties, then adds any
 * string-keyed pairs the object enumerates. When the runtime type differs from the declared type,
 * and the declared type's surrogate is an ITypeSelector, a "__type" property naming the runtime
 * type is written first. A reader can then choose the concrete type.
 */
namespace update.Lib.Web.Json.Serialization {
    using System;
    using System.Collections.Generic;
    using Extensions;

    internal class DynamicObjectJsonSerializer : IJsonTypeSerializer {
        public void WriteJson(IJsonSerializationContext context, IJsonWriter writer, object value) {
            writer.WriteObjectStart();
            var type = value.GetType();
            var typeSurrogate = JsonSerialization.GetTypeSurrogate(type);

            if (context.DeclaredType != type) {
                var typeSelector = JsonSerialization.GetTypeSurrogate(context.DeclaredType) as ITypeSelector;
                if (typeSelector != null) {
                    writer.WritePropertyName("__type");
                    writer.Write(typeSelector.SelectTypeName(type));
                }
            }

            foreach (var propertySurrogate in typeSurrogate.Properties) {
                object propertyValue;
                // TryGetValue returns false when a member suppresses default values and currently
                // holds its default. Such a member is left out completely, name included.
                if (!propertySurrogate.TryGetValue(value, out propertyValue)) {
                    continue;
                }

                // Value-typed properties are serialized with a null declared type and
                // reference-typed ones with the property type. A nested object whose runtime type
                // differs can then get its own __type.
                var propertyType = propertySurrogate.Type;
                var propertyName = propertySurrogate.Name;

                if (context.CamelCasePropertiesNames) {
                    propertyName = propertyName.ToCamelCase();
                }

                // Write name of property.
                writer.WritePropertyName(propertyName);

                // Write value of property.
                context.Serialize(propertyValue, propertyType.IsValueType ? null : propertyType);
            }

            var dictionary = value as IEnumerable<KeyValuePair<string, object>>;
            if (dictionary != null) {
                foreach (var entry in dictionary) {
                    var key = entry.Key;
                    if (context.CamelCasePropertiesNames) {
                        key = key.ToCamelCase();
                    }
                    writer.WritePropertyName(key);
                    context.Serialize(entry.Value);
                }
            }

            writer.WriteObjectEnd();
        }
    }
}
