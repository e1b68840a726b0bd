/*
 * Defines the WAMP-specific business-logic exception, which carries an error UID and can also hold
 * the message type and request id it relates to. Constructors without a UID use the unspecified
 * WAMP error. The serialization constructor and GetObjectData must use the same "Request" and
 * "MessageType" keys so that both values survive a round trip.
 */
using System;
using System.Runtime.Serialization;
using update.Lib.Contracts;
using update.Lib.Contracts.Exceptions;
using update.Lib.Web.Wamp.Messages;

namespace update.Lib.Web.Wamp
{
    [Serializable]
    public class WampException : BusinessLogicException
    {
        public WampException() : base(ErrorUids.Wamp.Unspecified) { }

        public WampException(string errorMessage) : base(ErrorUids.Wamp.Unspecified, errorMessage) { }

        public WampException(ErrorUid errorUid, string errorMessage)
            :
            base(errorUid, errorMessage)
        { }

        public WampException(string errorMessage, Exception innerException) : base(ErrorUids.Wamp.Unspecified, errorMessage, innerException) { }

        /// <summary>
        ///   Initializes a new WampException instance.
        /// </summary>
        /// <param name = "errorUid">WampException UID</param>
        /// <param name = "errorMessage">Custom error message</param>
        /// <param name = "ex"></param>
        public WampException(ErrorUid errorUid, string errorMessage, Exception ex) : base(errorUid, errorMessage, ex) { }

        /// <summary>
        ///    Initializes a new WampException instance.
        /// </summary>
        protected WampException(SerializationInfo serializationInfo, StreamingContext streamingContext) : base(serializationInfo, streamingContext)
        {
            // Request is stored as its raw long and MessageType as its int value, so both are
            // rebuilt from those primitives here. If a key is missing, the getter throws.
            Request = new WampId(serializationInfo.GetInt64("Request"));
            MessageType = (MessageType)serializationInfo.GetInt32("MessageType");
        }

        public MessageType MessageType { get; set; }


        public WampId Request { get; set; }

        /// <summary>
        /// Base data is written first, then the two extra values, matching the reads in the
        /// serialization constructor.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context) {
            base.GetObjectData(info, context);
            info.AddValue("Request", Request.Value);
            info.AddValue("MessageType", (int) MessageType);
        }
    }
}
