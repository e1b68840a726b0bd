/*
 * Exception for a failed application start: all public constructors attach the InitializeFailed
 * uid, and the two overloads without message text fall back to a fixed sentence.
 */
using System;
using System.Runtime.Serialization;
using update.Crm.Core.Contracts;

namespace update.Crm.Contracts.Exceptions
{
    [Serializable]
    public class ApplicationStartupFailureException : CrmBaseException
    {
        public ApplicationStartupFailureException() : base(ErrorUids.Default.InitializeFailed, "The application failed to start.") { }
        /// <summary>
        /// The underlying cause stays reachable through InnerException, while the uid remains
        /// InitializeFailed.
        /// </summary>
        public ApplicationStartupFailureException(Exception ex) : base(ErrorUids.Default.InitializeFailed, "The application failed to start.", ex) { }
        public ApplicationStartupFailureException(string errorMessage) : base(ErrorUids.Default.InitializeFailed, errorMessage) { }
        public ApplicationStartupFailureException(string errorMessage, Exception ex) : base(ErrorUids.Default.InitializeFailed, errorMessage, ex) { }
        protected ApplicationStartupFailureException(SerializationInfo serializationInfo, StreamingContext streamingContext) : base(serializationInfo, streamingContext) { }
    }
}
