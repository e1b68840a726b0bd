/*
 * Turns a JSON request body into one channel request for the endpoint named by the URL. Parse
 * resolves the endpoint through the factory, moves the reader onto its first token and builds a
 * request whose parameters come from a positional array or a named object. JsonParserTools.ReadAs
 * picks a converter by target type: arrays element by element, enums, value types and strings
 * through UrlEncodingTools.ChangeType, and everything else through one shared JsonDeserializer.
 * The scalar converters call Read after their token, so each parsing loop sees the next value
 * without stepping the reader itself.
 */
namespace update.Web.Base.Channels.Parsers {
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Globalization;
	using System.IO;
	using System.Linq;
	using Contracts.Channels;
	using Lib.ComponentModel;
	using Lib.Contracts.Annotations;
	using Lib.Extensions;
	using Lib.Web.Json;
	using Lib.Web.Json.Serialization;

	internal class JsonRequestParser {
		private readonly IChannelEndpointFactory _endpointFactory;

		/// <summary>
		/// The factory is taken from the application container at construction, so
		/// Application.Current must already be set when a parser is created.
		/// </summary>
		public JsonRequestParser() {
			_endpointFactory = Application.Current.Get<IChannelEndpointFactory>();
		}

		[NotNull]
		public ChannelRequests Parse(Uri url, Stream inputStream) {
			var requests = new ChannelRequests();
			// The endpoint comes from the URL alone; the body supplies only its parameters.
			string endpointName = UrlRequestParser.UrlToEndpoint(url);
			IChannelEndpoint endpoint = _endpointFactory.CreateEndpoint(endpointName);

			using(StreamReader reader = new StreamReader(inputStream)) {
				JsonReader jsonReader = new JsonReader(reader);

				// A fresh reader may not have read a token yet; advancing here lets
				// ParseParameters branch on the first token.
				if(jsonReader.Token == JsonToken.None) {
					jsonReader.Read();
				}

				// A body yields exactly one request, so the returned collection always holds a
				// single item.
				ChannelRequest request = ParseItem(jsonReader, endpoint);
				requests.Items.Add(request);
			}

			return requests;
		}

		private static ChannelRequest ParseItem(IJsonReader reader, IChannelEndpoint endpoint) {
			return new ChannelRequest {
				Endpoint = endpoint,
				EndpointName = endpoint.Name,
				Parameters = ParseParameters(reader, endpoint)
			};
		}

		private static IDictionary<string, object> ParseParameters(IJsonReader reader, IChannelEndpoint endpoint) {
			// A JSON array binds values by position; any other first token is handled as a
			// named-property object.
			if(reader.Token == JsonToken.StartArray) {
				return ParseParametersArray(reader, endpoint);
			} else {
				return ParseParametersObject(reader, endpoint);
			}
		}

		private static IDictionary<string, object> ParseParametersObject(IJsonReader reader, IChannelEndpoint endpoint) {
			var parameters = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
			// Counts the endpoint parameters left after the leading built-in ones, e.g. [built-in,
			// filter] gives 1.
			int count = endpoint.Parameters.SkipWhile(ChannelEndpoint.IsBuiltInParameter).Count();

			// With a single client parameter of a composite type, the whole body is that
			// parameter: {"name":"x"} becomes the filter object itself rather than a property
			// named name.
			if(count == 1) {
				IChannelParameterInfo parameterInfo = endpoint.Parameters[endpoint.Parameters.Count - 1];

				if(IsCompositeType(parameterInfo)) {
					string name = parameterInfo.Name;
					parameters[name] = JsonParserTools.ReadAs(reader, parameterInfo.Type);
					return parameters;
				}
			}

			reader.Consume(JsonToken.StartObject);

			while(!reader.EndOfJson) {
				if(reader.Token == JsonToken.EndObject) {
					break;
				}

				reader.Assert(JsonToken.PropertyName);
				var name = (string)reader.Value;
				reader.Read();
				var parameterInfo = endpoint.GetParameterInfo(name);

				// An unknown name starting with an upper-case letter is retried in camel case,
				// e.g. "UserId" becomes "userId"; the lowered form is kept as the key even if the
				// retry also fails.
				if(parameterInfo == null && !string.IsNullOrEmpty(name) && char.IsUpper(name[0])) {
					name = char.ToLowerInvariant(name[0]) + name.Substring(1);
					parameterInfo = endpoint.GetParameterInfo(name);
				}

				// Unknown parameters are still read, as JsonObject, so the reader moves past their
				// values and the values are kept.
				Type type = parameterInfo == null ? typeof(JsonObject) : parameterInfo.Type;

				try {
					parameters[name] = JsonParserTools.ReadAs(reader, type);
				} catch(Exception ex) {
					// Corrupting-state exceptions pass through untouched; every other failure is
					// rethrown naming the offending argument.
					if(ex.IsCorruptingState()) {
						throw;
					}

					throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, "Invalid value for argument '{0}'", name), ex);
				}
			}

