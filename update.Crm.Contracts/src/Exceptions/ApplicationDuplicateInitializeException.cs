/*
 * Exception for a repeated initialization attempt: every constructor except the deserialization
 * one tags it with the AlreadyInitialized error uid, so handlers can match it by uid rather than
 * by message.
 */
using System;
using System.Runtime.Serialization;
using update.Crm.Core.Contracts;

namespace update.Crm.Contracts.Exceptions
{
    [Serializable]
    public class ApplicationDuplicateInitializeException : CrmBaseException
    {
        /// <summary>
        /// With no message given, a fixed English sentence is used, and the inner-exception
        /// overload reuses that same sentence.
        /// </summary>
        public ApplicationDuplicateInitializeException() : base(ErrorUids.Default.AlreadyInitialized, "The application has already been initialized.") { }
        public ApplicationDuplicateInitializeException(string message) : base(ErrorUids.Default.AlreadyInitialized, message) { }
        public ApplicationDuplicateInitializeException(Exception ex) : base(ErrorUids.Default.AlreadyInitialized, "The application has already been initialized.", ex) { }
        public ApplicationDuplicateInitializeException(string message, Exception ex) : base(ErrorUids.Default.AlreadyInitialized, message, ex) { }
        protected ApplicationDuplicateInitializeException(SerializationInfo serializationInfo, StreamingContext streamingContext) : base(serializationInfo, streamingContext) { }
    }
}
