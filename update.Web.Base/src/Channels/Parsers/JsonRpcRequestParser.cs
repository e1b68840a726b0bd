/*
 * Turns a JSON channel request document into a ChannelRequests set, reading it token by token
 * through an IJsonReader. Every public Parse overload ends in Parse(IJsonReader), which walks the
 * top-level object and hands each request object to the private Parse(reader, id). That method
 * resolves the endpoint by name and passes it to ParseParameters, so each argument value is read
 * as the endpoint's declared parameter type. A top-level "accept" value becomes the default for
 * requests that lack their own. Errors in one request surface as a BusinessLogicException with the
 * BadRequest code.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using update.Lib;
using update.Lib.ComponentModel;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Exceptions;
using update.Lib.Extensions;
using update.Web.Base.Contracts;
using update.Web.Base.Contracts.Channels;
using update.Lib.Web.Json;
using update.Lib.Web.Json.Serialization;

namespace update.Web.Base.Channels.Parsers
{

	/// <summary>
	/// Class JsonRpcRequestParser.
	/// </summary>
	internal class JsonRpcRequestParser
	{
		private readonly IChannelEndpointFactory _endpointFactory;
		/// <summary>
		/// One deserializer shared by all instances; it is used only to read the options object.
		/// </summary>
		private static readonly JsonDeserializer _deserializer = new JsonDeserializer();

		/// <summary>
		/// Initializes a new instance of the <see cref="JsonRpcRequestParser"/> class.
		/// </summary>
		public JsonRpcRequestParser()
		{
			// The endpoint factory is fetched from the application container once, at
			// construction, so Application.Current must be set up before a parser is created.
			_endpointFactory = Application.Current.Get<IChannelEndpointFactory>();
		}

		/// <summary>
		/// Parses the channel requests from the specified file.
		/// </summary>
		/// <param name="stream">The stream.</param>
		/// <returns>ParsedChannelRequests.</returns>
		public ChannelRequests Parse(Stream stream)
		{
			// Disposing the StreamReader also closes the caller's stream.
			using (var textReader = new StreamReader(stream))
				return Parse(new JsonReader(textReader));
		}

		/// <summary>
		/// Parses the channel requests from the specified text reader.
		/// </summary>
		/// <param name="textReader">The text reader.</param>
		/// <returns>ParsedChannelRequests.</returns>
		public ChannelRequests Parse(TextReader textReader)
		{
			return Parse(new JsonReader(textReader));
		}

		/// <summary>
		/// Parses the channel requests from the specified reader.
		/// </summary>
		/// <param name="reader">The reader.</param>
		/// <returns>ParsedChannelRequests.</returns>
		[NotNull]
		public ChannelRequests Parse(IJsonReader reader)
		{
			var parsed = new ChannelRequests();

			// A fresh reader sits before its first token, and one Read puts it on the opening
			// brace; a reader that is already positioned is left where it is.
			if (reader.Token == JsonToken.None)
				reader.Read();

			reader.Consume(JsonToken.BeginJsonObject);

			string accept = null;
			while (!reader.EndOfJson && reader.Token != JsonToken.EndJsonObject)
			{
				reader.Assert(JsonToken.Qualifier);

				var qualifier = reader.Value as String;

				// parses single request?
				if (qualifier == "n")
				{
					// The reader is still on the "n" qualifier, so the whole top-level object is
					// read as one request with id 0; the private Parse sees a qualifier rather
					// than a brace and does not consume an opening brace.
					parsed.Items.Add(Parse(reader, 0));
					continue;
				}

				// Moves from the qualifier to its value, which each case below consumes.
				reader.Read();

				switch (qualifier)
				{
					case "ac":
					case "accept":
						reader.Assert(JsonToken.String);
						accept = (String)reader.Value;
						reader.Read();
						break;
					case "o":
					case "options":
						parsed.Options = ParseOptions(reader);
						break;
					case "is":
					case "items":
						reader.Assert(JsonToken.BeginJsonArray);
						// Items get ids 0, 1, 2 and so on, in array order.
						ParseItems(reader, parsed);
						break;
					default:
						// Unknown qualifiers are skipped together with their value.
						reader.Skip();
						break;
				}
			}

			// A single request ("n") has already consumed the closing brace.
			if (!reader.EndOfJson)
				reader.Consume(JsonToken.EndJsonObject);

			// This runs only after every item is parsed, so "accept" may come before or after
			// "items", and a request with its own accept keeps it. Example:
			// {"ac":"xml","is":[{"n":"A"},{"n":"B","ac":"json"}]} gives A "xml" and B "json".
			if (accept != null)
				foreach (var request in parsed.Items)
				{
					if (request.Accept == null)
						request.Accept = accept;
				}

			return parsed;
		}

		private static ChannelRequestsOptions ParseOptions(IJsonReader reader)
		{
			// A null options value yields default options rather than null.
			if (reader.Token == JsonToken.Null)
			{
				reader.Read();
				return new ChannelRequestsOptions();
			}

			return _deserializer.Deserialize<ChannelRequestsOptions>(reader);
		}

		private void ParseItems(IJsonReader reader, ChannelRequests parsed)
		{
			reader.Consume(JsonToken.BeginJsonArray);

			int id = 0;
			while (!reader.EndOfJson && reader.Token != JsonToken.EndJsonArray)
			{
				reader.Assert(JsonToken.BeginJsonObject);
				var request = Parse(reader, id++);

				parsed.Items.Add(request);
			}

			reader.Consume(JsonToken.EndJsonArray);
		}

		private ChannelRequest Parse(IJsonReader reader, int id)
		{
			// The id is the zero-based position as an invariant-culture string, so 3 becomes "3".
			var request = new ChannelRequest {Id = id.ToString(CultureInfo.InvariantCulture)};

			try
			{
				// The single-request form arrives positioned on the first qualifier, not on the
				// brace.
				if (reader.Token != JsonToken.Qualifier)
					reader.Consume(JsonToken.BeginJsonObject);

				// Set once the endpoint cannot be created; the rest of this object's members are
				// then skipped, and the failure stays in request.Error instead of failing the
				// whole batch.
				bool ignore = false;
				while (!reader.EndOfJson && reader.Token != JsonToken.EndJsonObject)
				{
					reader.Assert(JsonToken.Qualifier);

					var qualifier = reader.Value as String;

					reader.Read();

					if (ignore)
					{
						reader.Skip();
						continue;
					}

					switch (qualifier)
					{
						case "ac":
						case "accept":
							reader.Assert(JsonToken.String);
							request.Accept = (String)reader.Value;
							reader.Read();
							break;
						case "n":
							reader.Assert(JsonToken.String);
							var name = (String)reader.Value;
							try
							{
								request.EndpointName = name;
								var endpoint = _endpointFactory.CreateEndpoint(name);
								request.Endpoint = endpoint;
							}
							catch (Exception error)
							{
								if (!error.IsCorruptingState())
								{
									request.Error = error;
									ignore = true;
								}
								else
								{
									throw;
								}
							}

							// Runs after the catch as well, so the name token is passed in both
							// outcomes.
							reader.Read();
							break;
						case "ps":
							reader.Assert(JsonToken.BeginJsonArray);
							// Uses the endpoint set by an earlier "n" member, so "n" is expected
							// before "ps".
							request.Parameters = ParseParameters(reader, request.Endpoint);
							break;

						default:
							reader.Skip();
							break;
					}
				}

				reader.Consume(JsonToken.EndJsonObject);

				// A request without "ps" still gets an empty case-insensitive dictionary, so
				// callers never see null parameters.
				if (request.Parameters == null)
					request.Parameters = new Dictionary<String, Object>(StringComparer.OrdinalIgnoreCase);
			}
			catch (Exception x)
			{
				if(x.IsCorruptingState())
					throw;

				// Wraps any failure that is not corrupting state, including the
				// InvalidOperationException from ParseParameters, as a BadRequest business error.
				// The message names the endpoint or, when none was resolved, the id, for example
				// "#2".
				throw new BusinessLogicException(
					ErrorUids.Channels.BadRequest,
					String.Format(CultureInfo.InvariantCulture, "Failed to parse request for channel '{0}'", request.Endpoint != null ? request.Endpoint.ToString() : "#" + request.Id),
					x
				);
			}

			return request;
		}

		private static IDictionary<String, Object> ParseParameters(IJsonReader reader, IChannelEndpoint endpoint)
		{
			if(reader == null)
				return null;

			// Keys are case-insensitive, so "Id" and "id" name one argument, and a later value
			// overwrites an earlier one.
			var parameters = new Dictionary<String, Object>(StringComparer.OrdinalIgnoreCase);

			reader.Consume(JsonToken.BeginJsonArray);
			// Counts every qualifier read across all parameter objects, not the objects
			// themselves, and is used to name values that have no name.
			int pi = 0;

			while (!reader.EndOfJson && reader.Token != JsonToken.EndJsonArray)
			{
				IChannelParameterInfo current = null;
				String currentName = null;

				reader.Consume(JsonToken.BeginJsonObject);

				while (!reader.EndOfJson && reader.Token != JsonToken.EndJsonObject)
				{
					reader.Assert(JsonToken.Qualifier);

					var qualifier = reader.Value as String;

					reader.Read();

					switch (qualifier)
					{
						case "n":
							reader.Assert(JsonToken.String);
							currentName = reader.Value as String;
							current = endpoint.GetParameterInfo(currentName);
							reader.Read();
							break;
						case "v":
							// Example: in [{"n":"a","v":1},{"v":2}], pi is 0 at "n", 1 at the
							// first "v" and 2 at the second, so the unnamed value becomes
							// "param2".
							if (currentName == null)
								currentName = "param" + pi;

							// Names the endpoint does not declare are read as a generic
							// JsonObject.
							var valueType = current == null ? typeof(JsonObject) : current.Type;
							try
							{
								parameters[currentName] = JsonParserTools.ReadAs(reader, valueType);
							}
							catch (Exception e)
							{
								if (e.IsCorruptingState())
									throw;

								throw new InvalidOperationException(String.Format(CultureInfo.InvariantCulture, "Invalid value for argument '{0}'", currentName), e);
							}

							// Cleared so the check after the object can tell whether a name was
							// left without a value.
							currentName = null;
							current = null;
							break;
						default:
							reader.Skip();
							break;
					}

					pi++;
				}

				reader.Consume(JsonToken.EndJsonObject);

				// An object with a declared name but no "v" gets the type's default value, such as
				// 0 for int; an undeclared name without a value adds nothing.
				if (currentName != null && current != null)
					parameters[currentName] = current.Type.GetDefaultValue();
			}

			reader.Consume(JsonToken.EndJsonArray);

			return parameters;
		}
	}
}
