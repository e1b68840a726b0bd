/*
 * Holds a JSON object or array as an insertion-ordered, string-keyed map that can be used through
 * C# dynamic, and reads and writes itself as JSON. ReadJson fills the map from an object's
 * properties, or from an array's items keyed "0", "1" and so on, and sets IsArray. WriteJson
 * writes the values back in order, as an array when IsArray is set. Dynamic member and index
 * access go straight to the map. TryConvert produces another type by serializing this object and
 * deserializing the text as that type.
 */
namespace update.Lib.Web.Json.Serialization {
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Dynamic;
    using Collections;

    [SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix", Justification = "This class represent a JSON object. To emphasis this we suffix it with object and not with dictionary.")]
    [TypeConverterAttribute(typeof(JsonObjectTypeConverter))]
    public class JsonObject : DynamicObject, IJsonSerializable, IJsonDeserializable, IEnumerable<KeyValuePair<string, object>> {
        /// <summary>
        /// Keeps insertion order, so output follows the order in which properties were set or read.
        /// Entries can be reached by string key or by int position.
        /// </summary>
        private readonly OrderedDictionary<string, object> _properties = new OrderedDictionary<string, object>();

        IEnumerator IEnumerable.GetEnumerator() {
            return _properties.GetEnumerator();
        }

        public IEnumerator<KeyValuePair<string, object>> GetEnumerator() {
            return _properties.GetEnumerator();
        }

        public object this[string key] {
            get { return _properties[key]; }
            set { _properties[key] = value; }
        }

        public object this[int index] {
            get { return _properties[index]; }
            set { _properties[index] = value; }
        }
        
        [SuppressMessage("Microsoft.Design", "CA1007:UseGenericsWhereAppropriate")]
        public bool TryGetValue(string key, out object value) {
            return _properties.TryGetValue(key, out value);
        }

        /// <summary>
        /// Walks or creates a nested JsonObject for every name except the last, then sets the value
        /// under the last name. For names a, b, c on an empty object, it creates a and a.b and sets
        /// a.b.c. An existing value on the path that is not a JsonObject fails the cast. names must
        /// hold at least one entry.
        /// </summary>
        public void Set(IList<string> names, object value) {
            var impl = this;
            for (var i = 0; i < names.Count - 1; i++) {
                var key = names[i];

                object obj;
                if (!impl.TryGetValue(key, out obj)) {
                    var newObj = new JsonObject();

                    impl[key] = newObj;
                    impl = newObj;
                }
                else {
                    impl = (JsonObject)obj;
                }
            }
            impl[names[names.Count - 1]] = value;
        }

        /// <summary>
        /// Gets or sets whether or not this <see cref="JsonObject"/> represents an array.
        /// </summary>
        public bool IsArray { get; set; }

        public void WriteJson(IJsonWriter writer) {
            var serializer = new JsonSerializer();
            // In array mode the keys are ignored; only the values are written, in order.
            if (IsArray) {
                writer.WriteArrayStart();
                foreach (var pair in _properties) {
                    serializer.Serialize(writer, pair.Value);
                }
                writer.WriteArrayEnd();
                return;
            }
            
            writer.WriteObjectStart();
            foreach (var pair in _properties) {
                writer.WritePropertyName(pair.Key);
                serializer.Serialize(writer, pair.Value);
            }
            writer.WriteObjectEnd();
        }

        public void ReadJson(IJsonReader reader) {
            // The reader must be on the opening token. Which opener it is sets IsArray and the end
            // token to expect.
            reader.Assert(JsonToken.ObjectStart, JsonToken.ArrayStart);
            IsArray = reader.Token == JsonToken.ArrayStart;
            var endTokenType = IsArray ? JsonToken.ArrayEnd : JsonToken.ObjectEnd;
            reader.Read();

            var deserializer = new JsonDeserializer();
            string name;
            if (IsArray) {
                var i = 0;
                while (!reader.EndOfJson) {
                    if (reader.Token == endTokenType) {
                        break;
                    }
                    var value = deserializer.Deserialize(reader, typeof(object));
                    
                    // Array items are stored under their index as a string key, so positional
                    // access returns them in order.
                    _properties.Add(i.ToString(), value);
                    i++;
                }
                // Idempotent.
                reader.Consume(endTokenType);
                return;
            }
            
            // The loop stops at the end token or at the end of input. The Consume after it then
            // asserts the end token, so input that runs out first throws JsonException.
            while (!reader.EndOfJson) {
                if (reader.Token == endTokenType) {
                    break;
                }
                reader.Assert(JsonToken.PropertyName);
                name = (string)reader.Value;

                reader.Read();
                // A repeated property name overwrites the earlier value rather than failing.
                _properties[name] = deserializer.Deserialize(reader, typeof(object));
            }
            // Idempotent.
            reader.Consume(endTokenType);
        }

        /// <summary>
        /// An int index reads by position, and an out-of-range position gives false instead of
        /// throwing. Any other index is cast to string, so an index of another type throws
        /// InvalidCastException.
        /// </summary>
        public override bool TryGetIndex(GetIndexBinder binder, object[] indexes, out object result) {
            var index = indexes[0];
            if (index is int) {
                try {
                {
                    result = _properties[(int) index];
                    return true;
                }
                }
                catch (ArgumentOutOfRangeException) {
                    result = null;
                    return false;
                }
            }

            return TryGetValue((string) index, out result);
        }

        /// <summary>
        /// A positional set can only replace an existing position; out of range gives false. String
        /// keys add or replace.
        /// </summary>
        public override bool TrySetIndex(SetIndexBinder binder, object[] indexes, object value) {
            var index = indexes[0];
            if (index is int) {
                try {
                {
                    _properties[(int) index] = value;
                    return true;
                }
                }
                catch (ArgumentOutOfRangeException) {
                    return false;
                }
            }
            _properties[(string) index] = value;
            return true;
        }

        /// <summary>
        /// Returning false for a missing name makes the dynamic binder raise its usual
        /// missing-member error.
        /// </summary>
        public override bool TryGetMember(GetMemberBinder binder, out object result) {
            var propertyName = binder.Name;
            if (!TryGetValue(propertyName, out result)) {
                return false;
            }
            return true;
        }

        public override bool TrySetMember(SetMemberBinder binder, object value) {
            var propertyName = binder.Name;
            _properties[propertyName] = value;
            return true;
        }

        /// <summary>
        /// Serialization happens outside the try, so its errors propagate. Only a JsonException
        /// while reading falls back to DynamicObject's default, which returns false.
        /// </summary>
        public override bool TryConvert(ConvertBinder binder, out object result) {
            var json = new JsonSerializer().Serialize(this);
            var deserializer = new JsonDeserializer();
            try {
                var jsonReader = new JsonReader(json);
                result = deserializer.Deserialize(jsonReader, binder.Type);
                return true;
            }
            catch (JsonException) {
                return base.TryConvert(binder, out result);
            }
        }
    }
}
