using System;
using System.Runtime.Serialization;
using update.Crm.Contracts;
using update.Lib.Contracts;
using update.Lib.Contracts.Exceptions;
using ErrorUids = update.Crm.Contracts.ErrorUids;

namespace update.Crm.SerialEntry
{
    /// <summary>
    /// Business exception related to serial entries
    /// </summary>    
    [Serializable]
    public class SerialEntryException : BusinessLogicException
    {
        /// <summary>
        /// Default constructor 
        /// </summary>
        public SerialEntryException()
        {
        }

        /// <summary>
        /// Deserializing constructor
        /// </summary>        
        protected SerialEntryException(SerializationInfo serializationInfo, StreamingContext streamingContext) :
            base(serializationInfo, streamingContext)
        {
        }

        /// <summary>
        /// Constructs a SerialEntryException
        /// </summary>
        public SerialEntryException(string message) : this(ErrorUids.SerialEntry.Unspecified, message) { }
        /// <summary>
        /// Constructs a SerialEntryException
        /// </summary>
        public SerialEntryException(string message, Exception ex) :
            this(ErrorUids.SerialEntry.Unspecified, message, ex) { }

        /// <summary>
        /// Constructs a SerialEntryException
        /// </summary>
        /// <param name="errorUid">The UID of the error</param>
        public SerialEntryException(ErrorUid errorUid) : base(errorUid)
        {
        }

        /// <summary>
        /// Constructs a SerialEntryException
        /// </summary>
        /// <param name="errorUid">The UID of the error</param>
        /// <param name="message">Exception message</param>
        public SerialEntryException(ErrorUid errorUid, string message) : base(errorUid, message)
        {
        }

        /// <summary>
        /// Constructs a SerialEntryException
        /// </summary>
        /// <param name="errorUid">The UID of the error</param>
        /// <param name="ex">An inner exception</param>
        public SerialEntryException(ErrorUid errorUid, Exception ex) : base(errorUid, ex)
        {
        }

        /// <summary>
        /// Constructs a SerialEntryException
        /// </summary>
        /// <param name="errorUid">The UID of the error</param>
        /// <param name="message">Exception message</param>
        /// <param name="ex">An inner exception</param>
        public SerialEntryException(ErrorUid errorUid, string message, Exception ex) : base(errorUid, message, ex)
        {
        }
    }
}
