/*
 * Common base for the CRM exceptions, built on the library's BusinessLogicException. Its
 * constructors either take an explicit error uid or default to Default.Unspecified, and each
 * subclass picks its own uid by chaining to the uid overloads.
 */
using System;
using System.Runtime.Serialization;
using update.Lib.Contracts.Exceptions;
using update.Crm.Core.Contracts;

namespace update.Crm.Contracts.Exceptions
{
    [Serializable]
    public class CrmBaseException : BusinessLogicException
    {
        public CrmBaseException() : base(ErrorUids.Default.Unspecified) { }
        public CrmBaseException(string errorMessage) : base(ErrorUids.Default.Unspecified, errorMessage) { }
        public CrmBaseException(string errorMessage, Exception innerException) : base(ErrorUids.Default.Unspecified, errorMessage, innerException) { }
        /// <summary>
        /// Uid overloads pass the uid through unchanged, and the database and login exceptions
        /// depend on them to set their own categories.
        /// </summary>
        public CrmBaseException(Lib.Contracts.ErrorUid errorUid) : base(errorUid) { }
        public CrmBaseException(Lib.Contracts.ErrorUid errorUid, string errorMessage) : base(errorUid, errorMessage) { }
        public CrmBaseException(Lib.Contracts.ErrorUid errorUid, string errorMessage, Exception ex) : base(errorUid, errorMessage, ex) { }
        public CrmBaseException(Lib.Contracts.ErrorUid errorUid, Exception ex) : base(errorUid, ex) { }
        protected CrmBaseException(SerializationInfo serializationInfo, StreamingContext streamingContext) : base(serializationInfo, streamingContext) { }
    }
}
