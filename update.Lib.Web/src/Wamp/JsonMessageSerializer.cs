/*
 * Converts WAMP messages to and from JSON arrays whose first element is the integer message type.
 * Serialize opens an array, writes the type, dispatches on it to a Write helper that appends that
 * message's fields in wire order, and closes the array. The Deserialize methods go the other way:
 * CreateReader positions a reader just past the type, then an object initializer reads each field
 * in member order. For messages with payloads, a caller-supplied resolver receives the partly
 * built message and returns the expected argument types, which ReadArguments uses to type the
 * positional arguments before any keyword object is read.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using update.Lib.Contracts;
using update.Lib.Extensions;
using update.Lib.Web.Json;
using update.Lib.Web.Json.Serialization;
using update.Lib.Web.Wamp.Messages;

namespace update.Lib.Web.Wamp
{
    // http://wamp.ws/spec/
    // http://wamp.ws/static/js/protologic.js

    public class JsonMessageSerializer : IWampMessageSerializer
    {
        /// <summary>
        /// Non-null placeholder that WriteAbort and WriteGoodbye serialize in place of a missing
        /// Details value.
        /// </summary>
        private static readonly object _emptyObject = new object();

        /// <summary>
        /// Shared by every Deserialize method for options objects, typed arguments and dictionary
        /// values; each serializer instance has its own.
        /// </summary>
        private readonly JsonDeserializer _deserializer = new JsonDeserializer();

        /// <summary>
        /// Shared by the Write helpers for details, options and argument values.
        /// </summary>
        private readonly JsonSerializer _serializer = new JsonSerializer();

        /// <summary>
        /// Builds the whole message in a StringWriter; for example a SubscribedMessage yields
        /// [type, request, subscription], with the type written as its integer value.
        /// </summary>
        public string Serialize(IWampMessage message)
        {
            using (var txt = new StringWriter())
            {
                var writer = new JsonWriter(txt);

                writer.WriteArrayStart();

                writer.Write((int) message.MessageType);

                // Each case casts the message to the class its helper expects, so a message whose
                // MessageType does not match its class throws InvalidCastException.
                switch (message.MessageType)
                {
                    case MessageType.Welcome:
                        WriteWelcome(writer, (WelcomeMessage) message);
                        break;

                    // These four types share the abort layout of details followed by reason, so
                    // each of them must be carried by an AbortMessage instance.
                    case MessageType.Abort:
                    case MessageType.RequestUserAuthorization:
                    case MessageType.Unauthorized:
                    case MessageType.InvalidToken:
                        WriteAbort(writer, (AbortMessage) message);
                        break;

                    case MessageType.Goodbye:
                        WriteGoodbye(writer, (GoodbyeMessage) message);
                        break;

                    case MessageType.Error:
                        WriteError(writer, (ErrorMessage) message);
                        break;

                    case MessageType.Published:
                        WritePublished(writer, (PublishedMessage)message);
                        break;

                    case MessageType.Subscribed:
                        WriteSubscribed(writer, (SubscribedMessage) message);
                        break;

                    case MessageType.Unsubscribed:
                        WriteUnsubscribed(writer, (UnsubscribedMessage) message);
                        break;

                    case MessageType.Event:
                        WriteEvent(writer, (EventMessage) message);
                        break;

                    case MessageType.Call:
                        WriteCall(writer, (CallMessage) message);
                        break;

                    case MessageType.Result:
                        WriteResult(writer, (ResultMessage) message);
                        break;

                    // Types with no case here, such as Hello, Subscribe or Publish, cannot be
                    // serialized and throw instead.
                    default:
                        throw new NotImplementedException(string.Format(CultureInfo.InvariantCulture, "Serializer for WAMP message type '{0}' is not implemented yet.", message.MessageType));
                }

                writer.WriteArrayEnd();

                return txt.ToString();
            }
        }

        /// <summary>
        /// Reads only as far as the first element and casts it to MessageType without checking it
        /// against the defined values, so a caller can choose the matching Deserialize method.
        /// </summary>
        public MessageType DeserializeType(string msg)
        {
            var reader = new JsonReader(msg);

            reader.Read();
            reader.Consume(JsonToken.ArrayStart);
            // The token is checked but not consumed, so Value still holds the type integer.
            reader.Assert(JsonToken.Integer);

            return (MessageType) (int) reader.Value;
        }

        /// <summary>
        /// Skips the type and returns the second element as an id, which for request-carrying
        /// messages is the request id; the rest of the text is not parsed.
        /// </summary>
        public WampId DeserializeRequest(string msg)
        {
            var reader = new JsonReader(msg);

            reader.Read();
            reader.Consume(JsonToken.ArrayStart);
            reader.Consume(JsonToken.Integer);

            return reader.ReadWampId();
        }

        public HelloMessage DeserializeHello(string msg)
        {
            var reader = CreateReader(msg);

            // Hello carries the realm string before the details object, and the initializer reads
            // them in that order.
            return new HelloMessage {Realm = reader.ReadString(), Details = ReadDetails(reader)};
        }

        /// <summary>
        /// Leaves the reader on the first field after the type: the array start is consumed, the
        /// type is checked to be an integer, and Read steps past it. Every Deserialize method that
        /// starts here depends on this position.
        /// </summary>
        private static IJsonReader CreateReader(string msg)
        {
            var msgJson = new JsonReader(msg);
            msgJson.Read();
            msgJson.Consume(JsonToken.ArrayStart);
            msgJson.Assert(JsonToken.Integer);
            msgJson.Read();
            return msgJson;
        }

        public WelcomeMessage DeserializeWelcome(string msg)
        {
            var reader = CreateReader(msg);

            return new WelcomeMessage
                   {
                       Session = reader.ReadWampId(),
                       Details = ReadDetails(reader)
                   };
        }

        public AbortMessage DeserializeAbort(string msg)
        {
            var reader = CreateReader(msg);

            // Abort and Goodbye put details before reason, the reverse of Hello's string-first
            // layout.
            return new AbortMessage
                   {
                       Details = ReadDetails(reader),
                       Reason = reader.ReadString()
                   };
        }

        public GoodbyeMessage DeserializeGoodbye(string msg)
        {
            var reader = CreateReader(msg);

            return new GoodbyeMessage
                   {
                       Details = ReadDetails(reader),
                       Reason = reader.ReadString()
                   };
        }

        public ErrorMessage DeserializeError(string msg, Func<ErrorMessage, IWampEndpointInfo> endpointResolver)
        {
            var reader = CreateReader(msg);

            // The initializer reads in member order, so the request's type, Request, Details and Error
            // must appear in that order on the wire, as WriteError writes them.
            var errorMessage = new ErrorMessage
                               {
                                   RequestMessageType = (MessageType) reader.ReadInt64(),
                                   Request = reader.ReadWampId(),
                                   Details = ReadDetails(reader),
                                   Error = reader.ReadString()
                               };

            // The head fields are read first so the resolver can use them to choose the endpoint;
            // with no resolver, trailing arguments and keywords are left unread.
            if (endpointResolver != null)
            {
                var endpoint = endpointResolver(errorMessage);

                // Positional arguments are optional; the keyword check comes after because
                // ReadArguments leaves the reader just past the array.
                if (reader.Token == JsonToken.ArrayStart)
                {
                    // A null endpoint yields no expected types, so every argument is read untyped.
                    errorMessage.Arguments = ReadArguments(reader, endpoint == null ? Type.EmptyTypes : endpoint.ArgumentTypes, errorMessage);
                }

                if (reader.Token == JsonToken.ObjectStart)
                {
                    errorMessage.ArgumentsKw = ReadArgumentsKw(reader);
                }
            }

            return errorMessage;
        }

        public PublishMessage DeserializePublish(string msg, Func<PublishMessage, IWampEndpointInfo> endpointResolver)
        {
            var reader = CreateReader(msg);

            // Publish puts options before the topic, and the options object is deserialized into
            // PublishOptions.
            var publishMessage = new PublishMessage
                                 {
                                     Request = reader.ReadWampId(),
                                     Options = _deserializer.Deserialize<PublishOptions>(reader),
                                     Topic = reader.ReadString()
                                 };

            // Same trailing-payload handling as DeserializeError: resolve the endpoint, then read
            // an optional argument array and an optional keyword object.
            if (endpointResolver != null)
            {
                var endpoint = endpointResolver(publishMessage);

                if (reader.Token == JsonToken.ArrayStart)
                {
                    publishMessage.Arguments = ReadArguments(reader, endpoint == null ? Type.EmptyTypes : endpoint.ArgumentTypes, publishMessage);
                }

                if (reader.Token == JsonToken.ObjectStart)
                {
                    publishMessage.ArgumentsKw = ReadArgumentsKw(reader);
                }
            }

            return publishMessage;
        }

        public SubscribeMessage DeserializeSubscribe(string msg)
        {
            var reader = CreateReader(msg);

            // Same request, options, topic layout as Publish, with no payload read after it.
            return new SubscribeMessage
                   {
                       Request = reader.ReadWampId(),
                       Options = _deserializer.Deserialize<SubscribeOptions>(reader),
                       Topic = reader.ReadString()
                   };
        }

        public SubscribedMessage DeserializeSubscribed(string msg)
        {
            var reader = CreateReader(msg);

            // The request being acknowledged comes first, then the new subscription id.
            return new SubscribedMessage
                   {
                       Request = reader.ReadWampId(),
                       Subscription = reader.ReadWampId()
                   };
        }

        public UnsubscribeMessage DeserializeUnsubscribe(string msg)
        {
            var reader = CreateReader(msg);

            return new UnsubscribeMessage
                   {
                       Request = reader.ReadWampId(),
                       Subscription = reader.ReadWampId()
                   };
        }

        public UnsubscribedMessage DeserializeUnsubscribed(string msg)
        {
            var reader = CreateReader(msg);

            // Only the request id is read; any further elements stay unread.
            return new UnsubscribedMessage
                   {
                       Request = reader.ReadWampId()
                   };
        }

        /// <summary>
        /// Reads no request id or arguments; outside the Unsubscribe case the first field after the
        /// type is kept as raw JSON text in Procedure and the next is read as CallOptions.
        /// </summary>
        public CallMessage DeserializeBaseCall(string msg, MessageType messageType)
        {
            var reader = CreateReader(msg);
            var call = new CallMessage();
            if (messageType == MessageType.Unsubscribe)
            {
                call.Procedure = reader.ReadJson();
                call.Procedure = reader.ReadJson();
                call.Options = _deserializer.Deserialize<CallOptions>(reader);
            }
            else
            {
                call.Procedure = reader.ReadJson(); 
                call.Options = _deserializer.Deserialize<CallOptions>(reader);
            }
           return call;

        } 
        public CallMessage DeserializeCall(string msg, Func<CallMessage, IWampEndpointInfo> endpointResolver)
        {
            var reader = CreateReader(msg);

            // Call layout is request, options, procedure; here Procedure is a parsed string rather
            // than raw JSON text.
            var call = new CallMessage
                       {
                           Request = reader.ReadWampId(),
                           Options = _deserializer.Deserialize<CallOptions>(reader),
                           Procedure = reader.ReadString()
                       };

            if (endpointResolver != null)
            {
                var endpoint = endpointResolver(call);

                if (reader.Token == JsonToken.ArrayStart)
                {
                    call.Arguments = ReadArguments(reader, endpoint == null ? Type.EmptyTypes : endpoint.ArgumentTypes, call);
                }

                if (reader.Token == JsonToken.ObjectStart)
                {
                    call.ArgumentsKw = ReadArgumentsKw(reader);
                }
            }

            return call;
        }

        public ResultMessage DeserializeResult(string msg, Func<ResultMessage, IWampEndpointInfo> endpointResolver)
        {
            var reader = CreateReader(msg);

            var result = new ResultMessage
                         {
                             Request = reader.ReadWampId(),
                             Details = ReadDetails(reader)
                         };

            if (endpointResolver != null)
            {
                var endpoint = endpointResolver(result);

                if (reader.Token == JsonToken.ArrayStart)
                {
                    // A result has one expected type, the endpoint's return type, applied to the
                    // first positional argument; any further arguments are read untyped.
                    result.Arguments = ReadArguments(reader, endpoint == null ? Type.EmptyTypes : new[] {endpoint.ReturnType}, result);
                }

                if (reader.Token == JsonToken.ObjectStart)
                {
                    result.ArgumentsKw = ReadArgumentsKw(reader);
                }
            }

            return result;
        }

         /// <summary>
        /// To extract wid from teh message
        /// </summary>
        public string GetMessageWebUniqueIdentifier(string msg)
        {
            // Scans comma-separated pieces of the raw text instead of parsing JSON. For
            // [5,{"wid":"abc"}] the pieces are [5 and {"wid":"abc"}]; the second, stripped of
            // braces, brackets and quotes, becomes wid:abc, matches, and abc is returned.
            var words = msg.Split(new[] {','}, System.StringSplitOptions.RemoveEmptyEntries);
            foreach (var s in words)
            {
                // The match ignores case, but the returned text keeps its case and only a
                // lower-case wid: prefix is removed; a value containing a comma is cut at that
                // comma.
                if (s.ToLower(CultureInfo.CurrentCulture).Replace("{", string.Empty).Replace("[",string.Empty).
                    Replace("\"", string.Empty).StartsWith("wid"))
                {
                    return s.Replace("{",string.Empty).Replace("[", string.Empty).Replace("\"", string.Empty).Replace("wid:", string.Empty).Replace("}",string.Empty).Replace("]",string.Empty);
                }
            }
            // With no matching piece the result is an empty string, not null.
            return string.Empty;
        }


        /// <summary>
        /// Call wire layout is request, options, procedure, then the optional arguments and keyword
        /// arguments; missing options are written as an empty placeholder object.
        /// </summary>
        private void WriteCall(IJsonWriter writer, CallMessage message)
        {
            writer.Write(message.Request);
            _serializer.Serialize(writer, message.Options ?? WampTools.EmptyObject);
            writer.Write(message.Procedure);

            if (message.Arguments != null)
            {
                WriteArguments(writer, message.Arguments);
            }
            else if (message.ArgumentsKw != null)
            {
                // Keyword arguments may only follow a positional array, so an empty array is
                // written when only keywords exist: ArgumentsKw {a:1} with null Arguments ends the
                // message with [], {"a":1}.
                WriteArguments(writer, new object[0]);
            }

            if (message.ArgumentsKw != null)
            {
                _serializer.Serialize(writer, message.ArgumentsKw);
            }
        }

        /// <summary>
        /// After the request and details, a result follows the same trailing-payload rules as
        /// WriteCall.
        /// </summary>
        private void WriteResult(IJsonWriter writer, ResultMessage message)
        {
            writer.Write(message.Request);
            _serializer.Serialize(writer, message.Details ?? WampTools.EmptyObject);

            if (message.Arguments != null)
            {
                WriteArguments(writer, message.Arguments);
            }
            else if (message.ArgumentsKw != null)
            {
                WriteArguments(writer, new object[0]);
            }

            if (message.ArgumentsKw != null)
            {
                _serializer.Serialize(writer, message.ArgumentsKw);
            }
        }

        /// <summary>
        /// Writes the original request's message type as an integer, then request id, details and
        /// the error string, the order DeserializeError reads back.
        /// </summary>
        private void WriteError(IJsonWriter writer, ErrorMessage message)
        {
            writer.Write((int) message.RequestMessageType);
            writer.Write(message.Request);
            _serializer.Serialize(writer, message.Details);
            writer.Write(message.Error);
        }

        /// <summary>
        /// Event layout is subscription id, publication id, details, then the optional payload
        /// written as in WriteCall.
        /// </summary>
        private void WriteEvent(IJsonWriter writer, EventMessage message)
        {
            writer.Write(message.Subscription);
            writer.Write(message.Publication);
            _serializer.Serialize(writer, message.Details ?? WampTools.EmptyObject);

            if (message.Arguments != null)
            {
                WriteArguments(writer, message.Arguments);
            }
            else if (message.ArgumentsKw != null)
            {
                WriteArguments(writer, new object[0]);
            }

            if (message.ArgumentsKw != null)
            {
                _serializer.Serialize(writer, message.ArgumentsKw);
            }
        }

        /// <summary>
        /// Welcome carries the session id and then the details.
        /// </summary>
        private void WriteWelcome(IJsonWriter writer, WelcomeMessage message)
        {
            writer.Write(message.Session);
            _serializer.Serialize(writer, message.Details);
        }

        /// <summary>
        /// Details come before reason, the order DeserializeAbort reads.
        /// </summary>
        private void WriteAbort(IJsonWriter writer, AbortMessage message)
        {
            _serializer.Serialize(writer, message.Details ?? _emptyObject);
            writer.Write(message.Reason);
        }

        private void WriteGoodbye(IJsonWriter writer, GoodbyeMessage message)
        {
            _serializer.Serialize(writer, message.Details ?? _emptyObject);
            writer.Write(message.Reason);
        }

        private static void WriteSubscribed(IJsonWriter writer, SubscribedMessage message)
        {
            writer.Write(message.Request);
            writer.Write(message.Subscription);
        }

        /// <summary>
        /// Takes the base request type because only Request is written.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
        private static void WriteUnsubscribed(IJsonWriter writer, WampRequestMessage message)
        {
            writer.Write(message.Request);
        }

        /// <summary>
        /// Acknowledges a publish with the request id followed by the new publication id.
        /// </summary>
        private static void WritePublished(IJsonWriter writer, PublishedMessage message)
        {
            writer.Write(message.Request);
            writer.Write(message.Publication);
        }

        /// <summary>
        /// A JsonString argument already holds JSON text and is written raw, unchanged; every other
        /// argument goes through the serializer.
        /// </summary>
        private void WriteArguments(IJsonWriter writer, IEnumerable<object> arguments)
        {
            writer.WriteArrayStart();

            foreach (var argument in arguments)
            {
                var jsonArgument = argument as JsonString;
                if (jsonArgument != null)
                {
                    writer.WriteRaw(jsonArgument.Json);
                }
                else
                {
                    _serializer.Serialize(writer, argument);
                }
            }

            writer.WriteArrayEnd();
        }

        /// <summary>
        /// Captures the argument array as raw JSON, stores it on a CallMessage as RawArguments, and
        /// re-parses it with a fresh reader so the caller's reader sits after the array, ready for
        /// a keyword object. Types match by position: for expected [Int32] and input [1,"x",{}], 1
        /// becomes Int32, "x" keeps the reader's raw value and {} becomes a JsonObject.
        /// </summary>
        private object[] ReadArguments(IJsonReader reader, IList<Type> argumentTypes, WampRequestMessage message)
        {
            var result = new List<object>();
            var rawArguments = reader.ReadJson();
            if (message is CallMessage)
            {
                (message as CallMessage).RawArguments = rawArguments;
            }
            reader = new JsonReader(rawArguments);
            reader.Read();
            reader.Consume(JsonToken.ArrayStart);

            try
            {
                int i = 0;
                while (reader.Token != JsonToken.ArrayEnd)
                {
                    // Arguments beyond the expected list get no type and are read by token kind.
                    var argumentType = i < argumentTypes.Count ? argumentTypes[i] : null;
                    object argument;

                    if (argumentType != null)
                    {
                        argument = _deserializer.Deserialize(reader, argumentType);
                    }
                    else
                    {
                        switch (reader.Token)
                        {
                            case JsonToken.ArrayStart:
                                argument = _deserializer.Deserialize<JsonObject>(reader);
                                break;
                            case JsonToken.ObjectStart:
                                argument = _deserializer.Deserialize<JsonObject>(reader);
                                break;
                            // Eof before the closing bracket means the input was cut short.
                            case JsonToken.Eof:
                                throw new FormatException("Unexpected end of JSON in WAMP message.");
                            default:
                                argument = reader.Value;
                                reader.Read();
                                break;
                        }
                    }

                    result.Add(argument);
                    i++;
                }

                reader.Consume(JsonToken.ArrayEnd);
            }
            catch (Exception ex)
            {
                // Any failure, a type mismatch included, is rethrown as an InvalidArguments
                // WampException naming expected and actual argument types, with the request's type
                // and id attached so a reply can refer to it.
                var callMessage = message as CallMessage;
                var errorMessage = callMessage != null
                                    ? "Invalid arguments in CALL to procedure '" + callMessage.Procedure + "'."
                                    : "Invalid arguments in message " + message.MessageType.ToString().ToUpperInvariant() + "'.";

                errorMessage += "\r\n\r\nExpected [" + argumentTypes.Select(t => t.Name).Join(", ") + "]";
                // Actual types come from scanning the raw text again with a new reader, since the
                // failed reader may have stopped partway.
                errorMessage += "\r\n  Actual [" + ReadArgumentsTypes(new JsonReader(rawArguments)).Join(", ") + "]";

                throw new WampException(ErrorUids.Wamp.InvalidArguments, errorMessage, ex)
                      {
                          MessageType = message.MessageType,
                          Request = message.Request
                      };
            }

            return result.ToArray();
        }

        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "Kw")]
        private IDictionary<string, object> ReadArgumentsKw(IJsonReader reader)
        {
            // Keys compare case-insensitively, so wire keys that differ only in case collapse to
            // one entry, and the last one read wins.
            var result = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

            reader.Consume(JsonToken.ObjectStart);

            while (reader.Token != JsonToken.ObjectEnd)
            {
                // The property name is taken from the current token's value before the colon
                // separator is consumed.
                var name = (string) reader.Value;
                reader.Consume(JsonToken.Colon);

                // Each value is deserialized as object, leaving its concrete shape to the
                // deserializer.
                result[name] = _deserializer.Deserialize(reader, typeof (object));
            }

            reader.Consume(JsonToken.ObjectEnd);

            return result;
        }

        /// <summary>
        /// Same object reading as ReadArgumentsKw, used for details dictionaries; the reader must
        /// already be on the object's opening brace.
        /// </summary>
        private IDictionary<string, object> ReadDetails(IJsonReader reader)
        {
            var result = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

            reader.Consume(JsonToken.ObjectStart);

            while (reader.Token != JsonToken.ObjectEnd)
            {
                var name = (string) reader.Value;
                reader.Consume(JsonToken.Colon);

                result[name] = _deserializer.Deserialize(reader, typeof (object));
            }

            reader.Consume(JsonToken.ObjectEnd);

            return result;
        }

        /// <summary>
        /// Yields one type name per top-level element for the error text: nested arrays and objects
        /// are skipped whole and named Array or Object, while scalars use their token name. It runs
        /// lazily, when Join enumerates it.
        /// </summary>
        private static IEnumerable<string> ReadArgumentsTypes(IJsonReader reader)
        {
            // A reader built from text has not read yet and reports Eof, so one Read brings it to
            // the opening bracket.
            if (reader.Token == JsonToken.Eof)
            {
                reader.Read();
            }

            reader.Consume(JsonToken.ArrayStart);

            while (reader.Token != JsonToken.ArrayEnd)
            {
                switch (reader.Token)
                {
                    case JsonToken.ArrayStart:
                        reader.Skip();
                        yield return "Array";
                        continue;

                    case JsonToken.ObjectStart:
                        reader.Skip();
                        yield return "Object";
                        continue;

                    case JsonToken.Eof:
                        throw new FormatException("Unexpected end of JSON in WAMP message.");
                }

                yield return reader.Token.ToString();

                reader.Skip();
            }

            reader.Consume(JsonToken.ArrayEnd);
        }
    }
}
