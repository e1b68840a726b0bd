/*
 * Converts WAMP messages to and from strings. Serialize handles any IWampMessage, and each message
 * kind has its own Deserialize method. Helpers read only the type, request id or web identifier
 * from a raw string, so a receiver can take the MessageType first and then choose the matching
 * typed deserializer.
 */
using System;
using update.Lib.Web.Wamp.Messages;

namespace update.Lib.Web.Wamp
{
    /// <summary>
    /// Serializes and deserializes Wamp messages to and from a string.
    /// </summary>
    public interface IWampMessageSerializer
    {
        string Serialize(IWampMessage message);
        MessageType DeserializeType(string msg);
        WampId DeserializeRequest(string msg);
        string GetMessageWebUniqueIdentifier(string msg);
        HelloMessage DeserializeHello(string msg);
        WelcomeMessage DeserializeWelcome(string msg);
        GoodbyeMessage DeserializeGoodbye(string msg);
        AbortMessage DeserializeAbort(string msg);
        /// <summary>
        /// The optional resolver takes the message and returns endpoint info whose ArgumentTypes
        /// and ReturnType give the expected types; it defaults to null.
        /// </summary>
        ErrorMessage DeserializeError(string msg, Func<ErrorMessage, IWampEndpointInfo> endpointResolver = null);
        PublishMessage DeserializePublish(string msg, Func<PublishMessage, IWampEndpointInfo> endpointResolver = null);
        SubscribeMessage DeserializeSubscribe(string msg);
        SubscribedMessage DeserializeSubscribed(string msg);
        UnsubscribeMessage DeserializeUnsubscribe(string msg);
        UnsubscribedMessage DeserializeUnsubscribed(string msg);
        CallMessage DeserializeBaseCall(string msg, MessageType messageType);
        CallMessage DeserializeCall(string msg, Func<CallMessage, IWampEndpointInfo> endpointResolver = null);
        ResultMessage DeserializeResult(string msg, Func<ResultMessage, IWampEndpointInfo> endpointResolver = null);
    }
}
