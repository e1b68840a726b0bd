namespace update.Lib.Web.Json {
    using System;
    using System.Globalization;
    using System.IO;

    /// <summary>
    /// Token-level helpers over IJsonReader. Read and Consume methods check the current token and
    /// then advance; Expect advances first and then checks.
    /// </summary>
    public static class JsonReaderExtensions {
        /// <summary>
        /// Optimized for reading strings. The current token is expected to be a string and will be returned.
        /// Subsequent to the call, the reader has advanced to the following token.
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        public static string ReadString(this IJsonReader reader) {
            // Null is accepted as well and yields null through the as-cast.
            Assert(reader, JsonToken.String, JsonToken.Null);
            var value = reader.Value as string;
            reader.Read();
            return value;
        }

        /// <summary>
        /// Optimized for reading integers. The current token is expected to be a long or int and will
        /// be returned as a long instance.
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        public static long ReadInt64(this IJsonReader reader) {
            // Each numeric token is unboxed as its exact type. Unboxing a boxed int as long would
            // throw InvalidCastException, so Int is unboxed as int and then widened.
            long value;
            if (reader.Token == JsonToken.Long) {
                value = (long) reader.Value;
            }
            else if (reader.Token == JsonToken.Int) {
                value = (int) reader.Value;
            }
            else {
                throw new JsonException(
                    String.Format(CultureInfo.InvariantCulture,
                                  "Unexpected JSON token. Expected long or int but had {0}.",
                                  reader.Token));
            }

            // Advance only after the value has been taken from the current token.
            reader.Read();
            return value;
        }

        /// <summary>
        /// Reads the current value into a JSON string.
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        public static string ReadJson(this IJsonReader reader) {
            // Copies the current value, with all nested content, as compact text and leaves the
            // reader past it. It uses a default JsonWriter, so there is no indentation or camel
            // casing.
            using (var stringWriter = new StringWriter()) {
                var jsonWriter = new JsonWriter(stringWriter);
                reader.WriteTo(jsonWriter);
                return stringWriter.ToString();
            }
        }

        /// <summary>
        /// Asserts that the current token is of the expected and the moves to token.
        /// </summary>
        /// <param name="reader"></param>
        /// <param name="token"></param>
        /// <returns></returns>
        public static bool Consume(this IJsonReader reader, JsonToken token) {
            // Returns the result of Read, so false means the input ended after the consumed token.
            Assert(reader, token);
            return reader.Read();
        }

        public static bool Consume(this IJsonReader reader, params JsonToken[] tokens) {
            Assert(reader, tokens);
            return reader.Read();
        }

        /// <summary>
        /// Reads and asserts that the following token is the expected.
        /// </summary>
        /// <param name="reader"></param>
        /// <param name="token"></param>
        public static void Expect(this IJsonReader reader, JsonToken token) {
            // Unlike Consume, this reads first and then checks the new token. Running out of input
            // is reported with the expected token.
            if (!reader.Read()) {
                throw new JsonException(
                    String.Format(CultureInfo.InvariantCulture,
                                  "Unexpected end of JSON. Expected {0}.",
                                  token));
            }
            reader.Assert(token);
        }

        public static void Expect(this IJsonReader reader, params JsonToken[] tokens) {
            if (!reader.Read()) {
                throw new JsonException(
                    String.Format(CultureInfo.InvariantCulture,
                                  "Unexpected end of JSON. Expected {0}.",
                                  String.Join(",", tokens)));
            }
            reader.Assert(tokens);
        }

        /// <summary>
        /// Asserts that the current token is of the expected.
        /// </summary>
        /// <param name="reader"></param>
        /// <param name="token"></param>
        public static void Assert(this IJsonReader reader, JsonToken token) {
            if (reader.Token != token) {
                throw new JsonException(
                    String.Format(CultureInfo.InvariantCulture,
                                  "Unexpected JSON token. Expected {0} but had {1}.",
                                  token,
                                  reader.Token));
            }
        }

        public static void Assert(this IJsonReader reader, params JsonToken[] tokens) {
            // Passes when the current token is any one of the given tokens; an empty list always
            // throws.
            if (Array.IndexOf(tokens, reader.Token) < 0) {
                throw new JsonException(
                    String.Format(CultureInfo.InvariantCulture,
                                  "Unexpected JSON token. Expected one of {0}; but had {1}.",
                                  String.Join(",", tokens),
                                  reader.Token));
            }
        }

        /// <summary>
        /// When the current token is representing a JSON element that is either an array or object it will skip
        /// any tokens representing descendants of that element. When the current token is representing a property name, it will
        /// skip to the value of the property. When the current token is representing a value of a property or an item in an array,
        /// it will move to the next token (i.e. nothing is being skipped).
        /// </summary>
        /// <param name="reader"></param>
        public static void Skip(this IJsonReader reader) {
            // After Skip the reader stands on the token that follows the skipped element. End
            // tokens fall to the default case and throw, so call this only at the start of a value
            // or a property.
            switch (reader.Token) {
                case JsonToken.PropertyName:
                    // Move to the value of the property.
                    reader.Read();
                    // Recursion lets an object or array value be skipped whole.
                    Skip(reader);
                    break;
                case JsonToken.ArrayStart:
                    SkipArray(reader);
                    break;
                case JsonToken.ObjectStart:
                    SkipObject(reader);
                    break;
                case JsonToken.Int:
                case JsonToken.Long:
                case JsonToken.Double:
                case JsonToken.String:
                case JsonToken.Boolean:
                case JsonToken.Null:
                    // Just skip this token!
                    reader.Read();
                    break;
                default:
                    throw new JsonException(
                        String.Format(CultureInfo.InvariantCulture,
                                      "Unexpected JSON token {0}.",
                                      reader.Token));
            }
        }

        public static void WriteTo(this IJsonReader reader, IJsonWriter writer) {
            // A reader that has not been read yet is moved to its first token.
            if (reader.Token == JsonToken.Undefined) {
                reader.Read();
            }

            // Depth counts open arrays and objects. A scalar leaves it at zero, so exactly one
            // value is copied. Example: [1,[2]] goes 1, 2, 1, 0 and stops after the outer
            // ArrayEnd.
            var depth = 0;
            do {
                switch (reader.Token) {
                    case JsonToken.PropertyName:
                        writer.WritePropertyName((string) reader.Value);
                        reader.Read();
                        // The property's value is copied in a nested call, so this loop next sees
                        // another property name or the closing brace.
                        reader.WriteTo(writer);
                        break;
                    case JsonToken.ArrayStart:
                        writer.WriteArrayStart();
                        reader.Read();
                        depth++;
                        break;
                    case JsonToken.ObjectStart:
                        writer.WriteObjectStart();
                        reader.Read();
                        depth++;
                        break;
                    case JsonToken.Int:
                        writer.Write((int) reader.Value);
                        reader.Read();
                        break;
                    case JsonToken.Long:
                        writer.Write((long) reader.Value);
                        reader.Read();
                        break;
                    case JsonToken.Double:
                        writer.Write((double)reader.Value);
                        reader.Read();
                        break;
                    case JsonToken.String:
                        writer.Write((string) reader.Value);
                        reader.Read();
                        break;
                    case JsonToken.Boolean:
                        writer.Write((bool) reader.Value);
                        reader.Read();
                        break;
                    case JsonToken.Null:
                        // Null is passed as a null string, and the writer decides how to render
                        // it.
                        writer.Write((string) null);
                        reader.Read();
                        break;
                    case JsonToken.ObjectEnd:
                        writer.WriteObjectEnd();
                        reader.Read();
                        depth--;
                        break;
                    case JsonToken.ArrayEnd:
                        writer.WriteArrayEnd();
                        reader.Read();
                        depth--;
                        break;
                    default:
                        throw new JsonException(
                            String.Format(CultureInfo.InvariantCulture,
                                          "Unexpected JSON token {0}.",
                                          reader.Token));
                }
            } while (depth > 0);
        }

        public static void WriteTo(this IJsonReader reader, JsonTokenWriter writer) {
            // Same depth tracking as above, but each token is passed on with its raw value instead
            // of being mapped to typed writer calls.
            var level = 0;
            do {
                switch (reader.Token) {
                    case JsonToken.ObjectStart:
                    case JsonToken.ArrayStart:
                        writer.Write(reader.Token, reader.Value);
                        reader.Read();
                        level++;
                        break;
                    case JsonToken.PropertyName:
                        writer.Write(reader.Token, reader.Value);
                        reader.Read();
                        reader.WriteTo(writer);
                        break;
                    case JsonToken.ObjectEnd:
                    case JsonToken.ArrayEnd:
                        writer.Write(reader.Token, reader.Value);
                        reader.Read();
                        level--;
                        break;
                    default:
                        writer.Write(reader.Token, reader.Value);
                        reader.Read();
                        break;
                }
            } while (level > 0);
        }

        private static void SkipArray(this IJsonReader reader) {
            // Consume array start.
            reader.Consume(JsonToken.ArrayStart);

            // Each Skip removes one whole item, so the loop always stops on an item boundary.
            while (reader.Token != JsonToken.ArrayEnd) {
                reader.Skip();
            }
            // Consume array end.
            reader.Consume(JsonToken.ArrayEnd);
        }

        private static void SkipObject(this IJsonReader reader) {
            // Consume object start.
            reader.Consume(JsonToken.ObjectStart);

            // Skip on a property name removes both the name and its value.
            while (reader.Token != JsonToken.ObjectEnd) {
                reader.Skip();
            }
            // Consume object end.
            reader.Consume(JsonToken.ObjectEnd);
        }
    }
}