			reader.Consume(JsonToken.EndObject);
			return parameters;
		}

		private static IDictionary<string, object> ParseParametersArray(IJsonReader reader, IChannelEndpoint endpoint) {
			reader.Consume(JsonToken.StartArray);
			var parameterDefinition = endpoint.Parameters;
			int index = 0;
			var parameters = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

			// Skip the leading built-in parameters; they are not supplied by clients.
			while(index < parameterDefinition.Count && ChannelEndpoint.IsBuiltInParameter(parameterDefinition[index])) {
				index++;
			}

			while(!reader.EndOfJson) {
				if(reader.Token == JsonToken.EndArray) {
					break;
				}

				// Values beyond the defined parameters are skipped but still counted: with
				// [built-in, a, b] and body [1,2,3], a=1, b=2 and 3 is dropped.
				if(index < parameterDefinition.Count) {
					IChannelParameterInfo parameterInfo = parameterDefinition[index];
					string name = parameterInfo.Name;

					try {
						parameters[name] = JsonParserTools.ReadAs(reader, parameterInfo.Type);
					} catch(Exception ex) {
						if(ex.IsCorruptingState()) {
							throw;
						}

						throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, "Failed to parse JSON request for '{0}'! Invalid value for argument '{1}'", endpoint.Name, name), ex);
					}
				} else {
					reader.Skip();
				}

				index++;
			}

			reader.Consume(JsonToken.EndArray);
			return parameters;
		}

		/// <summary>
		/// Arrays, classes and interfaces count as composite; structs, enums, primitives and string
		/// do not.
		/// </summary>
		private static bool IsCompositeType(IChannelParameterInfo parameter) {
			// recognize composite types only:
			return (!parameter.Type.IsValueType) && (!parameter.Type.IsPrimitive) && (typeof(string) != parameter.Type);
		}
	}

	internal static class JsonParserTools {
		private delegate object JsonParameterParser(Type type, IJsonReader reader);

		private static readonly JsonDeserializer _deserializer = new JsonDeserializer();

		/// <summary>
		/// Arrays are checked first, and enums before value types because an enum is also a value
		/// type.
		/// </summary>
		public static object ReadAs(IJsonReader reader, Type type) {
			JsonParameterParser parser;

			if(type.IsArray) {
				parser = ParseArray;
			} else if(type.IsEnum) {
				parser = ParseEnum;
			} else if(type.IsValueType || type == typeof(string)) {
				parser = ParseValueType;
			} else {
				parser = ParseJson;
			}

			return parser(type, reader);
		}

		private static object ParseArray(Type type, IJsonReader reader) {
			ArrayList list = new ArrayList();
			Type elementType = type.GetElementType();

			// A JSON null for an array parameter gives a null array, after reading past the null.
			if(reader.Token == JsonToken.Null) {
				reader.Read();
				return null;
			}

			reader.Consume(JsonToken.StartArray);

			while(!reader.EndOfJson) {
				if(reader.Token == JsonToken.EndArray) {
					break;
				}

				list.Add(ReadAs(reader, elementType));
			}

			reader.Consume(JsonToken.EndArray);
			// ToArray with the element type returns a typed array such as int[] instead of
			// object[].
			return list.ToArray(elementType);
		}

		private static object ParseValueType(Type type, IJsonReader reader) {
			object value = null;

			// Scalar tokens are converted to the target type with the invariant culture, so the
			// result does not depend on the server's culture settings.
			switch(reader.Token) {
				case JsonToken.Integer:
				case JsonToken.Float:
				case JsonToken.Boolean:
				case JsonToken.String:
				case JsonToken.Date:
					value = ChangeType(reader.Value, type, CultureInfo.InvariantCulture);
					break;

				// A value type given as an array or object goes to the deserializer, which handles
				// reading past it, so the Read below is skipped.
				case JsonToken.StartArray:
				case JsonToken.StartObject:
					return ParseJson(type, reader);

				// A JSON null leaves value null, so it yields null even for a non-nullable value
				// type.
				case JsonToken.Null:
					break;

				default:
					throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Failed to read value type. Unexpected token {0}.", reader.Token));
			}

			reader.Read();
			return value;
		}

		private static object ParseEnum(Type type, IJsonReader reader) {
			object result;

			switch(reader.Token) {
				case JsonToken.Integer:
				case JsonToken.Float:
					// Numeric tokens go through their text, e.g. 2 becomes "2", which Enum.Parse
					// maps to the member with that value; string names are matched
					// case-sensitively.
					result = Enum.Parse(type, reader.Value.ToString());
					break;

				case JsonToken.String:
					result = Enum.Parse(type, (string)reader.Value);
					break;

				// Null and structured tokens are rejected for enums; the parameter loops wrap this
				// into an argument error.
				default:
					throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Failed to read enum type. Unexpected token {0}.", reader.Token));
			}

			reader.Read();
			return result;
		}

		private static object ParseJson(Type type, IJsonReader reader) {
			return _deserializer.Deserialize(reader, type);
		}

		private static object ChangeType(object value, Type type, IFormatProvider formatProvider) {
			return UrlEncodingTools.ChangeType(value, type, formatProvider);
		}
	}
}
